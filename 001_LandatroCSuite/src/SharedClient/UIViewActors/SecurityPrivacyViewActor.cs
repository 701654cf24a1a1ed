/*
 * Keeps the security and privacy view model, but no Receive handlers are registered, so every
 * message sent to this actor is treated as unhandled.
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
    public class SecurityPrivacyViewActor : ReceiveActor
    {
        private readonly SecurityPrivacyViewModel _viewModel;

        public SecurityPrivacyViewActor(SecurityPrivacyViewModel viewModel)
        {
            _viewModel = viewModel;
            
        }
    }
}
