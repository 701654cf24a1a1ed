/*
 * Backs the team picker. It holds the TenantInfo team list, the user's email and the enterprise
 * server URL, and a TeamsViewActor, created with this view model, that is told to load its state
 * at once. The continue command stores the chosen index and tells the actor SelectTeam. NavigateTo
 * then opens the sign-in page with the email, the selected team and the server URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using ESS.ServerClient.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Services;
using GalaSoft.MvvmLight.Command;
using Landatro.CSuite.SharedClient.UIViewActors;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.ViewModels
{
    public class TeamsViewModel : BaseViewModel
    {
        List<TenantInfo> _teams;
        string email;
        string enterpriseServerUrl;

        public TeamsViewModel()
        {
            _teams = new List<TenantInfo>();
            email = string.Empty;
            enterpriseServerUrl = string.Empty;

            Actor = ActorSystemRefs.System.ActorOf(Props.Create(() => new TeamsViewActor(this)).WithDispatcher("akka.actor.synchronized-dispatcher"));
            Actor.Tell(TeamsViewActorCommands.LoadStateData);
        }

        public List<TenantInfo> Teams
        {
            get { return _teams; }
            set { Set("Teams", ref _teams, value); }
        }

        public string Email
        {
            get { return email; }
            set
            {
                value = value.Trim();
                Set("Email", ref email, value);
            }
        }

        /// <summary>
        /// A plain auto-property without change notification; it starts at 0 and is set only by the
        /// continue command.
        /// </summary>
        public int SelectedTeamIndex
        {
            get; set;
        }

        public string EnterpriseServerUrl
        {
            get { return enterpriseServerUrl; }
            set { Set("EnterpriseServerUrl", ref enterpriseServerUrl, value); }
        }

        RelayCommand<int> selectTeamCommand;
        public RelayCommand<int> ContinueCommand
        {
            get
            {
                return selectTeamCommand ??
                    (selectTeamCommand =
                        new RelayCommand<int>((selectedTeam) => ExecuteSelectTeamCommand(selectedTeam)));
            }
        }

        void ExecuteSelectTeamCommand(int selectedTeam)
        {
            // The index is stored before the busy check, so a tap while busy still changes the
            // selection even though no message is sent.
            SelectedTeamIndex = selectedTeam;
            if (IsBusy)
                return;

            using (BusyContext())
            {
                IsBusy = true;
                Actor.Tell(TeamsViewActorCommands.SelectTeam);
            }
        }

        public void NavigateTo()
        {          
            // SelectedTeamIndex must lie between 0 and Teams.Count - 1; on an empty list, even the
            // default index 0 makes the List indexer throw ArgumentOutOfRangeException. The
            // parameters go in the order email, team, server URL.
            ActorSystemRefs.Navigation.NavigateTo("SignInPage", new object[]
            {
                Email,
                Teams[SelectedTeamIndex],
                EnterpriseServerUrl
            }, NavigationType.None);
        }
    }
}
