/*
 * Previews a picked image, GIF or video and, once the user confirms, hands it to the conversation
 * view model to be sent. OnCreate takes a conversation view model and an evaporate time from the
 * navigation parameter, then picks a preview path from the conversation's MessageType: a still
 * image, a toggleable GIF, or a video thumbnail with a play button. Btnsend_Click maps the friend
 * type and evaporate time to the message type and friend id to send with, then finishes the
 * activity. The local FileSendConfirmationViewModel is subscribed in OnResume and unsubscribed in
 * OnStop.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Felipecsl.GifImageViewLibrary;
using Landatro.CSuite.Core.Requests;
using GalaSoft.MvvmLight;
using Landatro.CSuite.SharedClient.ViewModels;
using Android.Support.V7.Widget;
using Android.Content.PM;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    ///   Preview of an image or video before it is sent
    /// </summary>
    [Android.App.Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, Theme = "@style/DashboardLandatroTheme")]
    public class FileSendConfirmationActivity : BaseActivity
    {
        /// <summary>
        /// Shows the still preview, either the scaled image or the video thumbnail, and is hidden
        /// once a video starts playing or a GIF is shown.
        /// </summary>
        private ImageView camimage;
        private GifImageView gifImageView;
        private VideoView videoview;
        private ImageButton imgbutton;
        private Button  btnGif;
        private Button btnsend, btncancel;
        //MediaController class is used for video controllers
        private MediaController mediaControls;
        /// <summary>
        /// Offset passed to SeekTo when the video is prepared; at 0 the Prepared handler starts
        /// playback, otherwise it seeks and pauses.
        /// </summary>
        private int position;
        private FileSendConfirmationViewModel viewModel;
        private ConversationViewModel conversationViewModel;
        /// <summary>
        /// Zero means a normal message; any other value selects the evaporate message types in
        /// Btnsend_Click, and the value is also passed to the send call.
        /// </summary>
        int evaporateTime;

        protected override int LayoutResource
        {
            get
            {
                return Resource.Layout.sendconfirmation;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The Secure flag keeps the preview out of screenshots and off non-secure displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            // The parameter must be an object array holding the ConversationViewModel at index 0
            // and a boxed int at index 1; the unboxing cast on index 1 throws if it holds any
            // other type.
            var navParam = LandatroApplication.NavigationService.GetAndRemoveParameter<object[]>(Intent);             
            conversationViewModel = navParam[0] as ConversationViewModel;
            evaporateTime = (int)navParam[1];
            viewModel = new FileSendConfirmationViewModel();
            

            camimage = FindViewById<ImageView>(Resource.Id.imagefromcamera);
            videoview = FindViewById<VideoView>(Resource.Id.videoView);
            imgbutton = FindViewById<ImageButton>(Resource.Id.imageButton);
            btnsend = FindViewById<Button>(Resource.Id.sendButton1);
            btncancel = FindViewById<Button>(Resource.Id.cancelButton1);
            gifImageView = FindViewById<GifImageView>(Resource.Id.gif);
            btnGif = FindViewById<Button>(Resource.Id.btnGif);

            // The up arrow enabled here comes back as Android.Resource.Id.Home and is handled as
            // back in OnOptionsItemSelected.
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.Title = GetString(Resource.String.fileSendTitle);

            Bitmap bmp = null;
            // Plain and evaporate variants share the same preview; the evaporate choice only
            // changes the type picked at send time.
            switch(conversationViewModel.MessageType)
            {
                case MessageType.Image:
                case MessageType.EvaporateImage:                    
                    try
                    {
                        // The bitmap is decoded before the GIF check, so the GIF view also starts
                        // with a still frame until play is pressed.
                        bmp = Util.GetScaledBitmapImage(conversationViewModel.FilePath, 220, 220);
                        // The comparison is exact and case sensitive, so "photo.gif" takes the GIF
                        // path while "photo.GIF" is shown as a still image.
                        if (!string.IsNullOrEmpty(conversationViewModel.FilePath) && System.IO.Path.GetExtension(conversationViewModel.FilePath) == ".gif")
                        {
                            camimage.Visibility = ViewStates.Gone;
                            gifImageView.Visibility = ViewStates.Visible;
                            btnGif.Visibility = ViewStates.Visible;
                            gifImageView.SetImageBitmap(bmp);
                            // Each click reloads the file bytes first. A label other than pause
                            // means the GIF is stopped, so it starts, the label becomes pause and
                            // the background is cleared; otherwise it stops and the play label and
                            // drawable come back.
                            btnGif.Click += async(sender, e) => {
                                var byteArray = await Util.GetByteArrayFromImage(conversationViewModel.FilePath);
                                gifImageView.SetBytes(byteArray);
                                if (btnGif.Text != GetString(Resource.String.str_pause))
                                {
                                    RunOnUiThread(() => {
                                        btnGif.Text = GetString(Resource.String.str_pause);
                                        btnGif.SetBackgroundResource(0);
                                        gifImageView.StartAnimation();
                                    });
                                    
                                }
                                else
                                {
                                    btnGif.Text = GetString(Resource.String.str_play);
                                    gifImageView.StopAnimation();
                                    btnGif.SetBackgroundResource(Resource.Drawable.play_gif);
                                }
                            };
                        }
                        else
                        {
                            // Non-GIF images use the plain ImageView, and the GIF controls stay
                            // hidden.
                            gifImageView.Visibility = ViewStates.Gone;
                            btnGif.Visibility = ViewStates.Gone;
                            camimage.Visibility = ViewStates.Visible;
                            camimage.SetImageBitmap(bmp);
                        }
                    }
                    catch(Exception ex)
                    {

                    }
                    break;

                case MessageType.Video:
                case MessageType.EvaporateVideo:
                    
                    // Without thumbnail bytes, camimage keeps whatever the layout gives it; the
                    // play button below is shown either way.
                    if (conversationViewModel.Thumbnail != null)
                    {
                        bmp = BitmapFactory.DecodeByteArray(conversationViewModel.Thumbnail, 0, conversationViewModel.Thumbnail.Length);
                        camimage.SetImageBitmap(bmp);
                    }                    

                    imgbutton.Visibility = ViewStates.Visible;
                    gifImageView.Visibility = ViewStates.Gone;
                    btnGif.Visibility = ViewStates.Gone;
                    // Prepared fires only after Imgbutton_Click sets the video path. Starting at
                    // position 0 makes the first frame visible instead of a black view.
                    videoview.Prepared += (sender, e) =>
                        {
                            videoview.SeekTo(position);
                            //VideoView doesn't show the first frame, just black
                            //so the video is started if this is the first time (position==0) we play it.
                            if (position == 0)
                            {
                                videoview.Start();
                            }
                            else
                            {
                                videoview.Pause();
                            }
                        };


                    break;
            }
            // We need to handle the button click event now
            btnsend.Click += Btnsend_Click; 
            btncancel.Click += Btncancel_Click;
            imgbutton.Click += Imgbutton_Click;
            
        }

        /// <summary>
        /// Only Image and Video are matched here. Any running GIF is stopped first so it does not
        /// keep animating after Finish.
        /// </summary>
        private void Btnsend_Click(object sender, System.EventArgs e)
        {
            StopGifAnimation();
            switch (conversationViewModel.MessageType)
            {
                case MessageType.Image:
                    MessageType type = MessageType.Image;
                    string friendId = string.Empty;
                    // Worked case: a FutureForce friend with evaporateTime 30 gets FutureForce |
                    // EvaporateImage and the conversation's FriendId. CSuite and SMS pick their
                    // plain or evaporate variant and send an empty friend id. Severa always uses
                    // Image but still passes evaporateTime along.
                    switch (conversationViewModel.Friend.FriendType)
                    {
                        case Core.FriendType.CSuite:
                            type = evaporateTime == 0 ? MessageType.Image : MessageType.EvaporateImage;
                            friendId = string.Empty;
                            break;
                        case Core.FriendType.FutureForce:
                            type = evaporateTime == 0 ? (MessageType.FutureForce|MessageType.Image) : (MessageType.FutureForce | MessageType.EvaporateImage);
                            friendId = conversationViewModel.FriendId;
                            break;
                        case Core.FriendType.SMS:
                            type = evaporateTime == 0 ? MessageType.SMSImage : MessageType.SMSEvaporateImage;
                            friendId = string.Empty;
                            break;
                        case Core.FriendType.Severa:
                            type = MessageType.Image;
                            friendId = string.Empty;
                            break;
                    }
                    // The activity finishes straight after the send call returns; the same
                    // sequence is used for video below.
                    conversationViewModel.SendImageMessage(conversationViewModel.FilePath, conversationViewModel.Thumbnail, conversationViewModel.Resolution, type, evaporateTime, friendId);
                    this.Finish();
                    break;

                case MessageType.Video:
                    MessageType type2 = MessageType.Video;
                    string friendId2 = string.Empty;
                    // The same friend-type mapping as for images, using the video variants.
                    switch (conversationViewModel.Friend.FriendType)
                    {
                        case Core.FriendType.CSuite:
                            type2 = evaporateTime == 0 ? MessageType.Video : MessageType.EvaporateVideo;
                            friendId2 = string.Empty;
                            break;
                        case Core.FriendType.FutureForce:
                            type2 = evaporateTime == 0 ? (MessageType.FutureForce|MessageType.Video) : (MessageType.FutureForce | MessageType.EvaporateVideo);
                            friendId2 = conversationViewModel.FriendId;
                            break;
                        case Core.FriendType.SMS:
                            type2 = evaporateTime == 0 ? MessageType.SMSVideo : MessageType.SMSEvaporateVideo;
                            friendId2 = string.Empty;
                            break;
                        case Core.FriendType.Severa:
                            type2 = MessageType.Video;
                            friendId2 = string.Empty;
                            break;
                    }
                    conversationViewModel.SendVideoMessage(conversationViewModel.FilePath, conversationViewModel.Thumbnail, type2, evaporateTime, friendId2);
                    this.Finish();
                    break;
            }
        }


        /// <summary>
        /// Cancelling sends nothing; it stops the GIF and closes the screen.
        /// </summary>
        void Btncancel_Click(object sender, EventArgs e)
        {
            StopGifAnimation();
            this.Finish();
        }

        /// <summary>
        /// The null check covers calls made before OnCreate has looked up the view.
        /// </summary>
        private void StopGifAnimation()
        {
            if(gifImageView!= null && gifImageView.IsAnimating)
            {
                gifImageView.StopAnimation();
            }
        }

        /// <summary>
        /// Subscribed to the local view model in OnResume and unsubscribed in OnStop.
        /// </summary>
        private void ViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RunOnUiThread(() => {
                switch(e.PropertyName)
                {

                }
            });
        }

        protected override void OnResume()
        {
            base.OnResume();
            if(viewModel != null)
            {         
                viewModel.OnAppearing();
                // Removing the handler before adding it keeps repeated resumes from attaching it
                // more than once.
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.PropertyChanged += ViewModelPropertyChanged;
            }
        }

        protected override void OnStop()
        {
            base.OnStop();
            if (viewModel != null)
            {
                // The handler is detached before OnDisappearing, so changes raised during teardown
                // do not reach it.
                viewModel.PropertyChanged -= ViewModelPropertyChanged;
                viewModel.OnDisappearing();
            }
        }

        /// <summary>
        /// Stops the GIF before closing, matching send and cancel.
        /// </summary>
        public override void OnBackPressed()
        {
            StopGifAnimation();
            this.SupportFinishAfterTransition();
            this.Finish();
            base.OnBackPressed();
        }

        /// <summary>
        /// Returns true for every item, so all menu selections are treated as handled here, not
        /// only Home.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemid = item.ItemId;
            switch (itemid)
            {
                case global::Android.Resource.Id.Home:
                    OnBackPressed();
                    break;
            }
            return true;
        }
        /// <summary>
        /// Starts when we click on the ImageButton (Play)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Imgbutton_Click(object sender, EventArgs e)
        {
            //hide the main ImageView, because we want to play the video
            videoview.Visibility = ViewStates.Visible;
            // Every preview and control view is hidden so that only the video area stays visible.
            gifImageView.Visibility = ViewStates.Gone;
            camimage.Visibility = ViewStates.Gone;
            imgbutton.Visibility = ViewStates.Gone;
            btnGif.Visibility = ViewStates.Gone;
            // One controller is created on the first click and reused on later clicks.
            if (mediaControls == null)
            {
                // media controller allow for access to standard video function such as
                // pause, play position , speed, etc.
                mediaControls = new MediaController(this);
            }
           
            // Only a null path shows the toast. An empty string still goes to SetVideoPath, and
            // any exception from it is caught.
            if (conversationViewModel.FilePath != null)
            {
                try
                {
                    videoview.SetMediaController(mediaControls);
                    videoview.SetVideoPath(conversationViewModel.FilePath);
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                Toast.MakeText(this, GetString(Resource.String.str_noDataToPlay), ToastLength.Short).Show();
            }

            // Focus is requested whether or not a path was set.
            videoview.RequestFocus();
        }
    }


}
