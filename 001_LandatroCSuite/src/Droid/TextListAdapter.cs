/*
 * Shows each item of a list as one TextView, with text from the supplied function. Setting Items
 * moves the change subscription from the old list to the new one, turns null into an empty list
 * and refreshes the view. A list that raises collection-change events then refreshes the view on
 * every change.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The plainest list adapter: one line of text per item of a view model's collection. It
    /// follows the collection's changes; when the view model replaces the collection, Items is set
    /// to the new one.
    /// </summary>
    public class TextListAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly Func<T, string> getText;
        IList<T> items;

        public TextListAdapter(Context context, IList<T> items, Func<T, string> getText)
        {
            this.context = context;
            this.getText = getText;
            Items = items;
        }

        public IList<T> Items
        {
            get { return items; }
            set
            {
                // Unsubscribing first stops a replaced list from still refreshing this adapter.
                if (items is INotifyCollectionChanged oldItems)
                {
                    oldItems.CollectionChanged -= Items_CollectionChanged;
                }
                // Null becomes an empty list, so Count and the indexer always have a list to read.
                items = value ?? new List<T>();
                if (items is INotifyCollectionChanged newItems)
                {
                    newItems.CollectionChanged += Items_CollectionChanged;
                }
                NotifyDataSetChanged();
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }

        public override T this[int position] => items[position];

        public override int Count => items.Count;

        /// <summary>
        /// Ids are positions, so an item's id shifts when earlier items are inserted or removed.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled view that is not a TextView is ignored and a new TextView made.
            var view = convertView as TextView ?? new TextView(context);
            view.Text = getText(items[position]);
            return view;
        }
    }
}
