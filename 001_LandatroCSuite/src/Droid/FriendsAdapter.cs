/*
 * Feeds the view model's friend list into a RecyclerView through a Syncfusion DataSource, which
 * filters by name and friend type and sorts by DisplayName ascending. Every position used here
 * indexes the DataSource's DisplayItems, the filtered and sorted view, not FriendsList itself.
 * When the view model replaces FriendsList, the source is swapped and refreshed; whenever
 * DisplayItems changes, the whole list is redrawn on the UI thread. Row taps raise ItemClick with
 * a position, and taps on an avatar open the profile full view through the view model.
 */
using System;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.Core;
using Syncfusion.DataSource;
using Landatro.CSuite.SharedClient.Models;
using Refractored.Controls;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using System.Linq;
namespace Landatro.CSuite.Droid
{
    public class FriendsAdapter : RecyclerView.Adapter
    {
        private FriendsActivity context;
        /// <summary>
        /// Raised with the position of a tapped row; the position indexes DisplayItems.
        /// </summary>
        public event EventHandler<int> ItemClick;
        public DataSource _dataSource;
        private FriendsViewModel _viewModel;
        /// <summary>
        /// Starts empty, and an empty filter matches every name.
        /// </summary>
        private string filter = string.Empty;
        public FriendsAdapter(FriendsActivity _context,FriendsViewModel viewModel)
        {
            context = _context;
            _viewModel = viewModel;
            _dataSource = new DataSource();
            _dataSource.Source = _viewModel.FriendsList;
            _dataSource.Filter = FilterFriends;
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
            _dataSource.DisplayItems.CollectionChanged += DisplayItems_CollectionChanged;
            // AllowDataShaping lets the DataSource re-apply the filter and sort when item
            // properties change, not only when items are added or removed.
            _dataSource.LiveDataUpdateMode = Syncfusion.DataSource.LiveDataUpdateMode.AllowDataShaping;
            _dataSource.SortDescriptors.Add(new SortDescriptor("DisplayName", Syncfusion.DataSource.ListSortDirection.Ascending));
        }

        private void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a replacement of the whole FriendsList is handled here. A null list keeps the
            // old source in place.
            if (e.PropertyName == "FriendsList")
            {
                context.RunOnUiThread(() =>
                {
                    if(_viewModel.FriendsList != null)
                    {
                        _dataSource.Source = _viewModel.FriendsList;
                        _dataSource.Refresh();
                    }
                });
            }
        }

