/*
 * Runs share generation and joining through the share-generation service held by
 * SharesGenerationViewModel. It then reads the resulting file paths through the image-manipulation
 * service and copies them into the view model. GenerateSharesCommand fills ShareOneImagePath and
 * ShareTwoImagePath; JoinSharesCommand fills JoinedImagePath and sets JoinSharesDone. Both
 * branches clear IsBusy, and so does the catch when an exception is thrown.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class SharesGenerationViewActor : ReceiveActor
    {
        private readonly SharesGenerationViewModel _viewModel;
        private ISharesGenerationService _shareGenerationService;
        public IImageManipulationService _imageManipulationService;
        public string[] strSharesPath;
        public string JoinedImagePath;
        public string SharesFolderPath;
        public string SourceImagePath;
        public string GrayScaleImagePath;
        public string ShareOneImagePath;
        public string ShareTwoImagePath;
        AccountSettings accountSettings;
        public SharesGenerationViewActor(SharesGenerationViewModel viewModel)
        {
            _viewModel = viewModel;
            // The actor uses the service objects the view model already holds rather than creating
            // its own.
            _shareGenerationService = viewModel._shareGenerationService;
            _imageManipulationService = viewModel._imageManipulationService;
            Ready();
        }
        private void Ready()
        {
            ReceiveAsync <SharesGenerationViewActorCommands>(async (message) => 
            {
                try
                {
                    switch (message)
                    {
                        case SharesGenerationViewActorCommands.GenerateSharesCommand:
                            // Only a result of 0 leads to reading paths; any other value just
                            // clears IsBusy.
                            var generateResult = await _shareGenerationService.GenerateShares(_viewModel.SharesFolderPath, _viewModel.SourceImagePath);
                            if (generateResult == 0)
                            {
                                strSharesPath = _imageManipulationService.GetSharesPath(_viewModel.SharesFolderPath);
                                // Paths are read by position: index 0 is grayscale, and 1 and 2
                                // are the two shares. An array shorter than three throws, and the
                                // catch then clears IsBusy.
                                GrayScaleImagePath = strSharesPath[0];
                                ShareOneImagePath = strSharesPath[1];
                                ShareTwoImagePath = strSharesPath[2];
                                _viewModel.ShareTwoImagePath = ShareTwoImagePath;
                                _viewModel.ShareOneImagePath = ShareOneImagePath;                                
                            }
                            _viewModel.IsBusy = false;
                            break;
                        case SharesGenerationViewActorCommands.JoinSharesCommand:
                            accountSettings = _viewModel.settings;
                            var joinResult = await _shareGenerationService.JoinShares(_viewModel.SharesFolderPath);
                            if (joinResult == 0)
                            {
                                strSharesPath = _imageManipulationService.GetSharesPath(_viewModel.SharesFolderPath);
                                // The joined image is at index 5, so at least six entries are
                                // needed; otherwise JoinedImagePath keeps its earlier value.
                                if (strSharesPath != null && strSharesPath.Length>5)
                                {
                                    JoinedImagePath = strSharesPath[5];
                                    _viewModel.JoinedImagePath = JoinedImagePath;
                                }
                            }
                            // Set whatever the join result was.
                            _viewModel.JoinSharesDone = "Completed";
                            _viewModel.IsBusy = false;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The error only goes to the console; the view model gets no error text.
                    Console.WriteLine(ex.Message);
                    _viewModel.IsBusy = false;
                }
            });
        }
    }
}
