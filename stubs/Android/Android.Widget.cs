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
    public enum LayoutRules { LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12, CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15 }
    public enum Orientation { Horizontal = 0, Vertical = 1 }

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
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(null));
            }
        }
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(text); set => Text = value?.ToString(); }
        public string Hint { get; set; }
        public InputTypes InputType { get; set; }
        public ImeAction ImeOptions { get; set; }
        public Color CurrentTextColor { get; private set; } = Color.Black;
        public float TextSize { get; set; }
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public int Gravity { get; set; }
        public int SelectionStart { get; protected set; }
        public int SelectionEnd => SelectionStart;

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        public void SetText(int resid) => Text = Context.GetString(resid);
        public void SetText(string text, BufferType type) => Text = text;
        public void Append(string text) => Text += text;
        public void SetTextColor(Color color) => CurrentTextColor = color;
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) => TextSize = size;
        public void SetTypeface(Typeface tf, [GeneratedEnum] TypefaceStyle style) { Typeface = tf; TypefaceStyle = style; }
        public void SetTypeface(Typeface tf) => Typeface = tf;
        public void SetMaxLines(int maxLines) { }
        public void SetSingleLine(bool singleLine) { }
        public void SetHint(int resid) => Hint = Context.GetString(resid);
        public void SetOnEditorActionListener(IOnEditorActionListener l) => editorActionListener = l;

        internal void EditorActionDone()
        {
            var action = ImeOptions == 0 ? ImeAction.Done : ImeOptions;
            if (editorActionListener != null) { editorActionListener.OnEditorAction(this, action, null); return; }
            EditorAction?.Invoke(this, new EditorActionEventArgs(false, action, null));
        }

        public interface IOnEditorActionListener { bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e); }
        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public EditText(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }
        public void SetSelection(int index) => SelectionStart = Math.Min(Math.Max(0, index), Text.Length);
        public void SetSelection(int start, int stop) => SetSelection(start);
        public void SelectAll() => SetSelection(0);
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
            return true;
        }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class RadioButton : CompoundButton { public RadioButton(Context context) : base(context) { } }
    public class Switch : CompoundButton { public Switch(Context context) : base(context) { } }
    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    public class Chronometer : TextView
    {
        public Chronometer(Context context) : base(context) { }
        public long Base { get; set; }
        public string Format { get; set; }
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Stop() => IsRunning = false;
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
        public void SetScaleType(ScaleType scaleType) { }
        public void SetColorFilter(Color color) { }
        public enum ScaleType { Matrix, FitXy, FitStart, FitCenter, FitEnd, Center, CenterCrop, CenterInside }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }

    public class AbsSeekBar : ProgressBar { public AbsSeekBar(Context context) : base(context) { } }

    public class RatingBar : AbsSeekBar
    {
        public RatingBar(Context context) : base(context) { }
        public float Rating { get; set; }
        public int NumStars { get; set; } = 5;
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        internal void SetRatingFromUser(float rating)
        {
            Rating = rating;
            RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, rating, true));
        }
        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }
            public float Weight { get; set; }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public void AddRule([GeneratedEnum] LayoutRules verb) { }
            public void AddRule([GeneratedEnum] LayoutRules verb, int subject) { }
        }
    }

    public class AbsoluteLayout : ViewGroup { public AbsoluteLayout(Context context) : base(context) { } }
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public void FullScroll(FocusSearchDirection direction) { }
    }
    public class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } }
    public enum FocusSearchDirection { Up = 33, Down = 130 }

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
        public virtual bool HasStableIds => false;
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly List<T> objects;
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) { this.context = context; this.objects = objects.ToList(); }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, (IList<T>)objects) { }
        public override T this[int position] => objects[position];
        public override int Count => objects.Count;
        public override long GetItemId(int position) => position;
        public void SetDropDownViewResource(int resource) { }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView as TextView ?? new TextView(context);
            view.Text = objects[position]?.ToString();
            return view;
        }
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
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(position), position, adapter?.GetItemId(position) ?? 0));
        }
        public bool PerformItemClick(View view, int position, long id)
        {
            if (ItemClick == null) return false;
            ItemClick(this, new ItemClickEventArgs(this, view, position, id));
            return true;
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
            layoutQueued = false;
            var old = Children.ToList();
            RemoveAllViews();
            if (adapter == null) return;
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
        public Java.Lang.Object SelectedItem => SelectedItemPosition < 0 ? null : GetItemAtPosition(SelectedItemPosition);
        internal override void TapItem(int position) => SetSelection(position);
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, [GeneratedEnum] ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, [GeneratedEnum] ToastLength duration) => new Toast(text?.ToString());
        public static Toast MakeText(Context context, int resId, [GeneratedEnum] ToastLength duration) => new Toast(context.GetString(resId));
        public void Show() { lock (Runtime.AndroidDevice.Toasts) Runtime.AndroidDevice.Toasts.Add(text); }
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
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
        public int Duration => 0;
        public event EventHandler Prepared;
        public event EventHandler Completion;
        public event EventHandler<Android.Media.MediaPlayer.ErrorEventArgs> Error;
        public void SetVideoPath(string path)
        {
            VideoPath = path;
            Runtime.AndroidDevice.Run(() => Prepared?.Invoke(this, EventArgs.Empty));
        }
        public void SetVideoURI(Android.Net.Uri uri) => SetVideoPath(uri.Path);
        public void SetMediaController(MediaController controller) { }
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void StopPlayback() => IsPlaying = false;
        public void SeekTo(int msec) => CurrentPosition = msec;
    }

    public class MediaController : FrameLayout
    {
        public MediaController(Context context) : base(context) { }
        public bool IsShowing { get; private set; }
        public void Show() => IsShowing = true;
        public void Show(int timeout) => IsShowing = true;
        public void Hide() => IsShowing = false;
        public void SetAnchorView(View view) { }
    }

    public class PopupWindow : Java.Lang.Object
    {
        public PopupWindow(View contentView, int width, int height, bool focusable) { ContentView = contentView; }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }
        public View ContentView { get; }
        public bool IsShowing { get; private set; }
        public void ShowAtLocation(View parent, [GeneratedEnum] GravityFlags gravity, int x, int y) => IsShowing = true;
        public void ShowAsDropDown(View anchor) => IsShowing = true;
        public void Dismiss() => IsShowing = false;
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

    public interface IEditable : Java.Lang.ICharSequence { }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after) { Text = text; Start = start; BeforeCount = before; AfterCount = after; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }

    public class SpannableString : Java.Lang.Object, Java.Lang.ICharSequence
    {
        readonly string text;
        public SpannableString(string source) { text = source; }
        public int Length() => text.Length;
        public char CharAt(int index) => text[index];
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
        public const long SecondInMillis = 1000, MinuteInMillis = 60000, HourInMillis = 3600000, DayInMillis = 86400000;
    }
}
