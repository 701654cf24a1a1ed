/*
 * Binds a DevicesInfoViewModel's DevicesList to two-line rows of the platform's stock list item.
 * The whole list is redrawn on any change to the collection or when a new DevicesList is
 * announced. Row taps and long presses are passed on as events with the row position. The
 * selection set is kept only here, keyed by position. All redraws are posted to the owning
 * activity's UI thread.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.ViewModels;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The account's devices, each as its name (the phone's model) over its platform, the version it
    /// registered with and its registration date;
    /// the list follows the view model's DevicesList. Selected rows are shaded.
    /// </summary>
    public class DevicesInfoAdapter : RecyclerView.Adapter
    {
        private readonly DevicesInfoActivity context;
        private readonly DevicesInfoViewModel viewModel;
        private readonly SparseBooleanArray selectedItems = new SparseBooleanArray();
        public event EventHandler<int> ItemClick;
        public event EventHandler<int> ItemLongClick;

        public DevicesInfoAdapter(DevicesInfoActivity context, DevicesInfoViewModel viewModel)
        {
            this.context = context;
            this.viewModel = viewModel;
            viewModel.PropertyChanged += ViewModel_PropertyChanged;
            if (viewModel.DevicesList != null)
            {
                // A list that exists at construction is subscribed at once; a null one is picked
                // up later through the property change.
                viewModel.DevicesList.CollectionChanged += DevicesList_CollectionChanged;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new list that is null is ignored, so no redraw happens for it.
            if (e.PropertyName == nameof(DevicesInfoViewModel.DevicesList) && viewModel.DevicesList != null)
            {
                // Removing before adding keeps one subscription on this list even if it is
                // announced more than once.
                viewModel.DevicesList.CollectionChanged -= DevicesList_CollectionChanged;
                viewModel.DevicesList.CollectionChanged += DevicesList_CollectionChanged;
                context.RunOnUiThread(NotifyDataSetChanged);
            }
        }

        private void DevicesList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            context.RunOnUiThread(NotifyDataSetChanged);
        }

        /// <summary>
        /// A null list counts as empty.
        /// </summary>
        public override int ItemCount => viewModel.DevicesList == null ? 0 : viewModel.DevicesList.Count;

        public void ToggleSelection(int position)
        {
            if (selectedItems.Get(position))
            {
                // Deselecting deletes the key instead of storing false, so Size in
                // GetSelectedCount equals the number selected.
                selectedItems.Delete(position);
            }
            else
            {
                selectedItems.Put(position, true);
            }
            NotifyItemChanged(position);
        }

        /// <summary>
        /// The caller redraws the list afterwards.
        /// </summary>
        public void RemoveSelection()
        {
            selectedItems.Clear();
        }

        public int GetSelectedCount()
        {
            return selectedItems.Size();
        }

        public SparseBooleanArray GetSelectedIds()
        {
            // This is the adapter's own array, so the caller sees later toggles through it.
            return selectedItems;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // SimpleListItem2 provides the Text1 and Text2 views that the holder looks up.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Android.Resource.Layout.SimpleListItem2, parent, false);
            return new DeviceViewHolder(itemView, this);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = (DeviceViewHolder)holder;
            var device = viewModel.DevicesList[position];
            vh.NameTextView.Text = device.DeviceName;
            // Platform and version are separated by a space. After a comma comes the registration
            // date, converted to local time and written in the phone's short date format.
            vh.DetailsTextView.Text = $"{device.Platform} {device.OSVersion}, {device.CreatedTime.ToLocalTime():d}";
            vh.ItemView.SetBackgroundColor(selectedItems.Get(position) ? Color.ParseColor("#E6E6E6") : Color.Transparent);
        }

        private class DeviceViewHolder : RecyclerView.ViewHolder
        {
            public DeviceViewHolder(View itemView, DevicesInfoAdapter adapter) : base(itemView)
            {
                NameTextView = itemView.FindViewById<TextView>(Android.Resource.Id.Text1);
                DetailsTextView = itemView.FindViewById<TextView>(Android.Resource.Id.Text2);
                itemView.Click += (sender, e) => adapter.ItemClick?.Invoke(adapter, LayoutPosition);
                itemView.LongClick += (sender, e) => adapter.ItemLongClick?.Invoke(adapter, LayoutPosition);
            }

            public TextView NameTextView { get; private set; }
            public TextView DetailsTextView { get; private set; }
        }
    }
}
