/*
 * Wraps every image the view receives in a CircleDrawable before passing it to the base ImageView,
 * and keeps the view square. Images can arrive as a drawable, a bitmap, a file URI or a resource
 * id. Each setter first brings its input to a Bitmap. The drawable and resource paths use the
 * DrawableToBitmap extension for this, the URI path decodes the file, and a bitmap is used as
 * given.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    public class CircleImageView : ImageView
    {
        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CircleImageView(Context context) : base(context)
        {
        }

        protected CircleImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override void SetImageDrawable(Drawable drawable)
        {
            Bitmap drawableBitmap = drawable.DrawableToBitmap();
            var circleDrawable = new CircleDrawable(drawableBitmap);
            base.SetImageDrawable(circleDrawable);
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            var circleDrawable = new CircleDrawable(bm);
            base.SetImageDrawable(circleDrawable);
        }

        public override void SetImageURI(Android.Net.Uri uri)
        {
            // The URI's Path is read as a file-system path and decoded with BitmapFactory.
            Bitmap bitmap = BitmapFactory.DecodeFile(uri.Path);
            var circleDrawable = new CircleDrawable(bitmap);
            base.SetImageDrawable(circleDrawable);
        }

        public override void SetImageResource(int resId)
        {
            // Any failure while looking up or converting the resource is swallowed before
            // base.SetImageDrawable runs, so the view keeps whatever image it showed before.
            try
            {
                Bitmap bitmap = Resources.GetDrawable(resId).DrawableToBitmap();
                var circleDrawable = new CircleDrawable(bitmap);
                base.SetImageDrawable(circleDrawable);
            }
            catch (Exception ex)
            { }
        }


        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // The measured width is reused as the height, so a 120×80 measurement becomes 120×120.
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }
    }
}
