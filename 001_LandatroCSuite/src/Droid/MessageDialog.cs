using System;
using Android.App;
using Android.Widget;
using Landatro.CSuite.SharedClient;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Dialogs and toasts over whichever screen is on top; they may be asked for from any thread
    /// and are shown on the UI thread. Answers come back through the callbacks.
    /// </summary>
    public class MessageDialog : IMessageDialog
    {
        public void SendMessage(string message, string title = null)
        {
            Show((activity, builder) => builder.SetTitle(title).SetMessage(message)
                .SetPositiveButton(activity.GetString(Resource.String.ok), (sender, e) => { }));
        }

        public void SendToast(string message)
        {
            var activity = AppStateDetector.CurrentActivity;
            activity.RunOnUiThread(() => Toast.MakeText(activity, message, ToastLength.Short).Show());
        }

        public void SendConfirmation(string message, string title, Action<bool> confirmationAction)
        {
            CustomDialogConfirmation(title, message, AppStateDetector.CurrentActivity.GetString(Resource.String.ok), confirmationAction);
        }

        /// <summary>
        /// A confirmation whose accepting button reads positiveText, for example "Delete".
        /// </summary>
        public void CustomDialogConfirmation(string title, string message, string positiveText, Action<bool> confirmationAction)
        {
            Show((activity, builder) => builder.SetTitle(title).SetMessage(message)
                .SetPositiveButton(positiveText, (sender, e) => confirmationAction(true))
                .SetNegativeButton(activity.GetString(Resource.String.cancel), (sender, e) => confirmationAction(false)));
        }

        public void AskForString(string message, string title, Action<string> returnString)
        {
            Show((activity, builder) =>
            {
                var input = new EditText(activity);
                builder.SetTitle(title).SetMessage(message).SetView(input)
                    .SetPositiveButton(activity.GetString(Resource.String.ok), (sender, e) => returnString(input.Text))
                    .SetNegativeButton(activity.GetString(Resource.String.cancel), (sender, e) => { });
            });
        }

        /// <summary>
        /// Lists the options; the callback gets the index of the one tapped.
        /// </summary>
        public void SelectOption(string title, string[] options, Action<int> confirmationAction)
        {
            Show((activity, builder) => builder.SetTitle(title).SetItems(options, (sender, e) => confirmationAction(e.Which)));
        }

        private void Show(Action<Activity, AlertDialog.Builder> build)
        {
            var activity = AppStateDetector.CurrentActivity;
            activity.RunOnUiThread(() =>
            {
                var builder = new AlertDialog.Builder(activity);
                build(activity, builder);
                builder.Create().Show();
            });
        }
    }
}
