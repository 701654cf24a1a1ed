/*
 * Drives a RecyclerView list of call-log rows from a CallInfoViewModel. The constructor wraps the
 * view model's CallInfoList in a Syncfusion DataSource and listens to two events: the view model
 * replacing the list, and the data source's DisplayItems changing. It turns each into RecyclerView
 * notifications on the activity's UI thread. Row count and row contents are read straight from
 * CallInfoList. OnCreateViewHolder inflates a row, and the nested holder caches its five views.
 * OnBindViewHolder fills them with the call type label and icon, the local creation time, an
 * optional rating and the duration.
 */
namespace Landatro.CSuite.Droid.Adapters
{
    #region References

    using System;
    using System.ComponentModel;
    using System.Linq;
    using Android.OS;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Views;
    using Android.Widget;
    using DE.Hdodenhof.CircleImageView;
    using Landatro.CSuite.Core;
    using Landatro.CSuite.SharedClient;
    using Landatro.CSuite.SharedClient.ViewModels;
    using Syncfusion.DataSource;
	using Android.App;

    #endregion

    /// <summary>
    /// Call info adapter.
    /// </summary>
    public class CallInfoAdapter : Android.Support.V7.Widget.RecyclerView.Adapter
    {
        /// <summary>
        /// The  context.
        /// </summary>
        private Activity _context = null;
        private CallInfoViewModel _viewModel = null;
        /// <summary>
        /// _dataSource wraps CallInfoList only to raise the DisplayItems change events that drive
        /// row notifications; its items are not read for binding in this class.
        /// </summary>
        public DataSource _dataSource = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Landatro.CSuite.Droid.Adapters.CallInfoAdapter"/> class.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="viewModel">View model.</param>
        public CallInfoAdapter(Activity activity, CallInfoViewModel viewModel)
        {
            _context = activity;
            _viewModel = viewModel;
            _dataSource = new DataSource();
            _dataSource.Source = _viewModel.CallInfoList;
            // Removing before adding keeps at most one subscription of this instance's handler on
            // each event.
            _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            _dataSource.DisplayItems.CollectionChanged -= DisplayItems_CollectionChanged;
            _dataSource.DisplayItems.CollectionChanged += DisplayItems_CollectionChanged;
        }

