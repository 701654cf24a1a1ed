// Stand-in for the Android framework (Mono.Android): Android.Widget and Android.Text, holding only
// what this app calls. Widgets keep their state and raise their events when the code or the host
// (AndroidDevice.Tap/Type/TapItem) changes them; lists ask their adapter for their item views.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }
    public enum LayoutRules { CenterInParent = 13 }

    public class TextView : View
    {
        string text = "";
        IOnEditorActionListener editorActionListener;
        public TextView(Context context) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public TextView(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }

        // Setting the text, by the code or by typing, raises TextChanged as Android's text watchers see it.
        public virtual string Text
        {
            get => text;
            set
            {
                var before = text;
                text = value ?? "";
                // Every change is reported as the whole text replaced from position 0. Typing "d"
                // after "abc" gives start 0, before 3, after 4, where Android's watcher reports
                // start 3, before 0, after 1.
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
            }
        }
        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        public int SelectionStart { get; protected set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// Color and typeface are ignored here; Android applies them to the drawn text.
        /// </summary>
        public void SetTextColor(Color color) { }
        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) { }
        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorActionListener = l;

        internal void EditorActionDone() => editorActionListener?.OnEditorAction(this, ImeAction.Done, null);

        public interface IOnEditorActionListener { bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e); }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }
        /// <summary>
        /// An out-of-range index is clamped to 0..Text.Length here, where Android throws
        /// IndexOutOfBoundsException. For "abc", SetSelection(9) puts the cursor at 3.
        /// </summary>
        public void SetSelection(int index) => SelectionStart = Math.Min(Math.Max(0, index), Text.Length);
        /// <summary>
        /// Stop is ignored, so the cursor goes to start instead of selecting the range as Android
        /// does.
        /// </summary>
        public void SetSelection(int start, int stop) => SetSelection(start);
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value) return;
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public void Toggle() => Checked = !Checked;
        // A tap toggles, then the click listeners run (as Android's performClick does).
        public override bool PerformClick()
        {
            Toggle();
            base.PerformClick();
            // Always true here. Android's CompoundButton returns true only when a click listener
            // ran.
            return true;
        }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
    }

    public class Chronometer : TextView
    {
        public Chronometer(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ImageView(Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        // The image shown: a Drawable naming a resource id, a bitmap or a Uri.
        public Drawable Drawable { get; private set; }
        public virtual void SetImageResource(int resId) => Drawable = new Drawable { ResourceId = resId };
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        public virtual void SetImageURI(Android.Net.Uri uri) => Drawable = uri == null ? null : new Drawable { Uri = uri };
        public void SetAdjustViewBounds(bool adjustViewBounds) { }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        /// <summary>
        /// Not clamped to 0..Max here, unlike Android.
        /// </summary>
        public int Progress { get; set; }
    }

    public class AbsSeekBar : ProgressBar { public AbsSeekBar(Context context) : base(context) { } }

    public class RatingBar : AbsSeekBar
    {
        public RatingBar(Context context) : base(context) { }
        public float Rating { get; set; }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// Rules are ignored here; Android uses them to place the child.
            /// </summary>
            public void AddRule([GeneratedEnum] LayoutRules verb) { }
        }
    }

    public class AbsoluteLayout : ViewGroup { public AbsoluteLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout { public ScrollView(Context context) : base(context) { } }
    public class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    // Holds the item views its adapter gives, laid out on the UI looper after the adapter is set or changes.
    public class AdapterView : ViewGroup
    {
        IAdapter adapter;
        bool layoutQueued;
        public AdapterView(Context context) : base(context) { }
        internal IAdapter RawAdapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= Invalidate;
                adapter = value;
                if (adapter is BaseAdapter b) b.Changed += Invalidate;
                Invalidate();
            }
        }
        public int SelectedItemPosition { get; private set; } = -1;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public Java.Lang.Object GetItemAtPosition(int position) => adapter?.GetItem(position);
        public virtual void SetSelection(int position)
        {
            SelectedItemPosition = position;
            // Raised on every call, even for the position already selected. Android reports a
            // selection only when the position changes.
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, adapter?.GetItemId(position) ?? 0));
        }
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
        }
        internal void LongPressItem(int position)
        {
            Layout();
            ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(true, this, GetChildAt(position), position, adapter.GetItemId(position)));
        }
        internal virtual void TapItem(int position)
        {
            Layout();
            PerformItemClick(GetChildAt(position), position, adapter.GetItemId(position));
        }
        void Invalidate()
        {
            if (layoutQueued) return;
            layoutQueued = true;
            Runtime.AndroidDevice.Run(Layout);
        }
        internal void Layout()
        {
            if (!layoutQueued) return;
            layoutQueued = false;
            var old = Children.ToList();
            RemoveAllViews();
            if (adapter == null) return;
            // Every item gets a view here, where Android creates views only for visible rows. As a
            // result, GetChildAt(position) here matches the adapter position.
            for (int i = 0; i < adapter.Count; i++) AddView(adapter.GetView(i, i < old.Count ? old[i] : null, this));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class AbsListView : AdapterView { public AbsListView(Context context) : base(context) { } }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public IListAdapter Adapter { get => (IListAdapter)RawAdapter; set => RawAdapter = value; }
    }

    public class Spinner : AdapterView
    {
        public Spinner(Context context) : base(context) { }
        public ISpinnerAdapter Adapter { get => (ISpinnerAdapter)RawAdapter; set => RawAdapter = value; }
        internal override void TapItem(int position) => SetSelection(position);
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, [GeneratedEnum] ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, [GeneratedEnum] ToastLength duration) => new Toast(text?.ToString());
        public static Toast MakeText(Context context, int resId, [GeneratedEnum] ToastLength duration) => new Toast(context.GetString(resId));
        /// <summary>
        /// Nothing is displayed: the text is only appended to AndroidDevice.Toasts, under a lock on
        /// that list.
        /// </summary>
        public void Show() { lock (Runtime.AndroidDevice.Toasts) Runtime.AndroidDevice.Toasts.Add(text); }
        public void Cancel() { }
    }

    // Plays nothing: a started video is prepared at once and keeps its position.
    public class VideoView : SurfaceView
    {
        public VideoView(Context context) : base(context) { }
        public VideoView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public string VideoPath { get; private set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        /// <summary>
        /// Always 0 here; Android gives the length in milliseconds once the video is prepared.
        /// </summary>
        public int Duration => 0;
        public event EventHandler Prepared;
        /// <summary>
        /// Never raised in this stub, because playback never advances. Android raises it when
        /// playback reaches the end.
        /// </summary>
        public event EventHandler Completion;
        public void SetVideoPath(string path)
        {
            VideoPath = path;
            Runtime.AndroidDevice.Run(() => Prepared?.Invoke(this, EventArgs.Empty));
        }
        public void SetMediaController(MediaController controller) { }
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public bool IsShowing { get; private set; }
        /// <summary>
        /// Stays showing until Hide is called here. Android's Show hides the controller again after
        /// a few seconds.
        /// </summary>
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;
    }

    public class PopupWindow : Java.Lang.Object
    {
        /// <summary>
        /// Does nothing here; Android closes the popup.
        /// </summary>
        public void Dismiss() { }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0, ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberVariationPassword = 16, TextVariationEmailAddress = 32,
        TextVariationPassword = 128, TextVariationVisiblePassword = 144, TextFlagCapSentences = 16384, TextFlagMultiLine = 131072,
    }
    [Flags] public enum SpanTypes { ExclusiveExclusive = 33, ExclusiveInclusive = 34, InclusiveExclusive = 17, InclusiveInclusive = 18 }


    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public SpannableString(string source) { text = source; }
        public int Length() => text.Length;
        /// <summary>
        /// The span is ignored here, so colors set on a SpannableString do not reach the shown
        /// text.
        /// </summary>
        public void SetSpan(Java.Lang.Object what, int start, int end, [GeneratedEnum] SpanTypes flags) { }
        public override string ToString() => text;
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public Color ForegroundColor { get; }
    }
}

namespace Android.Text.Format
{
    public static class DateUtils
    {
        public const long SecondInMillis = 1000;
    }
}
