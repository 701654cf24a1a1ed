// Stand-in for the Android libraries this app uses besides the framework: Syncfusion (radial menu,
// busy indicator, DataSource, XlsIO/DocIO/Pdf, licensing), emojicon, GifImageView, ShortcutBadger,
// Firebase, AppCenter, CircleImageView (hdodenhof and Refractored), plus Android.Manifest and
// Android.Resource. Holds only what this app calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>
    /// Imitates third-party Android controls and services with plain properties and empty bodies.
    /// Only the radial menu, whose items are child views, and DataSource, which filters and sorts
    /// by reflection into DisplayItems, carry working logic, along with the emoji text helpers. The
    /// document converters all yield the same one-page PDF.
    /// </summary>
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION", AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION",
                CallPhone = "android.permission.CALL_PHONE", Camera = "android.permission.CAMERA", ReadContacts = "android.permission.READ_CONTACTS",
                ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE", RecordAudio = "android.permission.RECORD_AUDIO",
                WriteContacts = "android.permission.WRITE_CONTACTS", WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Content = 16908290, Home = 16908332, Text1 = 16908308, Text2 = 16908309;
        }

        public sealed class Layout
        {
            public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044;
        }
    }
}

namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        // Registers nothing: the stand-in controls need no licence.
        public static void RegisterLicense(string licenseKey) { }
    }
}

namespace Syncfusion.SfRadialMenu.Android
{
    public class RadialMenuItemTappedEventArgs : EventArgs { }

    // The items are the menu's child views (and an item's sub-items its children), so a tap on one raises ItemTapped.
    public class SfRadialMenu : FrameLayout
    {
        public SfRadialMenu(Context context) : base(context)
        {
            Items.CollectionChanged += (s, e) => { foreach (SfRadialMenuItem i in e.NewItems ?? new List<SfRadialMenuItem>()) AddView(i); };
        }
        public ObservableCollection<SfRadialMenuItem> Items { get; } = new ObservableCollection<SfRadialMenuItem>();
        public bool IsOpen { get; private set; }
        public Color CenterButtonBackground { get; set; }
        public View CenterButtonBackIcon { get; set; }
        public View CenterButtonView { get; set; }
        public double CenterButtonRadius { get; set; }
        public bool EnableRotation { get; set; }
        public bool IsDragEnabled { get; set; }
        public Color OuterRimColor { get; set; }
        public Color RimColor { get; set; }
        public double RimRadius { get; set; }
        public Color SelectionColor { get; set; }
        public double SeparatorThickness { get; set; }
        /// <summary>
        /// Only toggles IsOpen; no menu is drawn or animated, since the items are always laid out
        /// as child views.
        /// </summary>
        public void Show() => IsOpen = true;
        public void Close() => IsOpen = false;
        public override bool PerformClick()
        {
            IsOpen = !IsOpen;
            return base.PerformClick();
        }
    }

    public class SfRadialMenuItem : FrameLayout
    {
        public SfRadialMenuItem(Context context) : base(context)
        {
            Items.CollectionChanged += (s, e) => { foreach (SfRadialMenuItem i in e.NewItems ?? new List<SfRadialMenuItem>()) AddView(i); };
        }
        public ObservableCollection<SfRadialMenuItem> Items { get; } = new ObservableCollection<SfRadialMenuItem>();
        public event EventHandler<RadialMenuItemTappedEventArgs> ItemTapped;
        public View View { get; set; }
        public string Text { get; set; }
        public Color TextColor { get; set; }
        public float TextSize { get; set; }
        public Typeface TextTypeFace { get; set; }
        public double ItemWidth { get; set; }
        public double ItemHeight { get; set; }
        public override bool PerformClick()
        {
            ItemTapped?.Invoke(this, new RadialMenuItemTappedEventArgs());
            View?.PerformClick();
            return base.PerformClick();
        }
    }
}

namespace Com.Syncfusion.Sfbusyindicator.Enums
{
    public enum AnimationTypes { Ball, Battery, DoubleCircle, Ecg, Gear, Globe, HorizontalPulsingBox, MaterialCircle, Print, Rectangle, SingleCircle, SlicedCircle, ZoomingTarget }
}

