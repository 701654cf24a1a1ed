using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A picture in full view that a tap zooms to twice its size and the next tap brings back;
    /// a new picture starts unzoomed.
    /// </summary>
    public class TouchImageView : ImageView
    {
        private const float ZoomScale = 2f;

        public TouchImageView(Context context) : base(context)
        {
            Click += (sender, e) => Zoom(ScaleX == 1f ? ZoomScale : 1f);
        }

        public TouchImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Click += (sender, e) => Zoom(ScaleX == 1f ? ZoomScale : 1f);
        }

        public override void SetImageBitmap(Bitmap bm)
        {
            Zoom(1f);
            base.SetImageBitmap(bm);
        }

        private void Zoom(float scale)
        {
            ScaleX = scale;
            ScaleY = scale;
        }
    }
}
