/*
 * Fires an event whenever an upward scroll leaves list position 0 visible, using the supplied
 * layout manager to find the first visible position.
 */
using System;
using Android.Support.V7.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Raises LoadMoreEvent when the user scrolls up to the first, oldest message.
    /// </summary>
    public class RecyclerViewOnScrollListener : RecyclerView.OnScrollListener
    {
        private readonly ConversationLinearLayoutManger layoutManager;
        public event EventHandler LoadMoreEvent;

        public RecyclerViewOnScrollListener(ConversationLinearLayoutManger layoutManager)
        {
            this.layoutManager = layoutManager;
        }

        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            base.OnScrolled(recyclerView, dx, dy);
            // A negative dy means an upward scroll. Every such callback while position 0 stays
            // visible fires again.
            if (dy < 0 && layoutManager.FindFirstVisibleItemPosition() == 0)
            {
                LoadMoreEvent?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