namespace Com.Syncfusion.Sfbusyindicator
{
    public class SfBusyIndicator : FrameLayout
    {
        public SfBusyIndicator(Context context) : base(context) { }
        /// <summary>
        /// Stored only: setting IsBusy shows and animates nothing, unlike Syncfusion's indicator.
        /// </summary>
        public bool IsBusy { get; set; }
        public string Title { get; set; }
        public Enums.AnimationTypes AnimationType { get; set; }
        public Color TextColor { get; set; }
        public int TextSize { get; set; }
        public int ViewBoxWidth { get; set; }
        public int ViewBoxHeight { get; set; }
    }
}

namespace Syncfusion.DataSource
{
    public enum ListSortDirection { Ascending = 0, Descending = 1 }
    public enum LiveDataUpdateMode { Default = 0, AllowDataShaping = 1 }

    public class SortDescriptor
    {
        public SortDescriptor(string propertyName, ListSortDirection direction) { PropertyName = propertyName; Direction = direction; }
        public string PropertyName { get; }
        public ListSortDirection Direction { get; }
    }

    public class DisplayItems : IEnumerable, INotifyCollectionChanged
    {
        internal List<object> Items = new List<object>();
        public object this[int index] => Items[index];
        public int Count => Items.Count;
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
        internal void Reset(List<object> items)
        {
            Items = items;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    // The source's items that pass Filter, sorted by SortDescriptors; rebuilt when the source collection changes.
    public class DataSource : IDisposable
    {
        IEnumerable source;
        public DataSource() { SortDescriptors.CollectionChanged += (s, e) => Refresh(); }
        public IEnumerable Source
        {
            get => source;
            set
            {
                if (source is INotifyCollectionChanged old) old.CollectionChanged -= SourceChanged;
                source = value;
                if (source is INotifyCollectionChanged changing) changing.CollectionChanged += SourceChanged;
                Refresh();
            }
        }
        public Predicate<object> Filter { get; set; }
        public ObservableCollection<SortDescriptor> SortDescriptors { get; } = new ObservableCollection<SortDescriptor>();
        /// <summary>
        /// Stored but unused: only changes to the source collection or to the sort list refresh the
        /// view, so a change to an item's property never re-filters or re-sorts it, even with
        /// AllowDataShaping.
        /// </summary>
        public LiveDataUpdateMode LiveDataUpdateMode { get; set; }
        public DisplayItems DisplayItems { get; } = new DisplayItems();
        void SourceChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();
        public void RefreshFilter() => Refresh();
        public void Refresh()
        {
            var items = (source?.Cast<object>() ?? Enumerable.Empty<object>()).ToList().Where(i => Filter == null || Filter(i));
            IOrderedEnumerable<object> sorted = null;
            foreach (var d in SortDescriptors)
            {
                Func<object, object> key = i => i?.GetType().GetProperty(d.PropertyName)?.GetValue(i);
                sorted = sorted == null
                    ? (d.Direction == ListSortDirection.Ascending ? items.OrderBy(key) : items.OrderByDescending(key))
                    : (d.Direction == ListSortDirection.Ascending ? sorted.ThenBy(key) : sorted.ThenByDescending(key));
            }
            DisplayItems.Reset((sorted ?? items).ToList());
        }
        public void Dispose() => Source = null;
    }
}

namespace Syncfusion.Pdf
{
    // The converted documents are not rendered: the PDF is one empty page.
    public class PdfDocument : IDisposable
    {
        public void Save(Stream stream)
        {
            var objects = new[] { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>", "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>" };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++) { offsets.Add(pdf.Length); pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n"); }
            var xref = pdf.Length;
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append($"{o:D10} 00000 n \n");
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            var bytes = Encoding.ASCII.GetBytes(pdf.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }
        public void Close(bool completely = false) { }
        public void Dispose() { }
    }
}

namespace Syncfusion.XlsIO
{
    public interface IWorkbook { }
    public interface IWorkbooks { IWorkbook Open(Stream stream); }
    public interface IApplication { IWorkbooks Workbooks { get; } }