		/// <summary>
		/// Only a change of CallInfoList matters here; the data source is pointed at the new list
		/// and refreshed on the UI thread, because the event may be raised off it.
		/// </summary>
		void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(CallInfoViewModel.CallInfoList))
			{
				_context.RunOnUiThread(() =>
				{
                    _dataSource.Source = _viewModel.CallInfoList;
                    _dataSource.Refresh();

				});
			}
		}

		/// <summary>
		/// Turns each DisplayItems change into the narrowest RecyclerView notification. An Add of 3
		/// items at index 5 becomes NotifyItemRangeInserted(5, 3), and a single removal becomes
		/// NotifyItemRemoved. Replace refreshes only the first old position, Reset redraws
		/// everything, and Move falls to default with no notification.
		/// </summary>
		void DisplayItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
            _context.RunOnUiThread(() =>
            {
                switch (e.Action)
                {
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                        if (e.NewItems.Count == 1)
                        {
                            this.NotifyItemInserted(e.NewStartingIndex);
                        }
                        else
                        {
                            this.NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count);
                        }
                        break;

                    case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                        if (e.OldItems.Count == 1)
                        {
                            this.NotifyItemRemoved(e.OldStartingIndex);
                        }
                        else
                        {
                            this.NotifyItemRangeRemoved(e.OldStartingIndex, e.OldItems.Count);
                        }
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Replace:
                        this.NotifyItemChanged(e.OldStartingIndex);
                        break;
                    case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                        this.NotifyDataSetChanged();
                        break;
                    default:
                        break;
                }
            });
		}

        /// <summary>
        /// Counts CallInfoList with LINQ Count(); this must cover every position that
        /// OnBindViewHolder indexes.
        /// </summary>
        public override int ItemCount
        {
            get
            {
				return _viewModel.CallInfoList.Count();
            }
        }

        /// <summary>
        /// Each position gets its own view type, so RecyclerView reuses a holder only for the same
        /// position; OnCreateViewHolder ignores the type and inflates the same layout.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        /// <summary>
        /// Item ids equal positions, so an item's id changes when rows above it are inserted or
        /// removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// OnBindViewHolder
        /// </summary>
        /// <param name="holder">Holder.</param>
        /// <param name="position">Position.</param>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewholder = holder as CallInfoViewHolder;
            // Any exception thrown while binding is caught and dropped, so a row can be left
            // partly filled.
            try
            {
				var newsitem = _viewModel.CallInfoList[position];

                if (viewholder == null)
                    return;
                
                if (newsitem != null)
                {
                    // Picks label and icon per call type. Audio, Video and AudioRoom get a " Call"
                    // suffix (for example "Video Call"), while Vibrate and Custom show the bare
                    // name. Unlisted types keep whatever the holder showed before.
                    switch (newsitem.CallType)
                    {
                        case CallType.Vibrate:
                            viewholder.callType.Text = newsitem.CallType.ToString();
                            // Vibrate shows the call icon while the call is active or when the
                            // active account sent it; otherwise it shows the latest-call icon.
                            if (newsitem.IsCallActive || newsitem.SenderId == ActorSystemRefs.ActiveAccount)
                            {
                                viewholder.callImageType.SetImageResource(Resource.Drawable.call);
                            }
                            else
                            {
                                viewholder.callImageType.SetImageResource(Resource.Drawable.latestCallIcon);
                            }
                            break;
                        case CallType.Audio:
                            viewholder.callType.Text = newsitem.CallType.ToString() + " Call";
                            viewholder.callImageType.SetImageResource(Resource.Drawable.latestCallIcon);
                            break;
                        case CallType.Video:
							viewholder.callType.Text = newsitem.CallType.ToString() + " Call";
							viewholder.callImageType.SetImageResource(Resource.Drawable.video);
                            break;
                        case CallType.Custom:
							viewholder.callType.Text = newsitem.CallType.ToString();
							viewholder.callImageType.SetImageResource(Resource.Drawable.video);
							break;
                        case CallType.AudioRoom:
							viewholder.callType.Text = newsitem.CallType.ToString() + " Call";
							viewholder.callImageType.SetImageResource(Resource.Drawable.call);
							break; 
                        default:
                            break;
                    }

                    // Creation time is converted to local time and shown month/day/year with a
                    // 12-hour clock and AM/PM marker, such as 02:05:09 PM.
                    viewholder.callTime.Text = newsitem.CallCreatedTime.ToLocalTime().ToString("MM/dd/yyyy hh:mm:ss tt");

                    // Ratings appear only for Audio, AudioRoom and Vibrate calls with a positive
                    // rating; Invisible keeps the bar's space in the row.
                    if (newsitem.CallType == CallType.Audio || newsitem.CallType == CallType.AudioRoom || newsitem.CallType == CallType.Vibrate)
                    {
                        if (newsitem.CallRating > 0)
                        {
                            viewholder.callRatingBar.Visibility = ViewStates.Visible;
                            viewholder.callRatingBar.Rating = newsitem.CallRating;
                        }
                        else
                        {
                            viewholder.callRatingBar.Visibility = ViewStates.Invisible;
                        }
                    }
                    else
                    {
                        viewholder.callRatingBar.Visibility = ViewStates.Invisible;
                    }
					var diffrence = newsitem.CallEndTime - newsitem.CallStartTime;
					// Rebuilding from Hours, Minutes and Seconds drops whole days and fractions: a
					// call of 1 day 2 h 3 m 4.7 s gives 02:03:04.
					var timeSpanobj = new TimeSpan(diffrence.Hours, diffrence.Minutes, diffrence.Seconds);
                    // The escaped colons are literal separators in the TimeSpan custom format.
                    var duration = string.Format("{0:hh\\:mm\\:ss}", timeSpanobj);
                    // A call under one second, or of whole days only, formats as 00:00:00 and
                    // shows no duration text.
                    if (duration == "00:00:00")
                    {
                        duration = string.Empty;
                    }
					viewholder.callDuration.Text = duration;

                }
            }
            catch (Exception)
            {

            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflating with attachToRoot false lets the RecyclerView attach the row itself, while
            // parent still supplies the layout params.
            var viewholder = new CallInfoViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.row_calllog_details, parent, false));
            return viewholder;
        }
    

        /// <summary>
        /// Call info view holder.
        /// </summary>
        public class CallInfoViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            /// <summary>
            /// Gets or sets the call image type.
            /// </summary>
            /// <value>The call image type.</value>
            public ImageView callImageType { get; set; }
            /// <summary>
            /// Gets or sets the type of the call.
            /// </summary>
            /// <value>The type of the call.</value>
            public TextView callType { get; set; }
            /// <summary>
            /// Gets or sets the call time.
            /// </summary>
            /// <value>The call time.</value>
            public TextView callTime { get; set; }
            /// <summary>
            /// Gets or sets the call rating bar.
            /// </summary>
            /// <value>The call rating bar.</value>
            public RatingBar callRatingBar { get; set; }
            /// <summary>
            /// Gets or sets the call duration.
            /// </summary>
            /// <value>The call duration.</value>
            public TextView callDuration { get; set; }
            /// <summary>
            /// Initializes a new instance of the <see cref="Landatro.CSuite.Droid.Adapters.CallInfoAdapter.CallInfoViewHolder"/> class.
            /// </summary>
            /// <param name="itemView">Item view.</param>
            public CallInfoViewHolder(View itemView): base(itemView)
            {
                // Views are looked up once per holder, so binding doesn't search the row again.
                callImageType = itemView.FindViewById<ImageView>(Resource.Id.imageView_callType);
                callType = itemView.FindViewById<TextView>(Resource.Id.textView_call_type);
                callTime = itemView.FindViewById<TextView>(Resource.Id.textView_call_time);
                callRatingBar = itemView.FindViewById<RatingBar>(Resource.Id.callRatingBar);
				callDuration = itemView.FindViewById<TextView>(Resource.Id.callDuration);
            }
        }
    }
}
