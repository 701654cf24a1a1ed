// Stand-in for the Android Support libraries (Xamarin.Android.Support v4, v7 AppCompat/RecyclerView,
// Design), holding only what this app calls. Fragments added by a transaction follow their
// activity's lifecycle; RecyclerView and ViewPager ask their adapters for their items.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        internal int state;
        internal ViewGroup container;
        internal FragmentManager manager;
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public View View { get; internal set; }
        public FragmentManager FragmentManager => manager;
        public Android.Content.Res.Resources Resources => Activity.Resources;
        public string GetString(int resId) => Activity.GetString(resId);
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Activity.fragmentRequests[requestCode] = this;
            Activity.StartActivityForResult(intent, requestCode);
        }

        public virtual void OnAttach(Context context) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        // 0 none, 1 created (with its view), 2 started, 3 resumed.
        internal void MoveTo(int target)
        {
            while (state < target)
            {
                if (state == 0)
                {
                    OnAttach(Activity);
                    // Saved state is always null here, so a recreated fragment never gets back
                    // what Android would restore.
                    OnCreate(null);
                    View = OnCreateView(Activity.LayoutInflater, container, null);
                    if (View != null) { container?.AddView(View); OnViewCreated(View, null); }
                    OnActivityCreated(null);
                }
                else if (state == 1) OnStart();
                else OnResume();
                state++;
            }
            while (state > target)
            {
                if (state == 3) OnPause();
                else if (state == 2) OnStop();
                else
                {
                    OnDestroyView();
                    if (View != null) container?.RemoveView(View);
                    View = null;
                    OnDestroy();
                    OnDetach();
                    Activity = null;
                }
                state--;
            }
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        internal readonly List<Fragment> fragments = new List<Fragment>();
        readonly Stack<(List<Fragment> added, List<Fragment> removed)> backStack = new Stack<(List<Fragment>, List<Fragment>)>();
        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public void PopBackStack() => AndroidDevice.Run(() => PopBackStackImmediate());
        public bool PopBackStackImmediate()
        {
            if (backStack.Count == 0) return false;
            var (added, removed) = backStack.Pop();
            foreach (var f in added) Remove(f);
            foreach (var f in removed) Add(f.container, f, f.Tag);
            return true;
        }

        internal int State => activity.state switch { Android.App.Activity.Resumed => 3, Android.App.Activity.Started => 2, Android.App.Activity.Stopped => 1, Android.App.Activity.Created => 1, _ => 0 };
        internal void Add(ViewGroup container, Fragment fragment, string tag)
        {
            fragment.container = container;
            fragment.Tag = tag;
            fragment.Activity = activity;
            fragment.manager = this;
            fragments.Add(fragment);
            fragment.MoveTo(State);
        }
        internal void Remove(Fragment fragment)
        {
            fragments.Remove(fragment);
            fragment.MoveTo(0);
        }
        internal void DispatchState() { foreach (var f in fragments.ToList()) f.MoveTo(State); }
        internal void Commit(List<Action> ops, bool addToBackStack)
        {
            var before = fragments.ToList();
            foreach (var op in ops) op();
            if (addToBackStack) backStack.Push((fragments.Except(before).ToList(), before.Except(fragments).ToList()));
        }
        internal ViewGroup Container(int id) => id == Android.Resource.Id.Content ? activity.ContentView : activity.FindViewById<ViewGroup>(id);
        internal bool OnBackPressed() => PopBackStackImmediate();
    }

    // Runs its operations on the UI looper when committed, as Android does.
    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new List<Action>();
        bool addToBackStack;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) { ops.Add(() => manager.Add(manager.Container(containerViewId), fragment, tag)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            ops.Add(() =>
            {
                var container = manager.Container(containerViewId);
                foreach (var f in manager.fragments.Where(f => f.container == container).ToList()) manager.Remove(f);
                manager.Add(container, fragment, tag);
            });
            return this;
        }
        public FragmentTransaction Remove(Fragment fragment) { ops.Add(() => manager.Remove(fragment)); return this; }
        public FragmentTransaction AddToBackStack(string name) { addToBackStack = true; return this; }
        /// <summary>
        /// Animations are ignored in this stub, so fragments appear and go at once.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;
        /// <summary>
        /// Always returns 0, where Android returns the back stack entry's id after AddToBackStack
        /// and a negative number otherwise.
        /// </summary>
        public int Commit() { AndroidDevice.Run(() => manager.Commit(ops, addToBackStack)); return 0; }
        /// <summary>
        /// Same as Commit here: neither call throws after the activity's state is saved, unlike
        /// Android's Commit.
        /// </summary>
        public int CommitAllowingStateLoss() => Commit();
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager fragmentManager;
        internal readonly Dictionary<int, Fragment> fragmentRequests = new Dictionary<int, Fragment>();
        public FragmentManager SupportFragmentManager => fragmentManager ??= new FragmentManager(this);
        // The answer to a fragment's request goes to that fragment.
        internal override void DeliverResult(int requestCode, Result resultCode, Intent data)
        {
            if (fragmentRequests.Remove(requestCode, out var fragment)) fragment.OnActivityResult(requestCode, (int)resultCode, data);
            else base.DeliverResult(requestCode, resultCode, data);
        }
        public override void OnBackPressed()
        {
            if (!SupportFragmentManager.OnBackPressed()) base.OnBackPressed();
        }
        internal override void PerformCreate() { base.PerformCreate(); fragmentManager?.DispatchState(); }
        internal override void PerformStart() { base.PerformStart(); fragmentManager?.DispatchState(); }
        internal override void PerformResume() { base.PerformResume(); fragmentManager?.DispatchState(); }
        internal override void PerformPause() { base.PerformPause(); fragmentManager?.DispatchState(); }
        internal override void PerformStop() { base.PerformStop(); fragmentManager?.DispatchState(); }
        internal override void PerformDestroy() { fragmentManager?.fragments.ToList().ForEach(f => fragmentManager.Remove(f)); base.PerformDestroy(); }
    }

    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager manager;
        protected FragmentStatePagerAdapter(FragmentManager fm) { manager = fm; }
        public abstract Fragment GetItem(int position);
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            manager.Add(container, fragment, null);
            return fragment;
        }
        /// <summary>
        /// Removes the fragment without keeping its saved state, so a page made again later starts
        /// fresh, unlike Android's FragmentStatePagerAdapter.
        /// </summary>
        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => manager.Remove((Fragment)@object);
        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }

    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        public interface IOnRequestPermissionsResultCallback
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults);
        }
        // Every permission is granted: the answer comes on the UI looper, as the system dialog's would.
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
            => AndroidDevice.Run(() => activity.DeliverPermissions(requestCode, permissions));
        /// <summary>
        /// Always false here, where Android returns true after the user has denied the permission
        /// once.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        // The user has granted every permission this app asks for.
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
        public static int GetColor(Context context, int id) => (int)context.Resources.GetColor(id);
    }

    public class FileProvider : Java.Lang.Object
    {
        /// <summary>
        /// The path after /files is the file's absolute path: the authority's path configuration is
        /// not read and no file is refused, where Android maps the file through its configured
        /// roots and throws IllegalArgumentException outside them.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + "/files" + file.AbsolutePath);
    }

    public abstract class WakefulBroadcastReceiver : BroadcastReceiver
    {
    }
}

