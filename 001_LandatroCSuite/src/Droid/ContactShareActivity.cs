/*
 * Fills a name header and a list of numbers from the two-item parameter array stored for this
 * intent.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A contact shared in a chat: its name and phone numbers. Opened with [name, numbers] when
    /// the contact message is tapped.
    /// </summary>
    [Activity(Theme = "@style/DashboardLandatroTheme")]
    public class ContactShareActivity : BaseActivity
    {
        TextView tvContactName;
        ListView numbersListView;

        protected override int LayoutResource => Resource.Layout.activity_share_contacts_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            tvContactName = FindViewById<TextView>(Resource.Id.title_contactName);
            numbersListView = FindViewById<ListView>(Resource.Id.contacts_list);
            var parameters = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);
            // Without parameters, both the header and the list stay empty. If the second item is
            // not a List<string>, the adapter is given null.
            if (parameters != null)
            {
                tvContactName.Text = parameters[0] as string;
                // Each number is used unchanged as its own row text.
                numbersListView.Adapter = new TextListAdapter<string>(this, parameters[1] as List<string>, number => number);
            }
        }
    }
}
