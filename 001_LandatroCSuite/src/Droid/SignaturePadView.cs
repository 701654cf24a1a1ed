using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using PointF = System.Drawing.PointF;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// A pad the user signs on with a finger: each touch from down to up is one stroke, drawn in
    /// black over BackgroundImageView. GetImage gives the signature as a bitmap, black on white.
    /// </summary>
    public class SignaturePadView : RelativeLayout
    {
        private const int StrokeWidth = 4;
        private readonly List<List<PointF>> strokes = new List<List<PointF>>();
        private readonly Paint paint = new Paint { AntiAlias = true, Color = Color.Black, StrokeWidth = StrokeWidth };

        public SignaturePadView(Context context) : base(context)
        {
            Initialize(context);
        }

        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context);
        }

        public ImageView BackgroundImageView { get; private set; }

        public bool IsBlank => strokes.Count == 0;

        /// <summary>
        /// Every stroke's points in order, with PointF.Empty between two strokes.
        /// </summary>
        public PointF[] Points => strokes.SelectMany((stroke, index) => index == 0 ? stroke : new[] { PointF.Empty }.Concat(stroke)).ToArray();

        private void Initialize(Context context)
        {
            BackgroundImageView = new ImageView(context);
            AddView(BackgroundImageView);
            // A layout draws nothing of its own unless told to, and the strokes are its own.
            SetWillNotDraw(false);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down || strokes.Count == 0)
            {
                strokes.Add(new List<PointF>());
            }
            strokes[strokes.Count - 1].Add(new PointF(e.GetX(), e.GetY()));
            Invalidate();
            return true;
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            foreach (var stroke in strokes)
            {
                for (int i = 1; i < stroke.Count; i++)
                {
                    canvas.DrawLine(stroke[i - 1].X, stroke[i - 1].Y, stroke[i].X, stroke[i].Y, paint);
                }
            }
        }

        /// <summary>
        /// The pad's picture, or with shouldCrop only the part around the strokes. The picture is
        /// never stretched, so it always keeps its aspect ratio.
        /// </summary>
        public Bitmap GetImage(bool shouldCrop, bool keepAspectRatio)
        {
            var points = strokes.SelectMany(stroke => stroke).ToList();
            int left = 0, top = 0, width = Width, height = Height;
            if (points.Count > 0 && (shouldCrop || width <= 0 || height <= 0))
            {
                left = shouldCrop ? (int)points.Min(point => point.X) - StrokeWidth : 0;
                top = shouldCrop ? (int)points.Min(point => point.Y) - StrokeWidth : 0;
                width = (int)points.Max(point => point.X) + StrokeWidth - left + 1;
                height = (int)points.Max(point => point.Y) + StrokeWidth - top + 1;
            }
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            var pixels = Enumerable.Repeat((int)Color.White, width * height).ToArray();
            foreach (var stroke in strokes)
            {
                for (int i = 0; i < stroke.Count; i++)
                {
                    DrawSegment(pixels, width, height, stroke[Math.Max(0, i - 1)], stroke[i], left, top);
                }
            }
            return Bitmap.CreateBitmap(pixels, width, height, Bitmap.Config.Argb8888);
        }

        /// <summary>
        /// Inks the pixels along the segment from a to b with a square pen StrokeWidth wide.
        /// </summary>
        private static void DrawSegment(int[] pixels, int width, int height, PointF a, PointF b, int left, int top)
        {
            int black = (int)Color.Black;
            int steps = (int)Math.Ceiling(Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y))) + 1;
            for (int step = 0; step <= steps; step++)
            {
                int x = (int)(a.X + (b.X - a.X) * step / steps) - left;
                int y = (int)(a.Y + (b.Y - a.Y) * step / steps) - top;
                for (int dy = -StrokeWidth / 2; dy <= StrokeWidth / 2; dy++)
                {
                    for (int dx = -StrokeWidth / 2; dx <= StrokeWidth / 2; dx++)
                    {
                        if (x + dx >= 0 && x + dx < width && y + dy >= 0 && y + dy < height)
                        {
                            pixels[(y + dy) * width + x + dx] = black;
                        }
                    }
                }
            }
        }
    }
}
