/*
 * Binds a list of stored account strings to a plain Android list. Each row uses the built-in
 * single-line item layout, builds an AccountSettings from the string at its position, and shows
 * that account's email followed by the tenant name in parentheses.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.Droid
{
    class AccountSelectionAdapter : BaseAdapter
    {
        Activity context;
        List<string> accounts;
        TextView acntName;

        public AccountSelectionAdapter(Activity context, List<string> accounts)
        {
            this.context = context;
            this.accounts = accounts;
        }
        /// <summary>
        /// Returns the position itself, boxed as a Java object, not the account string at that
        /// position.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return position;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
                view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);

            // Rows are recycled through convertView, so the text view is looked up and its color
            // and text are set on every call.
            acntName = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            acntName.SetTextColor(Android.Graphics.Color.Black);

            var item = new AccountSettings(accounts[position]);
            acntName.Text = item.Email + " ( " + item.TenantName + " )";
            return view;
        }
        public override int Count
        {
            get { return accounts.Count; }
        }
    }
}
