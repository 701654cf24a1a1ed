/*
 * Looks up the teams for the email address and server URL held in EmailViewModel by asking the
 * account API actor. It then either hands the list to the view model to navigate, or sets
 * ShowNoTeamsError. Handling runs in ReceiveAsync, so the mailbox waits for the lookup to finish.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class EmailViewActor : ReceiveActor
    {
        private readonly EmailViewModel _viewModel;
        public EmailViewActor(EmailViewModel viewModel)
        {
            _viewModel = viewModel;
            ReceiveAsync<EmailViewActorCommands>(async (message) =>
            {
                switch (message)
                {
                    case EmailViewActorCommands.GetTeams:
                    
                            try
                            {
                                // Ask waits at most 60 seconds; a timeout throws and is reported
                                // through the catch block with the generic error text.
                                var teamsMessage = await ActorSystemRefs.AccountAPIActor.Ask<TeamsList>(new GetTeams(viewModel.Email, viewModel.EnterpriseServerUrl), TimeSpan.FromSeconds(60));
                                var teamsList = teamsMessage;
                                if (teamsList == null)
                                {
                                    _viewModel.ShowNoTeamsError = SharedClient.Resources.AppResources.ErrorMessage;
                                }
                                else if (teamsList != null && teamsList.TenantInfo.Count == 0)
                                {
                                    _viewModel.ShowNoTeamsError = "Account not found, please contact admin!!";
                                }
                                else
                                {
                                    viewModel.NavigateTo(teamsList);
                                }
                            }
                            catch (Exception)
                            {
                                _viewModel.ShowNoTeamsError = SharedClient.Resources.AppResources.ErrorMessage;
                            }
                        
                        break;

                }
            });

            // TeamsList messages sent straight to the actor are accepted and ignored.
            Receive<TeamsList>(message =>
            {
            });
        }       
    }
}
