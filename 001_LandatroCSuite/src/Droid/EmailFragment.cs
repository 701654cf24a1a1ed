/*
 * Copies the e-mail and server-URL fields into an EmailViewModel as they are typed and runs its
 * ContinueCommand from the button. Whether the URL field appears is decided once, in OnCreateView,
 * from the navigation parameter. The view model's changes come back through one handler. It
 * enables or disables Continue and shows the no-teams and existing-account messages as toasts.
 */
using System;
using System.ComponentModel;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// E-mail entry (and, for an own server, its URL) before the teams of that address are looked
    /// up. Shown by WelcomeActivity on re-login, or by the navigation as "EmailPage" with
    /// [isEnterpriseServer].
    /// </summary>
    public class EmailFragment : BaseFragment
    {
        EditText edemail, edurl;
        Button btnContinue;
        EmailViewModel viewModel;
        MessageDialog messageDialog = new MessageDialog();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_email_view, container, false);
            edemail = view.FindViewById<EditText>(Resource.Id.edemail);
            edurl = view.FindViewById<EditText>(Resource.Id.edurl);
            btnContinue = view.FindViewById<Button>(Resource.Id.btn_continue);

            viewModel = new EmailViewModel();
            viewModel.PropertyChanged += ViewModelPropertyChanged;

            // The parameter is read from the host activity's intent, because a fragment has no
            // intent of its own.
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Activity.Intent);
            // WelcomeActivity shows this page for a re-login without a server choice, so the server
            // URL is asked for then.
            viewModel.IsEnterpriseServer = parameters == null || (bool)parameters[0];
            // Visibility is set only here, so a later change to IsEnterpriseServer does not show
            // or hide the URL field.
            edurl.Visibility = viewModel.IsEnterpriseServer ? ViewStates.Visible : ViewStates.Gone;
            // The initial state comes from the view model; later changes arrive through
            // ViewModelPropertyChanged.
            btnContinue.Enabled = viewModel.ContinueEnabled;

            edemail.TextChanged += (sender, e) => viewModel.Email = edemail.Text;
            edurl.TextChanged += (sender, e) => viewModel.EnterpriseServerUrl = edurl.Text;
            btnContinue.Click -= BtnContinue_Click;
            // Detaching first keeps a single handler on the button.
            btnContinue.Click += BtnContinue_Click;
            return view;
        }

        void BtnContinue_Click(object sender, EventArgs e)
        {
            viewModel.ContinueCommand.Execute(null);
        }

        void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Activity is null once the fragment is detached, and the change is then dropped.
            Activity?.RunOnUiThread(() =>
            {
                switch (e.PropertyName)
                {
                    case EmailViewModel.ContinueEnabledPropertyName:
                        btnContinue.Enabled = viewModel.ContinueEnabled;
                        break;
                    case EmailViewModel.OnShowNoTeamsError:
                        // The toast shows whatever ShowNoTeamsError holds when the UI thread runs
                        // this code.
                        messageDialog.SendToast(viewModel.ShowNoTeamsError);
                        break;
                    case nameof(viewModel.AccountAlreadyExist):
                        // Only a true value shows the message; resetting the flag to false shows
                        // nothing.
                        if (viewModel.AccountAlreadyExist)
                        {
                            messageDialog.SendToast("An account for this e-mail and team already exists on this phone.");
                        }
                        break;
                }
            });
        }

        public override void OnResume()
        {
            base.OnResume();
            viewModel.OnAppearing();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            viewModel.PropertyChanged -= ViewModelPropertyChanged;
            // Unsubscribing first means any change raised during OnDisappearing does not reach
            // this fragment.
            viewModel.OnDisappearing();
        }
    }
}
