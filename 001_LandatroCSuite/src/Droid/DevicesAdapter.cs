using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A contact's devices, one name per row, as read once when the contact's screen opens.
    /// </summary>
    public class DevicesAdapter : RecyclerView.Adapter
    {
        private readonly List<string> devices;

        /// <summary>
        /// The contact's screen passes null when the devices could not be read; that shows none.
        /// </summary>
        public DevicesAdapter(ContactInfoActivity context, List<string> devices)
        {
            this.devices = devices ?? new List<string>();
        }

        public override int ItemCount => devices.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Android.Resource.Layout.SimpleListItem1, parent, false);
            return new DeviceViewHolder(itemView);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ((DeviceViewHolder)holder).NameTextView.Text = devices[position];
        }

        private class DeviceViewHolder : RecyclerView.ViewHolder
        {
            public DeviceViewHolder(View itemView) : base(itemView)
            {
                NameTextView = itemView.FindViewById<TextView>(Android.Resource.Id.Text1);
            }

            public TextView NameTextView { get; private set; }
        }
    }
}
