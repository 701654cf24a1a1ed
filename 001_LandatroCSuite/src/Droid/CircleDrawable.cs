using System;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Draws a bitmap cut to the largest circle that fits its bounds, as CircleImageView shows
    /// profile pictures.
    /// </summary>
    public class CircleDrawable : Drawable
    {
        private readonly Bitmap bitmap;
        private readonly Paint paint;

        public CircleDrawable(Bitmap bitmap)
        {
            this.bitmap = bitmap;
            paint = new Paint { AntiAlias = true };
            paint.SetShader(new BitmapShader(bitmap, Shader.TileMode.Clamp, Shader.TileMode.Clamp));
        }

        public override int IntrinsicWidth => bitmap.Width;

        public override int IntrinsicHeight => bitmap.Height;

        public override int Opacity => (int)Format.Translucent;

        public override void Draw(Canvas canvas)
        {
            float radius = Math.Min(bitmap.Width, bitmap.Height) / 2f;
            canvas.DrawCircle(bitmap.Width / 2f, bitmap.Height / 2f, radius, paint);
        }

        public override void SetAlpha(int alpha)
        {
            paint.Alpha = alpha;
        }

        public override void SetColorFilter(ColorFilter colorFilter)
        {
            paint.SetColorFilter(colorFilter);
        }
    }

    public static class DrawableExtensions
    {
        /// <summary>
        /// The drawable's own bitmap, or the drawable drawn at its natural size into a new one.
        /// </summary>
        public static Bitmap DrawableToBitmap(this Drawable drawable)
        {
            if (drawable is BitmapDrawable bitmapDrawable)
            {
                return bitmapDrawable.Bitmap;
            }
            var bitmap = Bitmap.CreateBitmap(Math.Max(1, drawable.IntrinsicWidth), Math.Max(1, drawable.IntrinsicHeight), Bitmap.Config.Argb8888);
            var canvas = new Canvas(bitmap);
            drawable.SetBounds(0, 0, canvas.Width, canvas.Height);
            drawable.Draw(canvas);
            return bitmap;
        }
    }
}
