// Stand-in for the phone's screen and the user's finger: shows the top activity, its fragments,
// views, menu, dialogs, toasts, snackbars and notifications, and does what each typed command says. Views are named
// by their field names in the app's Resource.Id class (the framework's as android:Content, android:Home).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Landatro.CSuite.AndroidHost
{
    sealed class Screen
    {
        const string Help = @"commands:
  show                          the screen: activity, fragments, views (id name, type, text, state), menu, dialogs
  tap ID [POSITION [ID]]        tap a view; a row of a list (or a page, a tab) by position; a view in that row
  long ID [POSITION [ID]]       long-press a view or a row
  type ID TEXT                  type TEXT into a text field (replacing its text); ID ""dialog"": the top dialog's field
  enter ID                      the keyboard's action key (Done, Send, Search) in a text field
  drag ID X Y X Y ...           draw a finger over a view (a signature)
  button positive|negative|neutral|N   a button of the top dialog, or its item N
  menu ID                       an item of the options menu or action mode (android:Home: the Up arrow)
  radial TEXT                   an item of a radial menu, by its text (the menu is opened first)
  long radial TEXT              long-press an item of a radial menu, by its text
  snackbar                      the action of the last snackbar
  link TEXT                     follow a link of the web view on the screen, by its text
  answer cancel|ok|FILE|URI     answer the last request to another app (a picker, settings): cancel, OK, or OK with a file or a content:// Uri
  back                          the Back key
  launch                        the app's icon: the app opens again when none of its screens is left
  wait SECONDS | wait NAME      let the app work for SECONDS, or until the screen's name contains NAME (60 s at most)
  quit
(the rest of a line from "" # "" on is a comment)";

        static readonly TimeSpan Patience = TimeSpan.FromSeconds(30);
        readonly Looper looper;
        Dictionary<int, string> idNames;
        Dictionary<string, int> ids;
        string shownName;
        int toastsShown;
        readonly HashSet<object> shown = new HashSet<object>();

        public Screen(Looper looper) { this.looper = looper; }

        public string Name
        {
            get
            {
                var activity = AndroidDevice.Current;
                if (activity == null) return "(no activity)";
                var name = activity.GetType().Name;
                var fragments = AndroidDevice.Fragments(activity).Select(f => f.GetType().Name).ToList();
                if (fragments.Count > 0) name += " / " + string.Join(", ", fragments);
                return name;
            }
        }

        // Tells what changed since the last time: another screen, a new dialog, toast, snackbar or notification.
        public void Report()
        {
            var name = Name;
            if (name != shownName) { Console.WriteLine("== " + name); shownName = name; }
            List<string> toasts;
            lock (AndroidDevice.Toasts) toasts = AndroidDevice.Toasts.Skip(toastsShown).ToList();
            toastsShown += toasts.Count;
            foreach (var t in toasts) Console.WriteLine("toast: " + t);
            List<Dialog> dialogs;
            lock (AndroidDevice.Dialogs) dialogs = AndroidDevice.Dialogs.ToList();
            foreach (var d in dialogs.Where(d => shown.Add(d))) Console.WriteLine("dialog: " + DialogLine(d));
            List<Android.Support.Design.Widget.Snackbar> bars;
            lock (AndroidDevice.Snackbars) bars = AndroidDevice.Snackbars.ToList();
            foreach (var s in bars.Where(s => shown.Add(s))) Console.WriteLine("snackbar: " + Quote(s.Text) + (s.ActionText == null ? "" : " action " + Quote(s.ActionText)));
            List<Notification> notes;
            lock (AndroidDevice.Notifications) notes = AndroidDevice.Notifications.Values.ToList();
            foreach (var n in notes.Where(n => shown.Add(n))) Console.WriteLine("notification: " + Quote(n.ContentTitle) + " " + Quote(n.ContentText));
            shown.RemoveWhere(o => !dialogs.Contains(o) && !bars.Contains(o) && !notes.Contains(o));
        }

        // Does what the command says; false for quit.
        public bool Execute(string line)
        {
            var comment = line.TrimStart().StartsWith("#") ? 0 : line.IndexOf(" # ", StringComparison.Ordinal);
            if (comment >= 0) line = line.Substring(0, comment).TrimEnd();
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            try
            {
                switch (words[0].ToLowerInvariant())
                {
                    case "show": Show(); break;
                    case "tap" when words.Length == 3: AndroidDevice.TapItem(List(words[1], Number(words[2])), Number(words[2])); break;
                    case "tap": AndroidDevice.Tap(Target(words)); break;
                    case "long" when Arg(words, 1) == "radial": TapRadialItem(Rest(line, 2), true); break;
                    case "long" when words.Length == 3: AndroidDevice.LongPressItem(List(words[1], Number(words[2])), Number(words[2])); break;
                    case "long": AndroidDevice.LongPress(Target(words)); break;
                    case "type": AndroidDevice.Type(Arg(words, 1) == "dialog" ? DialogField() : Find(words[1]), Rest(line, 2)); break;
                    case "enter": AndroidDevice.PressEnter(Find(Arg(words, 1))); break;
                    case "drag": AndroidDevice.Drag(Find(Arg(words, 1)), words.Skip(2).Select(w => (float)Number(w)).ToArray()); break;
                    case "button": AndroidDevice.TapDialogButton(TopDialog(), ButtonNumber(Arg(words, 1))); break;
                    case "menu": TapMenuItem(Id(Arg(words, 1))); break;
                    case "radial": TapRadialItem(Rest(line, 1)); break;
                    case "link": FollowLink(Rest(line, 1)); break;
                    case "snackbar":
                        Android.Support.Design.Widget.Snackbar bar;
                        lock (AndroidDevice.Snackbars) bar = AndroidDevice.Snackbars.LastOrDefault();
                        AndroidDevice.TapSnackbarAction(bar ?? throw new UserError("no snackbar is shown"));
                        break;
                    case "answer":
                        OtherAppRequest request;
                        lock (AndroidDevice.OtherApps) request = AndroidDevice.OtherApps.LastOrDefault() ?? throw new UserError("no other app is asked");
                        var file = Rest(line, 1);
                        if (file == "cancel") AndroidDevice.Answer(request, Result.Canceled, null);
                        else AndroidDevice.Answer(request, Result.Ok, file.Length == 0 || file == "ok" ? null : new Android.Content.Intent().SetData(Android.Net.Uri.Parse(file.Contains("://") ? file : new Uri(System.IO.Path.GetFullPath(file)).AbsoluteUri)));
                        break;
                    case "back": AndroidDevice.Back(); break;
                    case "launch": AndroidDevice.Launch(); break;
                    case "wait":
                        var arg = Arg(words, 1);
                        if (double.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) looper.RunUntil(() => false, TimeSpan.FromSeconds(seconds), Report);
                        else if (!looper.RunUntil(() => Name.Contains(arg, StringComparison.OrdinalIgnoreCase), TimeSpan.FromSeconds(60), Report))
                            Console.WriteLine("still on " + Name + " after 60 s");
                        break;
                    case "quit": case "exit": return false;
                    default: Console.WriteLine(Help); break;
                }
            }
            catch (UserError e) { Console.WriteLine("?? " + e.Message); }
            catch (Exception e) { Console.WriteLine("!! the app crashed (on a phone it would close): " + e); }
            return true;
        }

        // The line after its first words (the text to type, spaces and all).
        static string Rest(string line, int words)
        {
            var rest = line.TrimStart();
            for (int i = 0; i < words; i++) { int space = rest.IndexOf(' '); rest = space < 0 ? "" : rest.Substring(space + 1).TrimStart(); }
            return rest;
        }

        static int Number(string word) => int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : throw new UserError(word + " is not a number");

        // A command the screen can't do (no such view, no dialog): told to the user, not the app's fault.
        sealed class UserError : Exception { public UserError(string message) : base(message) { } }

        static string Arg(string[] words, int index) => index < words.Length ? words[index] : throw new UserError("missing argument; type help");

        #region Finding views

        void LoadIds()
        {
            if (ids != null) return;
            idNames = new Dictionary<int, string>();
            ids = new Dictionary<string, int>();
            void Add(Type type, string prefix)
            {
                foreach (var f in type?.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)) ?? Enumerable.Empty<FieldInfo>())
                {
                    var id = (int)f.GetValue(null);
                    idNames.TryAdd(id, prefix + f.Name);
                    ids.TryAdd(prefix + f.Name, id);
                }
            }
            Add(AndroidDevice.ResourceClass?.GetNestedType("Id"), "");
            Add(typeof(Android.Resource.Id), "android:");
        }

        string IdName(int id) { LoadIds(); return id == View.NoId ? null : idNames.TryGetValue(id, out var name) ? name : "#" + id; }

        int Id(string name)
        {
            LoadIds();
            if (ids.TryGetValue(name, out var id) || int.TryParse(name.TrimStart('#'), NumberStyles.Integer, CultureInfo.InvariantCulture, out id)) return id;
            var other = ids.Keys.Where(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase)).ToList();
            if (other.Count == 1) return ids[other[0]];
            throw new UserError("no id named " + name);
        }

        // The roots the finger can reach: the dialogs' views (top first), then the activity's.
        static List<View> Roots()
        {
            var roots = new List<View>();
            lock (AndroidDevice.Dialogs) roots.AddRange(AndroidDevice.Dialogs.AsEnumerable().Reverse().Select(d => d.ContentView).Where(v => v != null));
            var activity = AndroidDevice.Current;
            if (activity != null) roots.Add(activity.ContentView);
            if (activity is Android.Support.V7.App.AppCompatActivity compat && compat.SupportActionBar?.CustomView != null) roots.Add(compat.SupportActionBar.CustomView);
            return roots;
        }

        static IEnumerable<View> Tree(View view)
        {
            if (view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            foreach (var child in view.Children.ToList())
                foreach (var v in Tree(child)) yield return v;
        }

        // A view the app has not shown yet is waited for (30 s at most), as a user waits for the screen.
        View Find(string name)
        {
            var id = Id(name);
            View view = null;
            looper.RunUntil(() => (view = Roots().SelectMany(Tree).FirstOrDefault(v => v.Id == id)) != null, Patience, Report);
            return view ?? throw new UserError(name + " is not on the screen (or not visible)");
        }

        // A list once it has the row: a list fills after its screen opens.
        View List(string name, int position)
        {
            var list = Find(name);
            looper.RunUntil(() => !(list is Android.Support.V7.Widget.RecyclerView || list is AdapterView)
                || (list is Android.Support.V7.Widget.RecyclerView recycler ? recycler.ItemViews : list.Children).Count > position, Patience, Report);
            return list;
        }

        View Find(IEnumerable<View> roots, string name)
        {
            var id = Id(name);
            return roots.SelectMany(Tree).FirstOrDefault(v => v.Id == id) ?? throw new UserError(name + " is not on the screen (or not visible)");
        }

        // tap ID, tap LIST POSITION, tap LIST POSITION ID (a view in that row).
        View Target(string[] words)
        {
            var view = Find(Arg(words, 1));
            if (words.Length < 3) return view;
            var position = Number(words[2]);
            var rows = view is Android.Support.V7.Widget.RecyclerView recycler ? recycler.ItemViews : view.Children;
            if (position < 0 || position >= rows.Count) throw new UserError(words[1] + " has no row " + position);
            return words.Length > 3 ? Find(new[] { rows[position] }, words[3]) : rows[position];
        }

        // A radial menu's items have no ids: the item is found by its text in the menu that holds it.
        void TapRadialItem(string text, bool longPress = false)
        {
            Syncfusion.SfRadialMenu.Android.SfRadialMenu menu = null;
            Syncfusion.SfRadialMenu.Android.SfRadialMenuItem item = null;
            looper.RunUntil(() => (menu = Roots().SelectMany(Tree).OfType<Syncfusion.SfRadialMenu.Android.SfRadialMenu>()
                .FirstOrDefault(m => (item = Tree(m).OfType<Syncfusion.SfRadialMenu.Android.SfRadialMenuItem>().FirstOrDefault(i => string.Equals(i.Text, text, StringComparison.OrdinalIgnoreCase))) != null)) != null, Patience, Report);
            if (menu == null) throw new UserError("no radial menu item " + Quote(text) + " is on the screen");
            AndroidDevice.Run(menu.Show);
            // A long press reaches the item's own view, as a finger held on it does.
            if (longPress) AndroidDevice.LongPress(item.View ?? item);
            else AndroidDevice.Tap(item);
        }

        // A link of a web view by its text, once its page has loaded.
        void FollowLink(string text)
        {
            Android.Webkit.WebView web = null;
            string url = null;
            looper.RunUntil(() => (web = Roots().SelectMany(Tree).OfType<Android.Webkit.WebView>()
                .FirstOrDefault(w => (url = w.Links.FirstOrDefault(l => string.Equals(l.Text, text, StringComparison.OrdinalIgnoreCase)).Url) != null)) != null, Patience, Report);
            if (web == null) throw new UserError("no link " + Quote(text) + " is on the screen");
            web.FollowLink(url);
        }

        // An item the app hid (SetVisible(false)) is not on the screen to tap.
        void TapMenuItem(int id)
        {
            var activity = AndroidDevice.Current;
            var menu = activity?.CurrentActionMode?.Menu ?? activity?.OptionsMenu;
            for (int i = 0; i < (menu?.Size() ?? 0); i++)
                if (menu.GetItem(i).ItemId == id && !menu.GetItem(i).IsVisible) throw new UserError("the menu item " + IdName(id) + " is hidden");
            AndroidDevice.SelectMenuItem(id);
        }

        Dialog TopDialog()
        {
            Dialog dialog = null;
            looper.RunUntil(() => { lock (AndroidDevice.Dialogs) return (dialog = AndroidDevice.Dialogs.LastOrDefault()) != null; }, Patience, Report);
            return dialog ?? throw new UserError("no dialog is shown");
        }

        // A dialog's text field made in code has no id: the first one in the top dialog.
        View DialogField() => TopDialog().ContentView is View content ? Tree(content).OfType<EditText>().FirstOrDefault() ?? throw new UserError("the dialog has no text field") : throw new UserError("the dialog has no text field");

        static int ButtonNumber(string which) => which.ToLowerInvariant() switch
        {
            "positive" => -1,
            "negative" => -2,
            "neutral" => -3,
            _ => Number(which),
        };

        #endregion

        #region Showing

        void Show()
        {
            var activity = AndroidDevice.Current;
            Console.WriteLine("== " + Name);
            lock (AndroidDevice.Notifications) foreach (var n in AndroidDevice.Notifications.Values) Console.WriteLine("notification: " + Quote(n.ContentTitle) + " " + Quote(n.ContentText));
            if (activity == null) return;
            if (activity is Android.Support.V7.App.AppCompatActivity compat && compat.SupportActionBar != null)
            {
                Console.WriteLine("action bar: " + Quote(compat.SupportActionBar.Title));
                if (compat.SupportActionBar.CustomView != null) Print(compat.SupportActionBar.CustomView, 1);
            }
            Print(activity.ContentView, 0);
            var menu = activity.CurrentActionMode?.Menu ?? activity.OptionsMenu;
            for (int i = 0; i < (menu?.Size() ?? 0); i++)
            {
                var item = menu.GetItem(i);
                if (item.IsVisible) Console.WriteLine((activity.CurrentActionMode != null ? "action mode: " : "menu: ") + IdName(item.ItemId) + " " + Quote(item.TitleFormatted));
            }
            List<Dialog> dialogs;
            lock (AndroidDevice.Dialogs) dialogs = AndroidDevice.Dialogs.ToList();
            foreach (var d in dialogs)
            {
                Console.WriteLine("dialog: " + DialogLine(d));
                if (d.ContentView != null) Print(d.ContentView, 1);
            }
            lock (AndroidDevice.Snackbars) foreach (var s in AndroidDevice.Snackbars) Console.WriteLine("snackbar: " + Quote(s.Text) + (s.ActionText == null ? "" : " action " + Quote(s.ActionText)));
            lock (AndroidDevice.OtherApps) foreach (var r in AndroidDevice.OtherApps) Console.WriteLine("another app asked for: " + r.Intent.Action + " " + r.Intent.Type);
        }

        static string DialogLine(Dialog d)
        {
            var text = new StringBuilder(d.GetType().Name);
            if (d.Title != null) text.Append(" title " + Quote(d.Title));
            if (d.Message != null) text.Append(" message " + Quote(d.Message));
            if (d is AlertDialog alert)
            {
                foreach (var b in alert.Buttons) text.Append(" " + (b.Key == -1 ? "positive" : b.Key == -2 ? "negative" : "neutral") + " " + Quote(b.Value));
                for (int i = 0; i < (alert.Items?.Count ?? 0); i++) text.Append(" [" + i + "] " + Quote(alert.Items[i]));
            }
            if (!d.Cancelable) text.Append(" (not cancelable)");
            return text.ToString();
        }

        // A view with an id or a text, and the rows of a list, one a line, indented by depth.
        void Print(View view, int depth, string row = null)
        {
            var text = Text(view);
            bool line = view.Id != View.NoId || text != null || row != null;
            if (line)
            {
                var s = new StringBuilder(new string(' ', 2 * depth));
                if (row != null) s.Append(row + " ");
                s.Append(IdName(view.Id) ?? "-").Append(' ').Append(view.GetType().Name);
                if (text != null) s.Append(' ').Append(Quote(text));
                s.Append(State(view));
                Console.WriteLine(s);
                depth++;
            }
            if (view.Visibility != ViewStates.Visible) return;
            bool list = view is Android.Support.V7.Widget.RecyclerView || view is AdapterView;
            var children = view.Children.ToList();
            for (int i = 0; i < children.Count; i++) Print(children[i], depth, list ? "[" + i + "]" : null);
        }

        static string Text(View view) => view switch
        {
            Android.Support.V7.Widget.SearchView search => search.Query,
            EditText edit => edit.Text.Length == 0 && edit.Hint != null ? "" : edit.Text,
            Syncfusion.SfRadialMenu.Android.SfRadialMenuItem item => item.Text,
            Android.Webkit.WebView web => web.Url,
            TextView textView => textView.Text.Length == 0 ? null : textView.Text,
            _ => null,
        };

        static string State(View view)
        {
            var s = new StringBuilder();
            if (view.Visibility == ViewStates.Gone) s.Append(" gone");
            else if (view.Visibility == ViewStates.Invisible) s.Append(" invisible");
            if (!view.Enabled) s.Append(" disabled");
            if (view is CompoundButton button) s.Append(button.Checked ? " checked" : " unchecked");
            if (view.HasFocus) s.Append(" focused");
            if (view is EditText edit && edit.Hint != null) s.Append(" hint " + Quote(edit.Hint));
            if (view is RatingBar rating) s.Append(" rating " + rating.Rating.ToString(CultureInfo.InvariantCulture));
            else if (view is ProgressBar progress) s.Append(" progress " + progress.Progress);
            if (view is Android.Webkit.WebView web && web.Page != null)
            {
                s.Append(" page " + Quote(web.Page));
                foreach (var (text, url) in web.Links) s.Append(" link " + Quote(text) + " " + url);
            }
            if (view is Spinner spinner) s.Append(" selected item " + spinner.SelectedItemPosition);
            if (view is Android.Support.V4.View.ViewPager pager) s.Append(" page " + pager.CurrentItem + " of " + (pager.Adapter?.Count ?? 0));
            if (view is Android.Support.Design.Widget.TabLayout tabs)
                for (int i = 0; tabs.GetTabAt(i) != null; i++) s.Append(" [" + i + "] " + Quote(tabs.GetTabAt(i).Text) + (i == tabs.SelectedTabPosition ? " selected" : ""));
            return s.ToString();
        }

        static string Quote(string text) => text == null ? "\"\"" : "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";

        #endregion
    }
}
