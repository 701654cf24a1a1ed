/*
 * Feeds a sectioned RecyclerView of friends for a FriendsViewModel, with two modes chosen by
 * Filter. With an empty filter, each entry of ForwardFriendsList is a section headed by its key
 * and listing its friends. With a non-empty filter, the first two entries are merged and ordered
 * by LastModifiedTime. They are then wrapped in a Syncfusion DataSource filtered by FilterFriends
 * and shown as one section. The Filter setter and the view model's list-change handler rebuild the
 * source the same way, and any DisplayItems change redraws the whole list on the activity's UI
 * thread. FriendItemViewHolder forwards row clicks to ItemClick with the row's IndexPath.
 */
namespace Landatro.CSuite.Droid.Adapters
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using Android.Support.V7.Widget;
    using Android.Text;
    using Android.Views;
    using DE.Hdodenhof.CircleImageView;
    using Landatro.CSuite.Core;
    using Landatro.CSuite.SharedClient.Models;
    using Landatro.CSuite.SharedClient.ViewModels;
    using Syncfusion.DataSource;
    using System.Linq;
    using System.Collections.ObjectModel;
    using Android.Widget;
    using Android.Graphics;
    using Android.Support.V4.View;
    using Java.Lang;
    using Android.Views.Animations;
    using Java.Util.Concurrent;
    using Hyperion;

    public class ForwardFriendsAdapter : SectionedRecyclerViewAdapter<Friend>
    {

        public class ItemClickEventArgs : EventArgs
        {
            public IndexPath IndexPath { get; set; }
        }
        /// <summary>
        /// ItemClick starts with an empty handler, so raising it never meets a null event even with
        /// no subscribers.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClick = (b, d) =>
        {
        };

        FriendsActivity context;
        public DataSource _dataSource;

		private FriendsViewModel _viewModel;
        /// <summary>
        /// Holds the dictionary taken at construction; section counts, headers and unfiltered rows
        /// read this reference, not the view model's current one.
        /// </summary>
        private Dictionary<string, ObservableCollection<Friend>> ForwardFriendsList { get; set; }

        private string filter = string.Empty;
		/// <summary>
		/// Setting a different value switches mode. A non-empty value merges the first two
		/// ForwardFriendsList entries and lets FilterFriends narrow them: entries of 3 and 5
		/// friends become one 8-friend collection in ascending LastModifiedTime. An empty value
		/// points the source back at the dictionary, and an equal value changes nothing.
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set
			{
				if (filter != value)
				{
                    filter = value;
                    if (Filter.Length > 0)
                    {
                        _dataSource.Filter = FilterFriends;
                        // Needs at least two dictionary entries; entries after the second are not
                        // merged.
                        datasouce = new ObservableCollection<Friend>((_viewModel.ForwardFriendsList.ToArray())[0].Value.Concat(_viewModel.ForwardFriendsList.ToArray()[1].Value).OrderBy(f => f.LastModifiedTime));
                        _dataSource.Source = datasouce;
                    }
                    else
                    {
                        _dataSource.Source = _viewModel.ForwardFriendsList;
                    }
                    _dataSource.Refresh();
				}
			}
		}

		/// <summary>
		/// Section headers are shown in both modes.
		/// </summary>
		public override bool ShowHeader
		{
			get { return true; }
		}

        public ForwardFriendsAdapter(FriendsActivity _context, FriendsViewModel viewModel)
		{
			_viewModel = viewModel;
			ForwardFriendsList = viewModel.ForwardFriendsList;

			_dataSource = new DataSource();
			_dataSource.Source = viewModel.ForwardFriendsList;
			_dataSource.Filter = FilterFriends;
			context = _context;
			_viewModel.PropertyChanged += _viewModel_PropertyChanged;
			_dataSource.DisplayItems.CollectionChanged += DisplayItems_CollectionChanged;
            // AllowDataShaping lets the data source re-filter and re-sort when items change live.
            _dataSource.LiveDataUpdateMode = Syncfusion.DataSource.LiveDataUpdateMode.AllowDataShaping;
        }

        protected virtual void OnItemClick(ItemClickEventArgs e)
        {
            ItemClick?.Invoke(this, e);
        }

        // One section while filtering, otherwise one per group
        public override int NumbersOfSections()
        {
            if (Filter.Length > 0)
            {
                return 1;
            }
            else
            {
                return ForwardFriendsList.Count;
            }
        }

        // Return the number of rows for a section
        public override int RowsInSection(int section)
        {
            if (Filter.Length > 0)
            {
                // The filter delegate is reassigned before counting, and the section argument is
                // ignored because filtering yields one section.
                _dataSource.Filter = FilterFriends;
                return _dataSource.DisplayItems.Count;
            }
            else
            {
                // Sections map to dictionary entries by enumeration position: section 1 is the
                // second key.
                string key = ForwardFriendsList.Keys.ElementAt(section);
                return ForwardFriendsList[key].Count();
            }
        }

        // Get the cell data object for an index path
        public override Friend GetItem(IndexPath indexPath)
        {
            if (Filter.Length > 0)
            {
                // Filtered rows index DisplayItems directly and need a non-null ItemIndex, whereas
                // the unfiltered branch treats a null index as 0.
                Friend f = (Friend)_dataSource.DisplayItems[indexPath.ItemIndex.Value];
                return f;
            }
            else
            {
                return ForwardFriendsList.ElementAt(indexPath.SectionIndex).Value[indexPath.ItemIndex.GetValueOrDefault()];
            }
        }



        /// <summary>
        /// Called when [create item view holder].
        /// </summary>
        /// <returns>The on create item view holder.</returns>
        /// <param name="parent">Parent.</param>
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.friend_list_item, parent, false);

            FriendItemViewHolder friendListItemViewHolder = new FriendItemViewHolder(itemView);
            return friendListItemViewHolder;
        }


        /// <summary>
        /// Configures each cell for a given indexpath.
        /// This is where you determine what is actually shown on each cell.
        /// </summary>
        public override void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath)
        {
            var friendListItemViewHolder = holder as FriendItemViewHolder;

            // Get the 0-based item index value from the current item
            int itemIndex = indexPath.ItemIndex.Value;

            // Get the cell's corresponding data object from our dictionary, using a helper method
            var fri = GetItem(indexPath);
            if (fri != null)
            {
                // Reassigned on each bind, so the holder's single click handler reports the index
                // path this holder now shows.
                friendListItemViewHolder.ClickAction = () => OnItemClick(new ItemClickEventArgs() { IndexPath = indexPath });
                if (!string.IsNullOrEmpty(fri.DisplayName))
                {
                    // Names of 25 characters or more are cut to their first 25 plus "...", so a
                    // 30-character name shows as 28 characters.
                    if (fri.DisplayName.Length < 25)
                    {
                        friendListItemViewHolder.NameTextView.Text = fri.DisplayName;
                    }
                    else
                    {
                        friendListItemViewHolder.NameTextView.Text = fri.DisplayName.Substring(0, 25) + "...";
                    }
                }

                friendListItemViewHolder.EmailTextView.Text = fri.Email;

                // Sets the icon per friend type. Pool and Registered use the stored profile
                // thumbnail when one exists, falling back to the group and profile icons
                // respectively. Person and Unregistered always use fixed icons.
                switch (fri.FriendType)
                {
                    case FriendType.Person:
                        {
                            friendListItemViewHolder.ProfilePhotoImageView.SetImageResource(Resource.Drawable.work_Icon);
                            friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Gone;
                        }

                        break;
                    case FriendType.Pool:
                        {
                            var bitmap = Util.GetProfileThumbnail(fri.UserId);
                            if (bitmap != null)
                            {
                                friendListItemViewHolder.ProfilePhotoImageView.SetImageBitmap(bitmap);
                            }
                            else
                            {
                                friendListItemViewHolder.ProfilePhotoImageView.SetImageResource(Resource.Drawable.edit_group_icon);
                            }

                            friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Gone;
                        }
                        break;
                    case FriendType.Registered:
                        {
                            friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Visible;
                            var bitmap = Util.GetProfileThumbnail(fri.UserId);
                            if (bitmap != null)
                            {
                                friendListItemViewHolder.ProfilePhotoImageView.SetImageBitmap(bitmap);
                            }
                            else
                            {
                                friendListItemViewHolder.ProfilePhotoImageView.SetImageResource(Resource.Drawable.profile_view);
                            }
                        }
                        break;
                    case FriendType.Unregistered:
                        {
                            friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Visible;
                            friendListItemViewHolder.ProfilePhotoImageView.SetImageResource(Resource.Drawable.profile_view);
                        }
                        break;
                    default:
                        break;
                }
                // A selected friend already in ExistedFriendList while forwarding is greyed,
                // relabelled with the CantContact string in italics and disabled.
                if (_viewModel.SelectionMode == SelectionMode.ForwardMessage && fri.IsSelected && _viewModel.ExistedFriendList != null && _viewModel.ExistedFriendList.Contains(fri))
                {
                    friendListItemViewHolder.NameTextView.SetTextColor(Color.Gray);
					friendListItemViewHolder.EmailTextView.Text = context.GetString(Resource.String.CantContact);
                    friendListItemViewHolder.EmailTextView.SetTypeface(null, TypefaceStyle.Italic);
                    friendListItemViewHolder.ItemView.Enabled = false;
                }
                else
                {
                    // Colour, typeface and enabled state are reset because holders are reused;
                    // email text needn't be restored since every bind sets it again.
                    friendListItemViewHolder.ItemView.Enabled = true;
                    friendListItemViewHolder.EmailTextView.SetTypeface(null, TypefaceStyle.Normal);
                    friendListItemViewHolder.NameTextView.SetTextColor(Color.Black);
                }
                friendListItemViewHolder.IsSelected = fri.IsSelected;
            }

            // Tag the photo with its item index
            friendListItemViewHolder.ProfilePhotoImageView.Tag = indexPath.ItemIndex.Value;
            // Removing first keeps one Click subscription however often a holder is rebound.
            friendListItemViewHolder.ProfilePhotoImageView.Click -= ProfilePhotoImageView_Click;
            friendListItemViewHolder.ProfilePhotoImageView.Click += ProfilePhotoImageView_Click;
            // This runs last, so it decides the email view's visibility for every row over the
            // per-type choices above; a Registered friend in a checkable list ends up Gone.
            if (_viewModel != null && !_viewModel.IsCheckable)
            {
                friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Visible;
            }
            else
            {
                friendListItemViewHolder.EmailTextView.Visibility = ViewStates.Gone;
            }
        }

        void ProfilePhotoImageView_Click(object sender, System.EventArgs e)
        {
            
        }

        /// <summary>
        /// Called when [create section view holder].
        /// </summary>
        /// <returns>The on create section view holder.</returns>
        /// <param name="parent">Parent.</param>
        public override Android.Support.V7.Widget.RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent)
        {
            // Android's built-in two-line list item supplies the group name and count views.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Android.Resource.Layout.SimpleListItem2, parent, false);

            SectionViewHolder sectionListItemViewHolder = new SectionViewHolder(itemView);
            sectionListItemViewHolder.txvGroupName.SetTextColor(Color.Orange);
            sectionListItemViewHolder.txvItemCount.SetTextColor(Color.Black);
            return sectionListItemViewHolder;
        }

        /// <summary>
        /// Configures each section.
        /// This is where you determine what is actually shown on each section.
        /// </summary>
        public override void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int sectionIndex)
        {
            var sectionListItemViewHolder = holder as SectionViewHolder;

            // Get the 0-based section index as well as the String object from the dictionary
            var sectionItem = ForwardFriendsList.ElementAt(sectionIndex);

            // Configure the cell for this indexpath
            if (Filter.Length > 0)
            {
                // Filtered mode labels its single header with the second dictionary key and the
                // matching count, such as "3 Contact(s)"; the entry read just above still needs a
                // non-empty dictionary.
                var forwards = _viewModel.ForwardFriendsList.Keys.ToArray();
                sectionListItemViewHolder.txvGroupName.Text = forwards[1];
                sectionListItemViewHolder.txvItemCount.Text = string.Format("{0} Contact(s)", _dataSource.DisplayItems.Count);
            }
            else
            {
                sectionListItemViewHolder.txvGroupName.Text = sectionItem.Key;
                sectionListItemViewHolder.txvItemCount.Text = string.Format("{0} Contact(s)", sectionItem.Value.Count);
            }
        }

        /// <summary>
        /// Whenever the view model reports a new ForwardFriendsList, rebuilds the source the same
        /// way the Filter setter does, on the UI thread, then sets data shaping mode again.
        /// </summary>
        void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(FriendsViewModel.ForwardFriendsList))
			{
				((Android.App.Activity)context).RunOnUiThread(() =>
				{
                    if (Filter.Length > 0)
					{
                        datasouce = new ObservableCollection<Friend>((_viewModel.ForwardFriendsList.ToArray())[0].Value.Concat(_viewModel.ForwardFriendsList.ToArray()[1].Value).OrderBy(f => f.LastModifiedTime));
                        _dataSource.Source = datasouce;
					}
                    else
                    {
                        _dataSource.Source = _viewModel.ForwardFriendsList;
                    }
                    _dataSource.Refresh();
                    _dataSource.LiveDataUpdateMode = Syncfusion.DataSource.LiveDataUpdateMode.AllowDataShaping;
				});
			}
		}

		/// <summary>
		/// Any DisplayItems change, whatever its action, redraws the whole list on the UI thread.
		/// </summary>
		void DisplayItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			((Android.App.Activity)context).RunOnUiThread(() =>
			{
                this.NotifyDataSetChanged();
            });
		}

        /// <summary>
        /// Holds the merged, ordered friends used as the source while filtering; it is rebuilt on
        /// each filter change or list change.
        /// </summary>
        ObservableCollection<Friend> datasouce;
        
		// Actual Filtering
		private bool FilterFriends(object obj)
		{
			var item = obj as Friend;
			if (item == null)
			{
				return false;
			}

            // Keeps a Friend whose display name contains the filter text regardless of case
            // (filter "an" matches "Joanna") and whose type is Registered, Unregistered, Person or
            // Pool. Null names and other types are rejected; lowercasing uses the current culture.
            if (item.DisplayName != null && item.DisplayName.ToLower().Contains(filter.ToLower()))
            {
                if (item.FriendType == FriendType.Registered || item.FriendType == FriendType.Unregistered || item.FriendType == FriendType.Person || item.FriendType == FriendType.Pool)
                {
                    return true;
                }
            }
            return false;
        }



        /// <summary>
        /// Represents a section in the list
        /// </summary>
        internal class SectionViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public TextView txvGroupName { get; set; }
            public TextView txvItemCount { get; set; }

            public SectionViewHolder(View itemView) : base(itemView)
            {
                // Text1 and Text2 are the view ids inside SimpleListItem2.
                txvGroupName = itemView.FindViewById<TextView>(Android.Resource.Id.Text1);
                txvItemCount = itemView.FindViewById<TextView>(Android.Resource.Id.Text2);
            }
        }


        public class FriendItemViewHolder : Android.Support.V7.Widget.RecyclerView.ViewHolder
        {
            public System.Action ClickAction { get; set; }

            public FriendItemViewHolder(View itemView) : base(itemView)
            {
                // The click handler is attached once per holder and calls whatever ClickAction the
                // latest bind set.
                this.ItemView.Click += (sender, e) =>
                {
                    this.ClickAction?.Invoke();
                };
                NameTextView = itemView.FindViewById<TextView>(Resource.Id.trivia_name);
                EmailTextView = itemView.FindViewById<TextView>(Resource.Id.trivia_email);
                ProfilePhotoImageView = itemView.FindViewById<CircleImageView>(Resource.Id.trivia_profile_photo);
            }

            /// <summary>
            /// Set-only: selected rows get a fixed grey background, and others a transparent one.
            /// </summary>
            public bool IsSelected
            {
                set
                {
                    if (value)
                    {
                        this.ItemView.SetBackgroundColor(Color.ParseColor("#E6E6E6"));
                    }
                    else
                    {
                        this.ItemView.SetBackgroundColor(Color.Transparent);
                    }
                }
            }
            public TextView NameTextView { get; private set; }

            public TextView EmailTextView { get; private set; }

            public CircleImageView ProfilePhotoImageView { get; private set; }
        }

    }


}