    public class ExcelEngine : IDisposable
    {
        sealed class Workbook : IWorkbook { }
        /// <summary>
        /// Never reads the stream, so any input, valid or not, opens an empty workbook without an
        /// exception.
        /// </summary>
        sealed class Workbooks : IWorkbooks { public IWorkbook Open(Stream stream) => new Workbook(); }
        sealed class Application : IApplication { public IWorkbooks Workbooks { get; } = new Workbooks(); }
        public IApplication Excel { get; } = new Application();
        public void Dispose() { }
    }
}

namespace Syncfusion.XlsIORenderer
{
    public class XlsIORenderer
    {
        public Syncfusion.Pdf.PdfDocument ConvertToPDF(Syncfusion.XlsIO.IWorkbook workbook) => new Syncfusion.Pdf.PdfDocument();
    }
}

namespace Syncfusion.DocIO
{
    public enum FormatType { Automatic = 0, Doc = 1, Docx = 2 }
}

namespace Syncfusion.DocIO.DLS
{
    public class WordDocument : IDisposable
    {
        /// <summary>
        /// Ignores the stream and the format type, so a damaged document does not throw here.
        /// </summary>
        public WordDocument(Stream stream, Syncfusion.DocIO.FormatType type) { }
        public void Close() { }
        public void Dispose() { }
    }
}

namespace Syncfusion.DocIORenderer
{
    public class DocIORenderer : IDisposable
    {
        public Syncfusion.Pdf.PdfDocument ConvertToPDF(Syncfusion.DocIO.DLS.WordDocument document) => new Syncfusion.Pdf.PdfDocument();
        public void Dispose() { }
    }
}

namespace com.vasundharareddy.emojicon
{
    public class Emojicon : Java.Lang.Object
    {
        public Emojicon(string emoji) { Emoji = emoji; }
        public string Emoji { get; }
    }

    public class EmojiconEditText : EditText
    {
        public EmojiconEditText(Context context) : base(context) { }
        /// <summary>
        /// The attribute set is not passed on, so XML attributes on these views, and on the GIF and
        /// circle views below, are ignored.
        /// </summary>
        public EmojiconEditText(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class EmojiconTextView : TextView
    {
        public EmojiconTextView(Context context) : base(context) { }
        public EmojiconTextView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }

    public class EmojiconsFragment : Android.Support.V4.App.Fragment
    {
        public static event Action<Emojicon> EmojiClicked;
        public static event Action<View> EmojiconBackspaceClicked;
        public static void Input(EditText editText, Emojicon emojicon)
        {
            var start = editText.SelectionStart;
            editText.Text = editText.Text.Insert(start, emojicon.Emoji);
            editText.SetSelection(start + emojicon.Emoji.Length);
        }
        public static void Backspace(EditText editText)
        {
            var start = editText.SelectionStart;
            if (start == 0) return;
            editText.Text = editText.Text.Remove(start - 1, 1);
            editText.SetSelection(start - 1);
        }
        // The emoji keyboard's keys (for the host).
        public static void Click(Emojicon emojicon) => EmojiClicked?.Invoke(emojicon);
    }
}

namespace Felipecsl.GifImageViewLibrary
{
    public class GifImageView : ImageView
    {
        public GifImageView(Context context) : base(context) { }
        public GifImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
        public byte[] Bytes { get; private set; }
        public bool IsAnimating { get; private set; }
        /// <summary>
        /// Only keeps the bytes; StartAnimation and StopAnimation flip a flag, and nothing is
        /// decoded or drawn.
        /// </summary>
        public void SetBytes(byte[] bytes) => Bytes = bytes;
        public void StartAnimation() => IsAnimating = true;
        public void StopAnimation() => IsAnimating = false;
    }
}

namespace ME.Leolin.Shortcutbadger
{
    public class ShortcutBadger : Java.Lang.Object
    {
        /// <summary>
        /// Always reports success without touching any badge, where ShortcutBadger returns false on
        /// a launcher it cannot serve.
        /// </summary>
        public static bool RemoveCount(Context context) => true;
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        FirebaseInstanceId() { }
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        // No push service here: there is no token.
        public string Token => null;
    }
}

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        // Starts nothing: no analytics or crash reports leave the device.
        public static void Start(string appSecret, params Type[] services) { }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics { }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes { }
}

namespace DE.Hdodenhof.CircleImageView
{
    public class CircleImageView : ImageView
    {
        /// <summary>
        /// Draws the image unclipped; the library crops it to a circle with an optional border.
        /// </summary>
        public CircleImageView(Context context) : base(context) { }
        public CircleImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }
}

namespace Refractored.Controls
{
    public class CircleImageView : ImageView
    {
        public CircleImageView(Context context) : base(context) { }
        public CircleImageView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }
    }
}
