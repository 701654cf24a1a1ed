/*
 * Six-digit passcode prompt. Each keypad key sends its digit to ValidatePinViewModel, the six
 * boxes show one mark per character held in Passcode, and the back button runs its own tap and
 * long-press commands. When the view model can progress, ProgressTo picks the result: a toast on
 * an invalid passcode, the dashboard, the dashboard with shared content, or a plain return to
 * settings.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// PIN prompt with a keypad. Opened with ["Splash"] at start, ["Share", type, content] for a
    /// share into the app, or ["Settings"] to turn the passcode off.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ValidatePinActivity : BaseActivity
    {
        /// <summary>
        /// Each key's index is its digit: keyIds[7] is tv7 and sends "7".
        /// </summary>
        static readonly int[] keyIds = { Resource.Id.tv0, Resource.Id.tv1, Resource.Id.tv2, Resource.Id.tv3, Resource.Id.tv4, Resource.Id.tv5, Resource.Id.tv6, Resource.Id.tv7, Resource.Id.tv8, Resource.Id.tv9 };
        static readonly int[] digitIds = { Resource.Id.edpasscode1, Resource.Id.edpasscode2, Resource.Id.edpasscode3, Resource.Id.edpasscode4, Resource.Id.edpasscode5, Resource.Id.edpasscode6 };
        /// <summary>
        /// One box per entry of digitIds; the loops in OnCreate and in the Passcode case both walk
        /// this array.
        /// </summary>
        TextView[] digits = new TextView[6];
        ImageView backButton;
        object[] parameters;
        ValidatePinViewModel viewModel;
        MessageDialog messageDialog = new MessageDialog();

        protected override int LayoutResource => Resource.Layout.activity_validatepin_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The secure flag keeps the keypad screen out of screenshots and the recent-apps
            // preview.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new ValidatePinViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            // Kept in a field because the "Share" case later reads the shared type and content
            // from [1] and [2].
            parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            if (parameters != null)
            {
                viewModel.ViewCalledFrom = parameters[0] as string;
            }

            for (int i = 0; i < digits.Length; i++)
            {
                digits[i] = FindViewById<TextView>(digitIds[i]);
            }
            for (int i = 0; i < keyIds.Length; i++)
            {
                // The digit is copied into a local inside the loop, so each handler keeps its own
                // value rather than the final i.
                var key = i.ToString();
                FindViewById<TextView>(keyIds[i]).Click += (sender, e) => viewModel.SelectedTextCommand.Execute(key);
            }
            backButton = FindViewById<ImageView>(Resource.Id.backButton);
            backButton.Click += (sender, e) => viewModel.BackButtonSelectedCommand.Execute(null);
            backButton.LongClick += (sender, e) => viewModel.BackButtonLongClickCommand.Execute(null);
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(viewModel.Passcode):
                        // One mark per digit typed; the digits themselves are never shown.
                        for (int i = 0; i < digits.Length; i++)
                        {
                            // With Passcode "123", boxes 0 to 2 show "*" and boxes 3 to 5 are
                            // empty; a Passcode longer than six shows six marks.
                            digits[i].Text = i < viewModel.Passcode.Length ? "*" : string.Empty;
                        }
                        break;
                    case ValidatePinViewModel.CanProgressPropertyName:
                        if (viewModel.CanProgress)
                        {
                            Progress();
                        }
                        break;
                }
            });
        }

        void Progress()
        {
            switch (viewModel.ProgressTo)
            {
                // On an invalid passcode the prompt stays open for another try.
                case "Invalid":
                    messageDialog.SendToast("Invalid passcode, please try again");
                    break;
                case "Dashboard":
                    ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
                    Finish();
                    break;
                case "Share":
                    // The shared type and content go on to the dashboard as [type, content].
                    ActorSystemRefs.Navigation.NavigateTo("DashboardPage", new object[] { parameters[1], parameters[2] });
                    Finish();
                    break;
                case "Settings":
                    // Turning the passcode off returns to settings without opening the dashboard;
                    // any other ProgressTo value does nothing.
                    Finish();
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            viewModel.OnDisappearing();
        }
    }
}
