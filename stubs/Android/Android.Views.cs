// Stand-in for the Android framework (Mono.Android): Android.Views, holding only what this app calls.
// There are no layout files: a view tree grows as the code asks for views. FindViewById<T>(id) gives
// the view with that id under this one, or creates a T there the first time.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum DrawingCacheQuality { Auto = 0, Low = 524288, High = 1048576 }
    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128, Fullscreen = 1024, LayoutNoLimits = 512, Secure = 8192, ShowWhenLocked = 524288,
        TurnScreenOn = 2097152, DismissKeyguard = 4194304, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }
    public enum WindowFeatures { NoTitle = 1, ActionBar = 8 }
    [Flags] public enum SoftInput { StateUnspecified = 0, StateUnchanged = 1, StateHidden = 2, StateAlwaysHidden = 3, StateVisible = 4, StateAlwaysVisible = 5, AdjustResize = 16, AdjustPan = 32 }
    public enum Keycode { Back = 4, VolumeUp = 24, VolumeDown = 25, Enter = 66, Headsethook = 79, Menu = 82 }
    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }
    public enum SurfaceType { Normal = 0, Hardware = 1, Gpu = 2, PushBuffers = 3 }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper(Context @base) : base(@base) { }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;
        internal List<View> children;
        internal View parent;
        IOnTouchListener touchListener;
        ViewTreeObserver observer;

        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public View(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context) { }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; }
        public virtual int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Clickable { get; set; }
        public bool HasFocus { get; private set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public bool DrawingCacheEnabled { get; set; }
        public DrawingCacheQuality DrawingCacheQuality { get; set; }
        /// <summary>
        /// Always 0 in this stub, unlike Android, where width and height give the laid-out size in
        /// pixels once layout has run.
        /// </summary>
        public int Width => 0;
        public int Height => 0;
        public int MeasuredWidth { get; private set; }
        public Resources Resources => Context.Resources;
        /// <summary>
        /// Always null here, unlike Android, which gives the window's token once the view is
        /// attached to a window.
        /// </summary>
        public IBinder WindowToken => null;
        public View RootView { get { var v = this; while (v.parent != null) v = v.parent; return v; } }
        public ViewTreeObserver ViewTreeObserver => RootView == this ? observer ??= new ViewTreeObserver() : RootView.ViewTreeObserver;
        // Shown for the host: background color or resource last set, the layout it was inflated from.
        public object Background { get; private set; }
        public int InflatedLayout { get; internal set; }
        public IReadOnlyList<View> Children => children ?? (IReadOnlyList<View>)Array.Empty<View>();

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        /// <summary>
        /// This stub never raises this event, so LayoutChangeEventArgs always reads 0. Android
        /// raises it when the view's bounds change in layout.
        /// </summary>
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public virtual bool PerformClick()
        {
            if (Click == null) return false;
            Click(this, EventArgs.Empty);
            return true;
        }
        public bool PerformLongClick()
        {
            var e = new LongClickEventArgs(true);
            LongClick?.Invoke(this, e);
            return LongClick != null && e.Handled;
        }
        internal bool DispatchTouch(MotionEventActions action, float x = 0, float y = 0)
        {
            var e = new MotionEvent(action, x, y);
            if (touchListener != null && touchListener.OnTouch(this, e)) return true;
            return OnTouchEvent(e);
        }
        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        /// <summary>
        /// Never null here, unlike Android, which gives null for an id that is not in the tree. A
        /// missing id gets a new T added under this view. A view with that id but of another type
        /// is replaced in its parent by a new T: finding 5 as a Button, where 5 is a TextView,
        /// swaps in a Button at the TextView's index.
        /// </summary>
        public T FindViewById<T>(int id) where T : View
        {
            var found = Find(id);
            if (found is T t) return t;
            var view = Runtime.AndroidDevice.CreateView<T>(Context);
            view.Id = id;
            var owner = found?.parent ?? this;
            owner.children ??= new List<View>();
            var index = found == null ? -1 : owner.children.IndexOf(found);
            if (index >= 0) owner.children[index] = view; else owner.children.Add(view);
            view.parent = owner;
            return view;
        }
        public View FindViewById(int id) => FindViewById<View>(id);
        internal View Find(int id)
        {
            if (Id == id) return this;
            if (children != null) foreach (var child in children.ToList()) { var f = child.Find(id); if (f != null) return f; }
            return null;
        }

        /// <summary>
        /// Only sets a flag that nothing clears, so several views can report focus at once. Android
        /// moves focus, leaving one focused view per window.
        /// </summary>
        public bool RequestFocus() => HasFocus = true;
        public void SetBackgroundColor(Color color) => Background = color;
        public void SetBackgroundResource(int resid) => Background = resid;
        public bool PostDelayed(Action action, long delayMillis) { Runtime.AndroidDevice.RunLater(action, delayMillis); return true; }
        /// <summary>
        /// Does nothing here, and OnDraw is never called. In Android this schedules a redraw that
        /// calls OnDraw.
        /// </summary>
        public void Invalidate() { }
        /// <summary>
        /// Only zeros Top and Bottom and leaves Left and Right as they were. Android fills the
        /// whole rect with the visible window area.
        /// </summary>
        public void GetWindowVisibleDisplayFrame(Rect outRect) { outRect.Top = 0; outRect.Bottom = 0; }
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        protected virtual void OnDraw(Canvas canvas) { }
        public void SetWillNotDraw(bool willNotDraw) { }
        public void RefreshDrawableState() { }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension(0, 0);
        /// <summary>
        /// The height is dropped here; Android keeps both sizes.
        /// </summary>
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) => MeasuredWidth = measuredWidth;

        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class LayoutChangeEventArgs : EventArgs
        {
            public int Bottom { get; }
            public int OldBottom { get; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public int ChildCount => children?.Count ?? 0;
        public View GetChildAt(int index) => children != null && index >= 0 && index < children.Count ? children[index] : null;
        public virtual void AddView(View child)
        {
            children ??= new List<View>();
            child.parent?.children?.Remove(child);
            children.Add(child);
            child.parent = this;
        }
        public virtual void RemoveView(View view)
        {
            if (children != null && children.Remove(view)) view.parent = null;
        }
        public virtual void RemoveAllViews()
        {
            if (children == null) return;
            foreach (var c in children) c.parent = null;
            children.Clear();
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// Margins are ignored here; Android stores them for layout.
            /// </summary>
            public void SetMargins(int left, int top, int right, int bottom) { }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        public interface IOnGlobalLayoutListener { void OnGlobalLayout(); }
        readonly List<IOnGlobalLayoutListener> listeners = new List<IOnGlobalLayoutListener>();
        internal ViewTreeObserver() { }
        /// <summary>
        /// Listeners are stored but never called in this stub. Android calls them after each layout
        /// pass.
        /// </summary>
        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => listeners.Add(listener);
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
    }

    public class Window : Java.Lang.Object
    {
        internal Window() { }
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public void SetFlags([GeneratedEnum] WindowManagerFlags flags, [GeneratedEnum] WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        public void AddFlags([GeneratedEnum] WindowManagerFlags flags) => Attributes.Flags |= flags;
        /// <summary>
        /// Ignored here; Android stores the mode in the window attributes and applies it to the
        /// soft keyboard.
        /// </summary>
        public void SetSoftInputMode([GeneratedEnum] SoftInput mode) { }
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        internal LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        // A layout becomes an empty frame; the views in it appear as the code finds them by id.
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = new Android.Widget.FrameLayout(context) { InflatedLayout = resource };
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        internal MenuInflater() { }
        /// <summary>
        /// Adds nothing to the menu, unlike Android, which fills it from the menu resource.
        /// </summary>
        public void Inflate(int menuRes, IMenu menu) { }
    }

    public interface IMenu
    {
        IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int title);
        IMenuItem SetVisible(bool visible);
        View ActionView { get; }
    }

    // A menu whose items are the ones the code adds or looks for (there are no menu files).
    internal class MenuImpl : Java.Lang.Object, IMenu
    {
        readonly Context context;
        readonly List<Item> items = new List<Item>();
        internal MenuImpl(Context context) { this.context = context; }
        public IMenuItem Add(int groupId, int itemId, int order, Java.Lang.ICharSequence title) => Add(groupId, itemId, order, title?.ToString());
        public IMenuItem Add(int groupId, int itemId, int order, string title) { var i = new Item(context, itemId) { Title = title }; items.Add(i); return i; }
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        /// <summary>
        /// Unlike Android, which gives null for an unknown id, this adds an untitled item with that
        /// id and returns it. Later calls with the same id then find that item.
        /// </summary>
        public IMenuItem FindItem(int id) => items.FirstOrDefault(i => i.ItemId == id) ?? (IMenuItem)Add(0, id, 0, (string)null);
        public IMenuItem GetItem(int index) => items[index];
        public int Size() => items.Count;
        public void Clear() => items.Clear();

        sealed class Item : Java.Lang.Object, IMenuItem
        {
            readonly Context context;
            public Item(Context context, int id) { this.context = context; ItemId = id; }
            public int ItemId { get; }
            public string Title { get; set; }
            public string TitleFormatted => Title;
            public int Icon { get; private set; }
            public bool IsVisible { get; private set; } = true;
            // The menu files are missing: an item asked for its action view has a search view (the only kind the app uses).
            public View ActionView => actionView ??= new Android.Support.V7.Widget.SearchView(context);
            View actionView;
            public IMenuItem SetIcon(int iconRes) { Icon = iconRes; return this; }
            public IMenuItem SetTitle(string title) { Title = title; return this; }
            public IMenuItem SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());
            public IMenuItem SetTitle(int title) { Title = context.GetString(title); return this; }
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
            public override string ToString() => Title;
        }
    }

    public class ActionMode : Java.Lang.Object
    {
        public interface ICallback
        {
            bool OnActionItemClicked(ActionMode mode, IMenuItem item);
            bool OnCreateActionMode(ActionMode mode, IMenu menu);
            void OnDestroyActionMode(ActionMode mode);
            bool OnPrepareActionMode(ActionMode mode, IMenu menu);
        }

        readonly Android.App.Activity activity;
        readonly ICallback callback;
        internal ActionMode(Android.App.Activity activity, ICallback callback) { this.activity = activity; this.callback = callback; Menu = new MenuImpl(activity); }
        public IMenu Menu { get; }
        public MenuInflater MenuInflater => new MenuInflater();
        public string Title { get; set; }
        public void Invalidate() => callback.OnPrepareActionMode(this, Menu);
        internal void Click(IMenuItem item) => callback.OnActionItemClicked(this, item);
        public void Finish()
        {
            if (activity.CurrentActionMode != this) return;
            activity.CurrentActionMode = null;
            callback.OnDestroyActionMode(this);
        }
    }

    public class KeyEvent : Java.Lang.Object, IParcelable
    {
        public KeyEvent([GeneratedEnum] KeyEventActions action, [GeneratedEnum] Keycode code) { Action = action; KeyCode = code; }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
    }

    public class MotionEvent : Java.Lang.Object
    {
        readonly float x, y;
        internal MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.x = x; this.y = y; }
        public MotionEventActions Action { get; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public interface ISurfaceHolderCallback
    {
        void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height);
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder
    {
        void AddCallback(ISurfaceHolderCallback callback);
        void RemoveCallback(ISurfaceHolderCallback callback);
        void SetType([GeneratedEnum] SurfaceType type);
    }

    // The surface is created right after the screen is set up, so the camera preview starts.
    public class SurfaceView : View
    {
        public SurfaceView(Context context) : base(context) { Holder = new SurfaceHolder(this); }
        public SurfaceView(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public ISurfaceHolder Holder { get; }

        sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
        {
            readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback>();
            public SurfaceHolder(SurfaceView view) { }
            public void AddCallback(ISurfaceHolderCallback callback)
            {
                callbacks.Add(callback);
                Runtime.AndroidDevice.Run(() =>
                {
                    if (!callbacks.Contains(callback)) return;
                    callback.SurfaceCreated(this);
                    // The size is always 1080 by 1920 and the format always opaque here, where
                    // Android passes the surface's real format and size.
                    callback.SurfaceChanged(this, Format.Opaque, 1080, 1920);
                });
            }
            public void RemoveCallback(ISurfaceHolderCallback callback) => callbacks.Remove(callback);
            public void SetType(SurfaceType type) { }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1 }
    [Flags] public enum ShowFlags { Implicit = 1 }

    // The soft keyboard is not shown: typing is AndroidDevice.Type.
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        public bool ShowSoftInput(View view, [GeneratedEnum] ShowFlags flags) => true;
        public bool HideSoftInputFromWindow(IBinder windowToken, [GeneratedEnum] HideSoftInputFlags flags) => true;
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object { }
}