namespace Android.Support.V4.View
{
    using View = Android.Views.View;

    public class MenuItemCompat : Java.Lang.Object
    {
        public static View GetActionView(IMenuItem item) => item.ActionView;
        /// <summary>
        /// Both return true without expanding or collapsing anything, where Android acts on the
        /// item's action view and reports whether it did.
        /// </summary>
        public static bool ExpandActionView(IMenuItem item) => true;
        public static bool CollapseActionView(IMenuItem item) => true;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1, PositionNone = -2;
        internal event Action Changed;
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new NotSupportedException();
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object) { }
        public virtual void StartUpdate(ViewGroup container) { }
        public virtual void FinishUpdate(ViewGroup container) { }
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Keeps the current page and one page on each side instantiated, as Android's default does.
    public class ViewPager : ViewGroup
    {
        PagerAdapter adapter;
        int current;
        readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// Values below 1 are kept as given, where Android's ViewPager raises them to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public event EventHandler<PageSelectedEventArgs> PageSelected;
        /// <summary>
        /// Never raised in this stub, as no page is ever scrolled.
        /// </summary>
        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;
        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null) { adapter.Changed -= Populate; foreach (var p in pages.ToList()) adapter.DestroyItem(this, p.Key, p.Value); pages.Clear(); }
                adapter = value;
                current = 0;
                if (adapter != null) { adapter.Changed += Populate; AndroidDevice.Run(Populate); }
            }
        }
        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            // An out-of-range item is ignored here, where Android clamps it to the first or last
            // page; smoothScroll has no effect.
            if (adapter == null || item < 0 || item >= adapter.Count || item == current) return;
            current = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            Populate();
        }
        void Populate()
        {
            if (adapter == null) return;
            int count = adapter.Count;
            if (current >= count) current = Math.Max(0, count - 1);
            adapter.StartUpdate(this);
            foreach (var p in pages.Where(p => p.Key >= count || Math.Abs(p.Key - current) > OffscreenPageLimit || adapter.GetItemPosition(p.Value) == PagerAdapter.PositionNone).ToList())
            {
                pages.Remove(p.Key);
                adapter.DestroyItem(this, p.Key, p.Value);
            }
            for (int i = Math.Max(0, current - OffscreenPageLimit); i <= Math.Min(count - 1, current + OffscreenPageLimit); i++)
                if (!pages.ContainsKey(i)) pages[i] = adapter.InstantiateItem(this, i);
            if (pages.TryGetValue(current, out var primary)) adapter.SetPrimaryItem(this, current, primary);
            adapter.FinishUpdate(this);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state) { State = state; }
            public int State { get; }
        }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat { }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        internal ActionBar() { }
        public string Title { get; set; }
        public View CustomView { get; set; }
        /// <summary>
        /// These display setters do nothing in this stub.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { }
        public void SetDisplayShowCustomEnabled(bool showCustom) { }
        public void SetDisplayShowHomeEnabled(bool showHome) { }
        public void SetDisplayShowTitleEnabled(bool showTitle) { }
        public void SetHomeButtonEnabled(bool enabled) { }
    }

    public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
    {
        public ActionBar SupportActionBar { get; private set; }
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) { SupportActionBar = new ActionBar(); toolbar.ActionBar = SupportActionBar; }
        /// <summary>
        /// Only finishes; no shared-element return transition runs, as it would on Lollipop and
        /// later.
        /// </summary>
        public void SupportFinishAfterTransition() => Finish();
    }
}

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        internal Android.Support.V7.App.ActionBar ActionBar;
    }

    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
    }

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public string Query { get; private set; } = "";
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
            // Submits even an empty query, where Android's SearchView submits only when the query
            // is not empty.
            if (submit) Submit();
        }
        internal void Submit() => QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));

        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; }
            public bool Handled { get; set; }
            public string NewText { get; }
        }
        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; }
            public bool Handled { get; set; }
            public string Query { get; }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context) { }
        public bool StackFromEnd { get; set; }
        /// <summary>
        /// StackFromEnd has no effect, and this is 0 whenever any item exists, since nothing
        /// scrolls here, unlike Android.
        /// </summary>
        public int FindFirstVisibleItemPosition() => RecyclerView?.ItemViews.Count > 0 ? 0 : -1;
    }

    // All items are laid out (there is no screen to fill), on the UI looper after the adapter is set or changes.
    public class RecyclerView : ViewGroup
    {
        Adapter adapter;
        LayoutManager layoutManager;
        bool layoutQueued;
        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// HasFixedSize and SetItemViewCacheSize have no effect in this stub.
        /// </summary>
        public bool HasFixedSize { get; set; }
        public bool IsComputingLayout { get; private set; }
        // The item views, in adapter order (laid out first when changes are pending).
        public IReadOnlyList<View> ItemViews { get { if (layoutQueued) Layout(); return holders.Select(h => h.ItemView).ToList(); } }

        public void SetAdapter(Adapter adapter)
        {
            if (this.adapter != null) this.adapter.attached = null;
            this.adapter = adapter;
            holders.Clear();
            if (adapter != null) adapter.attached = this;
            Invalidate();
        }
        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; if (layout != null) layout.RecyclerView = this; Invalidate(); }
        public LayoutManager GetLayoutManager() => layoutManager;
        public void SetItemViewCacheSize(int size) { }
        /// <summary>
        /// Listeners are stored, but OnScrolled is never called in this stub.
        /// </summary>
        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);
        public void ScrollToPosition(int position) => layoutManager?.ScrollToPosition(position);

        internal void Invalidate()
        {
            if (layoutQueued) return;
            layoutQueued = true;
            AndroidDevice.Run(Layout);
        }

        void Layout()
        {
            if (!layoutQueued) return;
            layoutQueued = false;
            if (adapter == null || layoutManager == null) return;
            IsComputingLayout = true;
            try
            {
                int count = adapter.ItemCount;
                for (int i = 0; i < count; i++)
                {
                    int type = adapter.GetItemViewType(i);
                    if (i >= holders.Count || holders[i].ItemViewType != type)
                    {
                        var holder = adapter.OnCreateViewHolder(this, type);
                        holder.ItemViewType = type;
                        if (i >= holders.Count) holders.Add(holder); else holders[i] = holder;
                    }
                    holders[i].LayoutPosition = i;
                    // Every item is bound again on each layout, even unchanged ones, since every
                    // Notify call below leads to a full Layout; Android binds only what changed
                    // and is on screen.
                    adapter.OnBindViewHolder(holders[i], i);
                }
                if (holders.Count > count) holders.RemoveRange(count, holders.Count - count);
                RemoveAllViews();
                foreach (var h in holders) AddView(h.ItemView);
            }
            finally { IsComputingLayout = false; }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal RecyclerView attached;
            public abstract int ItemCount { get; }
            public virtual long GetItemId(int position) => -1;
            public virtual int GetItemViewType(int position) => 0;
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public void NotifyDataSetChanged() => attached?.Invalidate();
            public void NotifyItemChanged(int position) => attached?.Invalidate();
            public void NotifyItemInserted(int position) => attached?.Invalidate();
            public void NotifyItemRemoved(int position) => attached?.Invalidate();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => attached?.Invalidate();
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => attached?.Invalidate();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int LayoutPosition { get; internal set; } = -1;
            public int ItemViewType { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView RecyclerView;
            public int ScrolledTo { get; private set; }
            public virtual void ScrollToPosition(int position) => ScrolledTo = position;
            /// <summary>
            /// No scroll state is saved or restored in this stub.
            /// </summary>
            public virtual Android.OS.IParcelable OnSaveInstanceState() => null;
            public virtual void OnRestoreInstanceState(Android.OS.IParcelable state) { }
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }
}

