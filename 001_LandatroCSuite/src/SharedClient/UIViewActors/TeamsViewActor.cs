/*
 * Handles commands from the team-selection screen. On SelectTeam it hands navigation back to the
 * view model; LoadStateData is consumed without effect.
 */
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;
using System.Collections.Generic;
using ESS.ServerClient.Core;
using ESS.ServerClient.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using ESS.ServerClient.Core.Entities;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.Core.Messages;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class TeamsViewActor : ReceiveActor
    {
        private readonly TeamsViewModel _viewModel;

        public TeamsViewActor(TeamsViewModel viewModel)
        {
            _viewModel = viewModel;

            Receive<TeamsViewActorCommands>(message =>
            {
                switch (message)
                {
                    case TeamsViewActorCommands.LoadStateData:
                        break;
                    case TeamsViewActorCommands.SelectTeam:
                        // Navigation is done by the view model itself, not through
                        // ActorSystemRefs.Navigation as the other screen actors do.
                        _viewModel.NavigateTo();
                        break;

                }
            });
        }

        /// <summary>
        /// The list starts empty, and nothing in this class adds to it or reads it.
        /// </summary>
        private List<TenantInfo> Teams = new List<TenantInfo>();
    }
}