        private void DisplayItems_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // RecyclerView throws if it is notified while computing a layout, so notifications at
            // that moment are skipped. A full NotifyDataSetChanged redraws every row, because no
            // per-item changes are reported.
            context.RunOnUiThread(() =>
            {
                // context.mRecyclerView.IsComputingLayout => returns true, if RecyclerView is computing layout
                // context.mRecyclerView.IsComputingLayout => returns false, if RecyclerView is not computing

                if (context.mRecyclerView != null && !context.mRecyclerView.IsComputingLayout)
                {
                    NotifyDataSetChanged();
                }
            });
        }

        public override int ItemCount
        {
            get
            {                
                return _dataSource.DisplayItems.Count;
            }
        }

        public override long GetItemId(int position)
        {           
            // Ids are plain positions, so the same friend can get a different id after filtering
            // or sorting.
            return position;
        }
        private void ProfilePhotoImageView_Click(object sender, EventArgs e)
        {
            try
            {
                // The avatar's Tag holds the position set in OnBindViewHolder. Only friends with
                // an avatar open the full view, and any exception is swallowed, so a bad tag or
                // index does nothing.
                var position = (int)((CircleImageView)sender).Tag;
                Friend friend = (Friend)_dataSource.DisplayItems[position];
                if (friend != null && friend.IsAvatar)
                {
                    _viewModel.ProfileFullViewCommand.Execute(friend.UserId);
                }
            }
            catch (Exception)
            {

            }
        }

        public string Filter
        {
            get
            {
                return filter;
            }
            set
            {
                // Refreshes only when the value really changes and FriendsList has items; setting
                // the same value does nothing.
                if (filter != value)
                {
                    filter = value;
                    if (_dataSource != null && _viewModel.FriendsList.Count > 0)
                    {
                        _dataSource.RefreshFilter();
                    }
                }
            }
        }

        private bool FilterFriends(object obj)
        {
            // Anything in the source that is not a Friend is hidden.
            var friend = obj as Friend;
            if (friend == null)
                return false;
            // A case-insensitive substring match; an empty filter matches every name. Only the
            // four listed friend types are shown, but a share lists its groups too.
            if (friend.DisplayName.ToLower().Contains(filter.ToLower()))
            {
                if (friend.FriendType == FriendType.Friend || friend.FriendType == FriendType.Recents || friend.FriendType == FriendType.Favorite || friend.FriendType == FriendType.Missed || _viewModel.SelectionMode == SelectionMode.ShareContentContact)
                {
                    return true;
                }
            }
            return false;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {       
            FriendViewHolder vh = holder as FriendViewHolder;
            var friend = _dataSource.DisplayItems[position] as Friend;
            if (friend != null)
            {
                // Names shorter than 25 characters are shown whole; longer ones show the first 25
                // characters plus "...". A 30-character name shows 25 characters and "...", and a
                // name of exactly 25 keeps all 25 and still gets "...".
                if (!string.IsNullOrEmpty(friend.DisplayName))
                {
                    if (friend.DisplayName.Length < 25)
                    {
                        vh.NameTextView.Text = friend.DisplayName;
                    }
                    else
                    {
                        vh.NameTextView.Text = friend.DisplayName.Substring(0, 25) + "...";
                    }
                }
                vh.EmailTextView.Text = friend.Email;
                // Chooses the avatar by friend type. Only Favorite and Friend try a cached
                // thumbnail, and each has its own placeholder image.
                switch (friend.FriendType)
                {
                    case FriendType.Recents:
                        vh.ProfilePhotoImageView.SetImageResource(Resource.Drawable.missed_icon);
                        vh.EmailTextView.Visibility = ViewStates.Gone;
                        break;
                    case FriendType.Favorite:
                        var avatarFav = Util.GetProfileThumbnail(friend.UserId, "");
                        if (avatarFav != null)
                        {
                            vh.ProfilePhotoImageView.SetImageBitmap(avatarFav);
                        }
                        else
                        {
                            vh.ProfilePhotoImageView.SetImageResource(Resource.Drawable.profile_photo);
                        }
                        vh.EmailTextView.Visibility = ViewStates.Gone;
                        break;
                    case FriendType.Friend:
                        var avatar = Util.GetProfileThumbnail(friend.UserId, "");
                        if (avatar != null)
                        {
                            vh.ProfilePhotoImageView.SetImageBitmap(avatar);
                        }
                        else
                        {
                            vh.ProfilePhotoImageView.SetImageResource(Resource.Drawable.profile_vcard);
                        }
                        vh.EmailTextView.Visibility = ViewStates.Visible;
                        break;
                    case FriendType.Missed:
                        vh.EmailTextView.Visibility = ViewStates.Visible;
                        vh.ProfilePhotoImageView.SetImageResource(Resource.Drawable.profile_vcard);
                        break;
                }
                // In ExistingFriends mode, a selected friend already in ExistedFriendList is
                // greyed out, labelled "already a friend" in italics, and disabled.
                if (_viewModel.SelectionMode== SelectionMode.ExistingFriends && friend.IsSelected && _viewModel.ExistedFriendList.Contains(friend))
                {
                    vh.NameTextView.SetTextColor(Color.Gray);
                    vh.EmailTextView.Text = context.GetString(Resource.String.alreadyFriend);
                    vh.EmailTextView.SetTypeface(null, TypefaceStyle.Italic);
                    vh.ItemView.Enabled = false;
                }
                else
                {
                    // Holders are reused, so every other row must have its normal style and
                    // enabled state restored.
                    vh.ItemView.Enabled = true;
                    vh.EmailTextView.SetTypeface(null, TypefaceStyle.Normal);
                    vh.NameTextView.SetTextColor(Color.Black);                
                }
                vh.IsSelected = friend.IsSelected;
                
            }
            // The Tag is refreshed on each bind, so the avatar handler reads this row's current
            // position. Removing the handler before adding it keeps a reused holder from firing it
            // twice.
            vh.ProfilePhotoImageView.Tag = position;
            vh.ProfilePhotoImageView.Click -= ProfilePhotoImageView_Click;
            vh.ProfilePhotoImageView.Click += ProfilePhotoImageView_Click;

            // This sets the final email visibility and replaces whatever the FriendType switch
            // chose: the email is shown when the list is not checkable and hidden when it is.
            if (_viewModel != null && !_viewModel.IsCheckable)
            {
                vh.EmailTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                vh.EmailTextView.Visibility = ViewStates.Gone;
            }

        }


        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // attachToRoot false lets RecyclerView add the row itself, while the parent still
            // supplies its layout parameters.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.friend_row_layout, parent, false);

            FriendViewHolder vh = new FriendViewHolder(itemView, OnClick);
            return vh;
        }

        private void OnClick(int position)
        {
            if (ItemClick != null)
            {
                ItemClick(this, position);
            }
        }

        private class FriendViewHolder : RecyclerView.ViewHolder
        {
            public FriendViewHolder(View itemView, Action<int> listener) : base(itemView)
            {
                NameTextView = itemView.FindViewById<TextView>(Resource.Id.tvName);
                EmailTextView = itemView.FindViewById<TextView>(Resource.Id.tvEmail);
                ProfilePhotoImageView = itemView.FindViewById<CircleImageView>(Resource.Id.profilephotoimageview);
                // LayoutPosition is read at tap time, so the reported position matches what is on
                // screen even after the holder has been reused.
                itemView.Click += (sender, e) => listener(this.LayoutPosition);                
            }

            /// <summary>
            /// Write-only: true paints the row light grey, and false makes it transparent.
            /// </summary>
            public bool IsSelected
            {
                set
                {
                    if (value)
                        ItemView.SetBackgroundColor(Color.ParseColor("#E6E6E6"));
                    else
                        ItemView.SetBackgroundColor(Color.Transparent);
                }
            }

            public TextView NameTextView { get; private set; }
            public TextView EmailTextView { get; private set; }
            public CircleImageView ProfilePhotoImageView { get; private set; }
        }
    }
}
