/*
 * Runs a full-screen portrait camera that turns one captured frame into an image file and hands
 * the file's path to the view model's share-generation command. The SurfaceView holder's callbacks
 * drive the camera's life: SurfaceCreated opens and configures it, SurfaceChanged starts or
 * restarts the preview, and SurfaceDestroyed and OnDestroy release it. An overlay adds a capture
 * button, which asks the camera for a picture that arrives in OnPictureTaken, and a switch button,
 * which calls FlipIt to swap between camera ids 0 and 1. The fields camera, camid and previewing
 * are shared by all of these, and each open or release updates them together.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Hardware;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.ViewModels;
using System;
using System.IO;
using Camera = Android.Hardware.Camera;

namespace Landatro.CSuite.Droid
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CustomCamActivity : Activity, Camera.IPictureCallback, Camera.IPreviewCallback, Camera.IShutterCallback, ISurfaceHolderCallback
    {
        SurfaceView surfaceview;
        /// <summary>
        /// Null whenever no camera is open. The capture handler treats null as "no camera" and
        /// falls back to a bundled image.
        /// </summary>
        Camera camera;
        /// <summary>
        /// True only after StartPreview has run and before StopPreview. SurfaceChanged uses it to
        /// decide whether a preview must be stopped first.
        /// </summary>
        bool previewing = false;
        View overlayView;
        /// <summary>
        /// Id of the open camera, 0 or 1. Camera.Open() in SurfaceCreated opens the first
        /// back-facing camera, which the starting value 0 assumes. FlipIt toggles it, and
        /// OnPictureTaken reads it to choose a rotation.
        /// </summary>
        int camid = 0;
        ISurfaceHolder holder;
        CustomCamViewModel viewModel;
        ImageView ivframe, ivswitchcamera, ivcapture;
        RelativeLayout bottombarlayout;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // FLAG_SECURE keeps the preview and overlay out of screenshots and the recent-apps
            // thumbnail.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);
            viewModel = new CustomCamViewModel();
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView(Resource.Layout.main);
            surfaceview = FindViewById<SurfaceView>(Resource.Id.surfaceview);

            holder = surfaceview.Holder;
            holder.AddCallback(this);
            // PushBuffers is the surface type the older Camera API needed for its preview; newer
            // Android versions ignore this setting.
            holder.SetType(SurfaceType.PushBuffers);

            LayoutInflater layoutInflater = LayoutInflater.From(BaseContext);
            overlayView = layoutInflater.Inflate(Resource.Layout.camera_overlay, null);
            FrameLayout.LayoutParams layoutParams = new FrameLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            // The overlay is added full size on top of the main layout, so its buttons float over
            // the preview.
            AddContentView(overlayView, layoutParams);
            bottombarlayout = overlayView.FindViewById<RelativeLayout>(Resource.Id.bottombarlayout);
            ivframe = overlayView.FindViewById<ImageView>(Resource.Id.ivcameraFrame);
            ivframe.Visibility = ViewStates.Gone;
            ivswitchcamera = overlayView.FindViewById<ImageView>(Resource.Id.switchcamera);
            ivcapture = overlayView.FindViewById<ImageView>(Resource.Id.cameracapture);
            ivswitchcamera.Visibility = ViewStates.Visible;

            overlayView.FindViewById(Resource.Id.cameracapture).Click += (s, e) =>
            {
                try
                {
                    // With no open camera, for example when opening it failed in SurfaceCreated,
                    // the bundled take_photo drawable is saved to the same SharesPic.png path and
                    // passed on directly, so the flow continues without a real photo.
                    if (camera != null)
                    {
                        // The activity serves as the shutter, raw and JPEG callback at once, so
                        // OnPictureTaken can also be called for raw data. Raw data may be null,
                        // and the null check there ignores that case.
                        camera.TakePicture(this, this, this);
                    }
                    else
                    {
                        string path = Util.CreateSharesDirectory("SharesPic.png");
                        Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeResource(Resources, Resource.Drawable.take_photo);
                        Util.SaveBitmapToFile(bitmap, path);
                        viewModel.GoToShareGenerationCommand.Execute(path);
                    }
                    // Both buttons are disabled as soon as a capture starts, so another tap cannot
                    // start a second capture or swap cameras in the middle of one.
                    ivcapture.Enabled = false;
                    ivswitchcamera.Enabled = false;
                }
                catch (System.Exception)
                {

                }
            };

            ivswitchcamera.Click += (object sender, EventArgs e) =>
            {
                FlipIt();
            };
        }

        public void FlipIt()
        {
            // Needs at least two cameras. With only one, a toast is shown and the open camera is
            // left alone.
            if (Camera.NumberOfCameras >= 2)
            {
                //if camera is not null (i.e the camera preview is open, you're inside the preview)
                if (camera != null)
                {
                    //Stop the camera preview,return callbacks.
                    camera.StopPreview();
                    camera.SetPreviewCallback(null);
                    //Remove the surface callbacks,release the preview, destroy the preview.
                    surfaceview.Holder.RemoveCallback(this);
                    camera.Release();
                    // Clearing previewing stops SurfaceChanged from calling StopPreview on the
                    // released camera.
                    previewing = false;
                    //Open the next camera requested after the flip.
                    try
                    {
                        // Toggles between ids 0 and 1. With camid 0, camera 1 is opened and camid
                        // becomes 1; the next flip goes back to 0.
                        switch (camid)
                        {
                            case 0:
                                camera = Camera.Open(1);
                                camid = 1;
                                break;

                            case 1:
                                camera = Camera.Open(0);
                                camid = 0;
                                break;
                        }

                        Camera.Parameters p = camera.GetParameters();

                        // Portrait turns both the preview and the saved JPEG by 90 degrees,
                        // landscape by 180. SurfaceCreated applies the same settings.
                        if (Resources.Configuration.Orientation != Android.Content.Res.Orientation.Landscape)
                        {
                            p.Set("orientation", "portrait");
                            camera.SetDisplayOrientation(90);
                            p.SetRotation(90);
                        }
                        else
                        {
                            p.Set("orientation", "landscape");
                            camera.SetDisplayOrientation(180);
                            p.SetRotation(180);
                        }

                        camera.SetParameters(p);
                        // This path starts the preview itself, because re-adding the holder
                        // callback does not trigger a SurfaceChanged call.
                        camera.SetPreviewDisplay(holder);
                        camera.SetPreviewCallback(this);
                        camera.StartPreview();
                        previewing = true;
                    }
                    catch (Java.Lang.Exception)
                    {
                        // On failure the camera is released and cleared, so later captures take
                        // the fallback-image path.
                        camera.Release();
                        camera = null;
                        previewing = false;
                    }
                    // The holder callback removed above is restored, so later surface events reach
                    // this activity again.
                    surfaceview.Holder.AddCallback(this);
                }
            }
            else
            {
                Android.Widget.Toast.MakeText(this, GetString(Resource.String.toastMessageFlipCamera), Android.Widget.ToastLength.Short).Show();
            }
        }

        public void OnPictureTaken(byte[] data, Camera camera)
        {
            if (data != null)
            {
                // Every capture writes to the same SharesPic.png path, so each new picture
                // replaces the previous one.
                string path = Util.CreateSharesDirectory("SharesPic.png");
                try
                {
                    Java.IO.FileOutputStream fs = new Java.IO.FileOutputStream(path);
                    // The JPEG bytes go to the file first, because both the scaled decode and the
                    // EXIF read below work from the file.
                    fs.Write(data, 0, data.Length);

                    // This copy, scaled by Util.GetScaledBitmapImage with 350 and 350, is what
                    // gets rotated and saved back. It replaces the full-size bytes in the file.
                    Android.Graphics.Bitmap bitmap = Util.GetScaledBitmapImage(path, 350, 350);
                    ExifInterface exifInterface = new ExifInterface(path);

                    // A missing orientation tag reads as Normal, which the switch maps to 0.
                    var orientation = exifInterface.GetAttributeInt(ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);

                    var matrix = new Matrix();

                    int value = 0;

                    System.IO.File.Exists(path);
                    switch (orientation)
                    {
                        case ((int)Android.Media.Orientation.Rotate90):
                            value = 90;
                            break;
                        case ((int)Android.Media.Orientation.Rotate180):
                            value = 180;
                            break;
                        case ((int)Android.Media.Orientation.Rotate270):
                            value = 270;
                            break;

                        default:
                            value = 0;
                            break;
                    }
                    #region "Portrait Rotation Fix"
                    // When EXIF gives no rotation but the bitmap is wider than it is tall, the
                    // frame is treated as sideways. It is turned 90 degrees for camera 0 and 270
                    // for camera 1; for example, a 400 by 300 bitmap from camera 0 becomes 300 by
                    // 400.
                    if (value == 0 && bitmap.Width > bitmap.Height && camid == 0)
                    {
                        matrix.PostRotate(90);
                    }
                    else if (value == 0 && bitmap.Width > bitmap.Height && camid == 1)
                    {
                        matrix.PostRotate(270);
                    }
                    else
                    {
                        matrix.PostRotate(value);
                    }
                    #endregion

                    fs.Flush();
                    fs.Close();
                    // CreateBitmap applies the matrix to make the rotated copy, and filter true
                    // smooths the result. The save below then overwrites the file with it.
                    bitmap = Android.Graphics.Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                    Util.SaveBitmapToFile(bitmap, path);
                    viewModel.GoToShareGenerationCommand.Execute(path);
                }
                catch (Java.IO.FileNotFoundException e)
                {
                    System.Console.WriteLine(e.StackTrace);
                }
                catch (Java.IO.IOException e)
                {
                    System.Console.WriteLine(e.StackTrace);
                }
            }
        }

        void Camera.IPreviewCallback.OnPreviewFrame(byte[] data, Camera camera)
        {

        }

        void Camera.IShutterCallback.OnShutter()
        {

        }

        void ISurfaceHolderCallback.SurfaceChanged(ISurfaceHolder holder, Android.Graphics.Format format, int width, int height)
        {
            // A running preview is stopped before the display is reattached, because the surface's
            // size or format may have changed.
            if (previewing)
            {
                camera.StopPreview();
                previewing = false;
            }
            // For a camera just opened by SurfaceCreated, this is where its preview first starts.
            if (camera != null)
            {
                try
                {
                    camera.SetPreviewDisplay(holder);
                    camera.StartPreview();
                    previewing = true;
                }
                catch (Java.IO.IOException e)
                {
                    e.PrintStackTrace();
                }
            }
        }

        void ISurfaceHolderCallback.SurfaceCreated(ISurfaceHolder holder)
        {
            try
            {
                // Camera.Open() with no argument opens the first back-facing camera. No preview
                // starts here; Android follows surface creation with at least one SurfaceChanged
                // call, which starts it.
                camera = Camera.Open();
                Camera.Parameters p = camera.GetParameters();
                if (Resources.Configuration.Orientation != Android.Content.Res.Orientation.Landscape)
                {
                    p.Set("orientation", "portrait");
                    camera.SetDisplayOrientation(90);
                    p.SetRotation(90);
                }
                else
                {
                    p.Set("orientation", "landscape");
                    camera.SetDisplayOrientation(180);
                    p.SetRotation(180);
                }

                camera.SetParameters(p);
                camera.SetPreviewDisplay(holder);
            }
            catch (System.Exception)
            {

            }
        }

        void ISurfaceHolderCallback.SurfaceDestroyed(ISurfaceHolder holder)
        {
            // Releasing the camera when the surface goes away frees it for other apps while this
            // screen is not visible.
            if (camera != null)
            {
                camera.StopPreview();
                camera.Release();
                camera = null;
                previewing = false;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null check lets this run safely after SurfaceDestroyed has already released the
            // camera.
            if (camera != null)
            {
                camera.StopPreview();
                camera.SetPreviewCallback(null);
                camera.Release();
                camera = null;
            }
            this.Finish();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The null-conditional calls tell the view model that the screen appeared or
            // disappeared only once it exists.
            viewModel?.OnAppearing();
        }

        protected override void OnStop()
        {
            base.OnStop();
            viewModel?.OnDisappearing();
        }
    }
}
