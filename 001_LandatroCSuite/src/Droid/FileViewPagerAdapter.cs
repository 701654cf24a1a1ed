/*
 * Shows the chat files held by a FileFullViewModel as swipeable pages of a ViewPager, one page per
 * message in FilesList. When that list is empty, it shows a single page for the view model's
 * FileItem. Each page inflates one layout and stores its child views in a FileViewPagerViewHolder.
 * The page then works out the file's local path from the message type, sender, recipient or group,
 * and hands that path to OpenImageItem or OpenVideoItem. The adapter subscribes to view-model and
 * list events in its constructor so pages are rebuilt when the list changes, and it leaves the
 * static rotate event in Dispose.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Felipecsl.GifImageViewLibrary;
using Path = System.IO.Path;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// PagerAdapter whose pages are built from scratch in InstantiateItem, with no view recycling.
    /// The object each page returns is its root RelativeLayout, which IsViewFromObject and
    /// DestroyItem cast back.
    /// </summary>
    public class FileViewPagerAdapter : PagerAdapter
    {
        private Activity _activity;
        private FileFullViewModel _viewModel;
        /// <summary>
        /// The last bitmap decoded by OpenImageItem. One field serves every page, so each call
        /// overwrites the previous page's bitmap.
        /// </summary>
        private Bitmap bmp;

        /// <summary>
        /// Account settings for the account active when the adapter was built; ChatFilesBasePath
        /// from here roots every chat-message path.
        /// </summary>
        private AccountSettings appSettings;

        /// <summary>
        /// Takes the hosting activity for inflation, resources and UI-thread work, plus the view
        /// model whose FilesList supplies the pages.
        /// </summary>
        public FileViewPagerAdapter(Activity activity, FileFullViewModel viewModel)
        {
            _activity = activity;
            _viewModel = viewModel;
            appSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
            // Removing the handler before adding it keeps the static event from holding two
            // subscriptions if this adapter is constructed again.
            Util.ImageRotateClicked -= Util_ImageRotateClicked;
            Util.ImageRotateClicked += Util_ImageRotateClicked;
            // Only Reset actions refresh the pager. Adds or removes raised one by one are ignored,
            // so the page count can lag until a reset or a FilesList property change.
            _viewModel.FilesList.CollectionChanged += FilesList_CollectionChanged;
            _viewModel.PropertyChanged += _viewModel_PropertyChanged;
        }

        private void FilesList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    NotifyDataSetChanged();
                    break;
            }
        }

        /// <summary>
        /// A reassigned FilesList raises PropertyChanged, possibly off the UI thread.
        /// NotifyDataSetChanged touches views, so it is marshalled through RunOnUiThread.
        /// </summary>
        private void _viewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(_viewModel.FilesList))
            {
                _activity.RunOnUiThread(() =>
                {
                    NotifyDataSetChanged();
                });
            }
        }

        /// <summary>
        /// An empty list still yields one page, which InstantiateItem fills from FileItem. For
        /// example, 0 files gives 1 page, and 3 files give 3.
        /// </summary>
        public override int Count => _viewModel.FilesList.Count != 0 ? _viewModel.FilesList.Count : 1;

        /// <summary>
        /// Builds a 1-based counter from position and Count. Position 0 of 3 files gives "1 of 3",
        /// and the empty-list page gives "1 of 1".
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            Java.Lang.ICharSequence formatted = new Java.Lang.String($"{position + 1} of {Count}");
            return formatted;
        }

        /// <summary>
        /// Relies on InstantiateItem returning the inflated root view itself as the page key.
        /// </summary>
        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == (RelativeLayout)objectValue;
        }

        /// <summary>
        /// Inflates a page, fills it with an image or a video for the given position, and adds it
        /// to the pager. Any exception while filling is swallowed, so a page whose file cannot be
        /// opened is still added, and returned empty.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            View view = null;
            string msgheader;
            string fPath = "";
            FileViewPagerViewHolder holder = null;
            MediaController mediaControls = null;

            try
            {
                if (holder == null)
                {
                    holder = new FileViewPagerViewHolder();

                    LayoutInflater inflater = (LayoutInflater)_activity.GetSystemService(Context.LayoutInflaterService);
                    // Inflated with attachToRoot false, because the view is added to the pager
                    // explicitly further down only when inflation returned a view.
                    view = inflater.Inflate(Resource.Layout.view_pager_item, container, false);
                    if (view != null)
                    {
                        holder.displayImage = view.FindViewById<TouchImageView>(Resource.Id.displayImage);
                        holder.displayVideo = view.FindViewById<VideoView>(Resource.Id.displayVideo);
                        holder.fileSentTime = view.FindViewById<TextView>(Resource.Id.fileSentTime);
                        holder.ivFullViewPlay = view.FindViewById<ImageView>(Resource.Id.ivFullViewPlay);
                        holder.gifImageView = view.FindViewById<GifImageView>(Resource.Id.gifImageView);
                        holder.ivGifPlay = view.FindViewById<Button>(Resource.Id.ivGifPlay);
                        // The holder is stored in the view's Tag, and the same instance is
                        // captured by the scroll listener and the click handlers below.
                        view.Tag = holder;
                    }
                }
                // Placeholder case: no message list but a single FileItem, whose path is the
                // storage base path plus Parent combined with FilePath.
                if (_viewModel.FilesList.Count == 0 && _viewModel.FileItem != null)
                {
                    AppSettings _appSettings = new AppSettings();
                    string path = Path.Combine(_viewModel.FileItem.Parent, _viewModel.FileItem.FilePath);
                    fPath = _appSettings.InternalStorageBasePath + path;
                    // Extension is matched exactly, so ".MP4" in upper case would go to the image
                    // branch.
                    if (_viewModel.FileItem.Extension == ".mp4" || _viewModel.FileItem.Extension == ".mov" || _viewModel.FileItem.Extension == ".3gp")
                    {
                        OpenVideoItem(holder, fPath, _viewModel.FileItem.CreatedTime.ToString(), mediaControls);
                    }
                    else
                    {
                        OpenImageItem(holder, fPath);
                    }
                }
                else
                {
                    // In the message-list branch the sent-time label is hidden, though
                    // OpenVideoItem still sets its text.
                    holder.fileSentTime.Visibility = ViewStates.Gone;
                    // The header time is the current clock time at page creation, not a time read
                    // from the message.
                    var msgTime = DateTime.Now.ToString();

                    // The header reads "You, <time>" for the active account's own messages, the
                    // friend's display name for a known sender, or the time alone otherwise.
                    if (_viewModel.FilesList[position].Sender == ActorSystemRefs.ActiveAccount)
                    {
                        msgheader = "You" + ", " + msgTime;
                    }
                    else
                    {
                        var sender = _viewModel.FilesList[position].Sender;
                        var friend = RealmDatabase.GetFriend(sender, ActorSystemRefs.ActiveAccount);
                        if (friend != null)
                        {
                            msgheader = friend.DisplayName + ", " + msgTime;
                        }
                        else
                        {
                            msgheader = msgTime;
                        }
                    }

                    // Flags are tested in order Image, File, Video, so a message carrying several
                    // of them is handled by the first match only.
                    if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Image))
                    {
                        var imgMsg = new ImageMessage(_viewModel.FilesList[position]);
                        if (imgMsg != null)
                        {
                            // Folder choice for images: group messages use GroupId, received
                            // direct messages use the sender, and sent direct messages use the
                            // recipient. The file name is CloudFileName plus Extension.
                            if (_viewModel.FilesList[position].Sender != ActorSystemRefs.ActiveAccount)
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (imgMsg.GroupId));
                                    fPath = Path.Combine(folderPath, imgMsg.CloudFileName + imgMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (imgMsg.Sender));
                                    fPath = Path.Combine(folderPath, imgMsg.CloudFileName + imgMsg.Extension);
                                }
                            }
                            else
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, imgMsg.GroupId);
                                    fPath = Path.Combine(folderPath, imgMsg.CloudFileName + imgMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, imgMsg.Recipient);
                                    // Only for sent direct messages whose sender is the support
                                    // literal, the original FileName replaces CloudFileName in the
                                    // path.
                                    if (imgMsg.Sender == "landatrosupport")
                                    {
                                        fPath = Path.Combine(folderPath, imgMsg.FileName + imgMsg.Extension);
                                    }
                                    else
                                    {
                                        fPath = Path.Combine(folderPath, imgMsg.CloudFileName + imgMsg.Extension);
                                    }
                                }
                            }
                            OpenImageItem(holder, fPath);
                        }
                    }
                    else if (_viewModel.FilesList[position].Type.HasFlag(MessageType.File))
                    {
                        // File messages build their path with the same rules as images, then pick
                        // video or image display by extension.
                        var docMsg = new FileMessage(_viewModel.FilesList[position]);
                        if (docMsg != null)
                        {
                            if (_viewModel.FilesList[position].Sender != ActorSystemRefs.ActiveAccount)
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (docMsg.GroupId));
                                    fPath = Path.Combine(folderPath, docMsg.CloudFileName + docMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (docMsg.Sender));
                                    fPath = Path.Combine(folderPath, docMsg.CloudFileName + docMsg.Extension);
                                }
                            }
                            else
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, docMsg.GroupId);
                                    fPath = Path.Combine(folderPath, docMsg.CloudFileName + docMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, docMsg.Recipient);
                                    if (docMsg.Sender == "landatrosupport")
                                    {
                                        fPath = Path.Combine(folderPath, docMsg.FileName + docMsg.Extension);
                                    }
                                    else
                                    {
                                        fPath = Path.Combine(folderPath, docMsg.CloudFileName + docMsg.Extension);
                                    }
                                }
                            }

                            // A file message with a video extension opens in the video player with
                            // the header text, and any other extension is decoded as a bitmap.
                            if (docMsg.Extension == ".mp4" || docMsg.Extension == ".mov" || docMsg.Extension == ".3gp")
                            {
                                OpenVideoItem(holder, fPath, msgheader, mediaControls);
                            }
                            else
                            {
                                OpenImageItem(holder, fPath);
                            }
                        }
                    }
                    else if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Video))
                    {
                        // Video messages differ from images in where the support-sender check
                        // sits: it applies to received direct messages, and sent direct messages
                        // always use CloudFileName.
                        var videoMsg = new VideoMessage(_viewModel.FilesList[position]);
                        if (videoMsg != null)
                        {
                            if (_viewModel.FilesList[position].Sender != ActorSystemRefs.ActiveAccount)
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (videoMsg.GroupId));
                                    fPath = Path.Combine(folderPath, videoMsg.CloudFileName + videoMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, (videoMsg.Sender));
                                    if (videoMsg.Sender == "landatrosupport")
                                    {
                                        fPath = Path.Combine(folderPath, videoMsg.FileName + videoMsg.Extension);
                                    }
                                    else
                                    {
                                        fPath = Path.Combine(folderPath, videoMsg.CloudFileName + videoMsg.Extension);
                                    }
                                }
                            }
                            else
                            {
                                if (_viewModel.FilesList[position].Type.HasFlag(MessageType.Group))
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, videoMsg.GroupId);
                                    fPath = Path.Combine(folderPath, videoMsg.CloudFileName + videoMsg.Extension);
                                }
                                else
                                {
                                    string folderPath = Path.Combine(appSettings.ChatFilesBasePath, videoMsg.Recipient);
                                    fPath = Path.Combine(folderPath, videoMsg.CloudFileName + videoMsg.Extension);
                                }
                            }
                            OpenVideoItem(holder, fPath, msgheader, mediaControls);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }

            // The container is cast to ViewPager through JavaCast so its AddView and scroll events
            // can be used.
            var viewPager = container.JavaCast<ViewPager>();

            if (view != null)
            {
                ((ViewPager)viewPager).AddView(view);

                // A new handler is attached for every page created, and none is removed in
                // DestroyItem. Any scroll-state change pauses this page's video and hides the
                // controller, if one is showing.
                viewPager.PageScrollStateChanged += (object sender, ViewPager.PageScrollStateChangedEventArgs e) =>
                {
                    if (holder.displayVideo.IsPlaying)
                    {
                        holder.displayVideo.Pause();
                    }

                    if (mediaControls != null && mediaControls.IsShowing)
                    {
                        mediaControls.Hide();
                    }
                };

            }
            // May return null if inflation failed. Otherwise this is the page key later passed to
            // IsViewFromObject and DestroyItem.
            return view;
        }

        /// <summary>
        /// Decodes the file to a bitmap sized by screen size, then shows it in the zoomable image
        /// view, or in the GIF view with a play toggle for ".gif" files.
        /// </summary>
        private void OpenImageItem(FileViewPagerViewHolder holder, string filePath)
        {
            string ext = System.IO.Path.GetExtension(filePath);
            try
            {
                //check the device height and width and display it respectively
                DisplayMetrics metrics = _activity.Resources.DisplayMetrics;
                // Despite its name, densityDpi holds the screen width converted from pixels by
                // Util.ConvertPixelsToDp, and heightDpi holds the height.
                int densityDpi = Util.ConvertPixelsToDp(metrics.WidthPixels, _activity);
                int heightDpi = Util.ConvertPixelsToDp(metrics.HeightPixels, _activity);
                //based on width and height use decode attributes in GetScaledBitmapImage
                if (densityDpi <= 480 && heightDpi <= 320)
                {
                    // Each tier needs both width and height within its limits. For example, width
                    // 800 and height 500 fail the first tier and get 380×380.
                    bmp = Util.GetScaledBitmapImage(filePath, 320, 320);
                }
                else if (densityDpi <= 960 && heightDpi <= 540)
                {
                    bmp = Util.GetScaledBitmapImage(filePath, 380, 380);
                }
                else if (densityDpi <= 1400 && heightDpi <= 900)
                {
                    bmp = Util.GetScaledBitmapImage(filePath, 440, 440);
                }
                else if (densityDpi <= 1920 && heightDpi <= 1080)
                {
                    bmp = Util.GetScaledBitmapImage(filePath, 480, 480);
                }
                else if (densityDpi > 1920 && heightDpi > 1080)
                {
                    bmp = Util.GetScaledBitmapImage(filePath, 540, 540);
                }
                else
                {
                    // Reached when no tier matches both sides. For example, width 2000 and height
                    // 1000 fail the 1920/1080 tier and the "both larger" tier, so they get
                    // 320×320.
                    bmp = Util.GetScaledBitmapImage(filePath, 320, 320);
                }
            }
            catch (Exception ex)
            {
                // If the sized decode throws, a smaller 200×200 decode is tried outside any
                // handler, so a second failure reaches InstantiateItem's catch.
                bmp = Util.GetScaledBitmapImage(filePath, 200, 200);
            }

            //load the image into image view
            if (ext == ".gif")
            {
                // For GIFs the decoded bitmap is only a still preview, and animation starts from
                // the raw bytes when the play button is pressed.
                holder.displayImage.Visibility = ViewStates.Gone;
                holder.gifImageView.Visibility = ViewStates.Visible;
                holder.ivGifPlay.Visibility = ViewStates.Visible;
                holder.gifImageView.SetImageBitmap(bmp);
                // A new Click handler is added each time this page's image is opened. The handler
                // reloads the file bytes on every press before toggling.
                holder.ivGifPlay.Click += (object sender, EventArgs e) =>
                {
                    _activity.RunOnUiThread(async () =>
                    {
                        var bArry = await Util.GetByteArrayFromImage(filePath);
                        holder.gifImageView.SetBytes(bArry);
                        // Play state is read from the button text: if it is not "stop", the button
                        // starts animating and drops its icon, otherwise it stops and restores the
                        // play icon.
                        if (holder.ivGifPlay.Text != _activity.GetString(Resource.String.stop))
                        {
                            holder.ivGifPlay.Text = _activity.GetString(Resource.String.stop);
                            holder.ivGifPlay.SetBackgroundResource(0);
                            holder.gifImageView.StartAnimation();
                        }
                        else
                        {
                            holder.ivGifPlay.Text = _activity.GetString(Resource.String.play);
                            holder.gifImageView.StopAnimation();
                            holder.ivGifPlay.SetBackgroundResource(Resource.Drawable.icon_play);
                        }
                    });
                };
            }
            else
            {
                // Non-GIF images hide the GIF controls so that only the zoomable view is visible.
                holder.gifImageView.Visibility = ViewStates.Gone;
                holder.ivGifPlay.Visibility = ViewStates.Gone;
                holder.displayImage.Visibility = ViewStates.Visible;
                holder.displayImage.SetImageBitmap(bmp);
            }
        }

        /// <summary>
        /// Switches the page to video mode, attaches a MediaController and the file path, and wires
        /// a play overlay that hides while playing and reappears on completion. It also writes
        /// msgtime into the sent-time label.
        /// </summary>
        private void OpenVideoItem(FileViewPagerViewHolder holder, string filePath, string msgtime, MediaController mediaControls)
        {
            holder.displayImage.Visibility = ViewStates.Gone;
            holder.displayVideo.Visibility = ViewStates.Visible;
            holder.ivFullViewPlay.Visibility = ViewStates.Visible;
            
            // The parameter is passed by value, so a controller created here stays local to this
            // call and the caller's variable is unchanged.
            if (mediaControls == null)
            {
                // Set the MediaController for displayVideoview
                mediaControls = new MediaController(_activity);
            }
            // A null path shows a "video not found" toast instead of loading, but the focus, seek
            // and label steps below still run.
            if (filePath != null)
            {
                try
                {
                    #pragma warning disable CS0618
                    // CS0618 warnings (use of obsolete members) are suppressed around these
                    // binding calls.
                    holder.displayVideo.SetMediaController(mediaControls);
                    #pragma warning restore CS0618
                    #pragma warning disable CS0618
                    holder.displayVideo.SetVideoPath(filePath);
                    #pragma warning restore CS0618
                    // Tapping the overlay starts playback from the VideoView's current position
                    // and hides the overlay, and Completion shows it again.
                    holder.ivFullViewPlay.Click += (object sender, EventArgs e) =>
                    {
                        holder.displayVideo.Start();
                        holder.ivFullViewPlay.Visibility = ViewStates.Gone;
                    };
                    holder.displayVideo.Completion += (object sender, EventArgs e) =>
                    {
                        holder.ivFullViewPlay.Visibility = ViewStates.Visible;
                    };
                }
                catch (Exception e)
                {
                }
            }
            else
            {
                Toast.MakeText(_activity, _activity.GetString(Resource.String.video_not_found), ToastLength.Short).Show();
            }

            holder.displayVideo.RequestFocus();
            // On Prepared the view seeks to its own current position, which resumes at the same
            // spot instead of jumping to the start.
            holder.displayVideo.Prepared += (object sender, EventArgs e) =>
            {
                holder.displayVideo.SeekTo(holder.displayVideo.CurrentPosition);
            };
            // In the placeholder case this is FileItem's creation time. In the list case it is the
            // name-and-time header, although the label is hidden there.
            holder.fileSentTime.Text = msgtime;
        }

        /// <summary>
        /// Removes the page by casting its key back to RelativeLayout, matching what
        /// InstantiateItem added.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object objectValue)
        {
            var viewPager = container.JavaCast<ViewPager>();
            ((ViewPager)viewPager).RemoveView((RelativeLayout)objectValue);
        }

        /// <summary>
        /// The rotate event is static, so the adapter leaves it when its screen is destroyed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            Util.ImageRotateClicked -= Util_ImageRotateClicked;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handler for the static rotate event: it builds a fresh holder and sets the rotated
        /// bitmap on that holder's displayImage, not on any page's holder.
        /// </summary>
        private void Util_ImageRotateClicked(Bitmap bitmap)
        {
            FileViewPagerViewHolder holder = new FileViewPagerViewHolder();
            holder.displayImage.SetImageBitmap(bitmap);
        }

        /// <summary>
        /// Java.Lang.Object subclass so it can be stored in a view's Tag. Each property is one
        /// child view of the page layout, looked up once at inflation.
        /// </summary>
        public class FileViewPagerViewHolder : Java.Lang.Object
        {
            public TouchImageView displayImage { get; set; }

            public VideoView displayVideo { get; set; }

            public TextView fileSentTime { get; set; }

            public ImageView ivFullViewPlay { get; set; }

            public GifImageView gifImageView { get; set; }

            public Button ivGifPlay { get; set; }
        }
    }
}
