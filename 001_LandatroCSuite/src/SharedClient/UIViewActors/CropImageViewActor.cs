/*
 * An Akka.NET actor for the image cropping screen. It keeps the CropImageViewModel it is
 * constructed with and registers no Receive handlers, so any message sent to it goes unhandled.
 */
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Extensions;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Services;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CropImageViewActor : ReceiveActor
    {

        private readonly CropImageViewModel _viewModel;
        public CropImageViewActor(CropImageViewModel viewModel)
        {
            _viewModel = viewModel;
        }
    }
}