namespace Android.Support.V7.Widget.Helper
{
    public class ItemTouchHelper : Java.Lang.Object { }
}

namespace Android.Support.Design.Widget
{
    // A bar at the bottom of the screen; shown ones are in AndroidDevice.Snackbars, where the host may tap the action.
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2, LengthShort = -1, LengthLong = 0;
        Action<View> action;
        /// <summary>
        /// View is a new FrameLayout that is never placed on screen; Android builds the bar's view
        /// inside a parent found from the anchor.
        /// </summary>
        Snackbar(View view, string text, int duration) { View = new FrameLayout(view.Context); Anchor = view; Text = text; Duration = duration; }
        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);
        public static Snackbar Make(View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);
        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context.GetString(resId), duration);
        public View View { get; }
        internal View Anchor { get; }
        public string Text { get; }
        public int Duration { get; }
        public string ActionText { get; private set; }
        public bool IsShown { get; private set; }
        /// <summary>
        /// Keeps an empty text or a null listener, where Android hides the action button in that
        /// case.
        /// </summary>
        public Snackbar SetAction(string text, Action<View> listener) { ActionText = text; action = listener; return this; }
        public Snackbar SetAction(int resId, Action<View> listener) => SetAction(View.Context.GetString(resId), listener);
        /// <summary>
        /// The colour is ignored in this stub.
        /// </summary>
        public Snackbar SetActionTextColor(int color) => this;
        public void Show()
        {
            IsShown = true;
            lock (AndroidDevice.Snackbars) AndroidDevice.Snackbars.Add(this);
            // It goes after its time (short 1.5 s, long 2.75 s, or the milliseconds given), or with its screen.
            if (Duration != LengthIndefinite) AndroidDevice.RunLater(Dismiss, Duration == LengthShort ? 1500 : Duration == LengthLong ? 2750 : Duration);
        }
        public void Dismiss()
        {
            IsShown = false;
            lock (AndroidDevice.Snackbars) AndroidDevice.Snackbars.Remove(this);
        }
        internal void PerformAction()
        {
            Dismiss();
            action?.Invoke(View);
        }
    }

    public class TabLayout : HorizontalScrollView
    {
        readonly List<Tab> tabs = new List<Tab>();
        Android.Support.V4.View.ViewPager pager;
        public TabLayout(Context context) : base(context) { }
        public int SelectedTabPosition { get; private set; }
        public Tab GetTabAt(int index) => index >= 0 && index < tabs.Count ? tabs[index] : null;
        public Tab NewTab() => new Tab(this);
        public void AddTab(Tab tab) { tab.Position = tabs.Count; tabs.Add(tab); }
        /// <summary>
        /// Tabs are built once from the adapter's current pages, and later adapter changes don't
        /// rebuild them, as they do on Android.
        /// </summary>
        public void SetupWithViewPager(Android.Support.V4.View.ViewPager viewPager)
        {
            pager = viewPager;
            tabs.Clear();
            var adapter = viewPager.Adapter;
            for (int i = 0; i < (adapter?.Count ?? 0); i++) AddTab(NewTab().SetText(adapter.GetPageTitleFormatted(i)?.ToString()));
            viewPager.PageSelected += (s, e) => SelectedTabPosition = e.Position;
        }

        internal void Select(Tab tab)
        {
            SelectedTabPosition = tab.Position;
            if (pager != null) pager.CurrentItem = tab.Position;
        }

        public class Tab : Java.Lang.Object
        {
            readonly TabLayout parent;
            internal Tab(TabLayout parent) { this.parent = parent; }
            public string Text { get; private set; }
            public int Position { get; internal set; }
            public Tab SetText(string text) { Text = text; return this; }
            public void Select() => parent.Select(this);
        }
    }

    public class CollapsingToolbarLayout : FrameLayout
    {
        public CollapsingToolbarLayout(Context context) : base(context) { }
        public string Title { get; private set; }
        public void SetTitle(string title) => Title = title;
        /// <summary>
        /// Title colours are ignored in this stub.
        /// </summary>
        public void SetCollapsedTitleTextColor(int color) { }
        public void SetExpandedTitleColor(int color) { }
    }
}
