/*
 * Holds the ring tone list view model, but no message handlers are registered, so every message
 * sent to this actor is treated as unhandled.
 */
using Akka.Actor;
using Akka.Dispatch;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class RingToneListViewActor : ReceiveActor
    {
        private readonly RingToneListViewModel _viewModel;

        public RingToneListViewActor(RingToneListViewModel viewModel)
        {
            _viewModel = viewModel;

            
        }

    }
}
