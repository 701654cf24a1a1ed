/*
 * Remembers the bitmap most recently passed to SetImageBitmap. When a different bitmap replaces
 * it, the old one is recycled and disposed, and a garbage collection is forced.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    public class ClearingImageView : ImageView
    {
        /// <summary>
        /// The bitmap this view currently owns; it is recycled once another bitmap replaces it.
        /// </summary>
        Bitmap imageBitmap;

        public ClearingImageView(Context context) : base(context)
        {
        }

        public ClearingImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ClearingImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        public override void SetImageBitmap(Bitmap bm)
        {            
            // The new bitmap is handed to the base view first, so the view no longer draws the old
            // one when it is recycled below.
            base.SetImageBitmap(bm);            
            // Passing the same instance again skips recycling, which would otherwise destroy the
            // bitmap just set.
            if (imageBitmap != null && imageBitmap != bm)
            {
                // make it eligible for garbage collection            
                imageBitmap.Recycle();
                imageBitmap.Dispose();
            }

            // store a reference to the new Bitmap internally...            
            imageBitmap = bm;
            System.GC.Collect();
        }
    }
}
