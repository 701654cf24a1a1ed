/*
 * Shows the view model's Teams in a plain single-line Android list, one tenant name per row.
 * Count, the indexer and GetView all read viewModel.Teams at the moment they are called, so after
 * Teams changes the list must be refreshed with NotifyDataSetChanged.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using ESS.ServerClient.Core.Requests;
namespace Landatro.CSuite.Droid
{
    public class TeamSelectionAdapter : BaseAdapter<TenantInfo>
    {
        Activity context;
        TextView tenantName;
        TeamsViewModel viewModel;
    
        public TeamSelectionAdapter(Activity context, TeamsViewModel viewModel)
        {
            this.context = context;
          
            this.viewModel = viewModel;
               
        }
      
        /// <summary>
        /// Ids are positions, so they change when Teams is reordered.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get
            {
                return viewModel.Teams.Count;
            }
        }

        public override TenantInfo this[int position]
        {
            get
            {
                return viewModel.Teams[position];
            }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
                view = context.LayoutInflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);

            tenantName = view.FindViewById<TextView>(Android.Resource.Id.Text1);
            tenantName.SetTextColor(Android.Graphics.Color.Black);

            var item = viewModel.Teams[position];
            // A null or empty name clears the text, because a recycled row could otherwise keep
            // another tenant's name.
            if (!string.IsNullOrEmpty(item.TenantName))
            {
                tenantName.Text = item.TenantName;
            }
            else
            {
                tenantName.Text = string.Empty;
            }

            return view;
        }
    }
}
