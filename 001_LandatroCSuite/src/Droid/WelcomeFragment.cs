/*
 * Shows the welcome layout and hands the "Get started" tap to WelcomeViewModel.GetStartedCommand.
 * The view model is created in OnCreateView, which Android runs before OnResume and OnDestroy, so
 * those two can use it without a null check. Resume and destroy are passed on to the view model as
 * OnAppearing and OnDisappearing.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// First-run screen inside WelcomeActivity; "Get started" moves on to the data server choice.
    /// </summary>
    public class WelcomeFragment : BaseFragment
    {
        Button btnstarted;
        WelcomeViewModel viewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_welcome_view, container, false);
            btnstarted = view.FindViewById<Button>(Resource.Id.btnstarted);
            // A new view model is made each time the view is created, so no state carries over
            // from an earlier view.
            viewModel = new WelcomeViewModel();

            // Removing the handler before adding it keeps at most one Click handler on this
            // button.
            btnstarted.Click -= Btnstarted_Click;
            btnstarted.Click += Btnstarted_Click;
            return view;
        }

        void Btnstarted_Click(object sender, EventArgs e)
        {
            viewModel.GetStartedCommand.Execute(null);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs on every resume, while OnDisappearing runs only once when the fragment is
            // destroyed.
            viewModel.OnAppearing();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            viewModel.OnDisappearing();
        }
    }
}
