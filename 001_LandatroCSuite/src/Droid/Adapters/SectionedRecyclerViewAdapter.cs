using System.Linq;
using Android.Support.V7.Widget;
using Android.Views;

namespace Landatro.CSuite.Droid.Adapters
{
    /// <summary>
    /// A RecyclerView adapter over sections of rows: a subclass tells how many sections and rows
    /// there are and makes and fills their views; this class lays them out as one list, each
    /// section's header (when ShowHeader) followed by its rows.
    /// </summary>
    public abstract class SectionedRecyclerViewAdapter<T> : RecyclerView.Adapter
    {
        private const int SectionViewType = 0;
        private const int ItemViewType = 1;

        public virtual bool ShowHeader => false;

        public abstract int NumbersOfSections();
        public abstract int RowsInSection(int section);
        public abstract T GetItem(IndexPath indexPath);
        public abstract RecyclerView.ViewHolder OnCreateSectionViewHolder(ViewGroup parent);
        public abstract RecyclerView.ViewHolder OnCreateItemViewHolder(ViewGroup parent);
        public abstract void OnBindSectionViewHolder(RecyclerView.ViewHolder holder, int sectionIndex);
        public abstract void OnBindItemViewHolder(RecyclerView.ViewHolder holder, IndexPath indexPath);

        public override int ItemCount => Enumerable.Range(0, NumbersOfSections()).Sum(section => RowsInSection(section) + (ShowHeader ? 1 : 0));

        public override int GetItemViewType(int position)
        {
            return GetIndexPath(position).ItemIndex.HasValue ? ItemViewType : SectionViewType;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return viewType == SectionViewType ? OnCreateSectionViewHolder(parent) : OnCreateItemViewHolder(parent);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var indexPath = GetIndexPath(position);
            if (indexPath.ItemIndex.HasValue)
            {
                OnBindItemViewHolder(holder, indexPath);
            }
            else
            {
                OnBindSectionViewHolder(holder, indexPath.SectionIndex);
            }
        }

        /// <summary>
        /// Where a list position falls: a section header has no ItemIndex. For example with
        /// headers and sections of 2 and 3 rows, position 4 is section 1, row 0.
        /// </summary>
        private IndexPath GetIndexPath(int position)
        {
            for (int section = 0; ; section++)
            {
                if (ShowHeader)
                {
                    if (position == 0)
                    {
                        return new IndexPath { SectionIndex = section };
                    }
                    position--;
                }
                int rows = RowsInSection(section);
                if (position < rows)
                {
                    return new IndexPath { SectionIndex = section, ItemIndex = position };
                }
                position -= rows;
            }
        }
    }

    /// <summary>
    /// A row's place: its section and its index in it, or no index for the section's header.
    /// </summary>
    public class IndexPath
    {
        public int SectionIndex { get; set; }
        public int? ItemIndex { get; set; }
    }
}
