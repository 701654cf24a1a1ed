using Android.Content;
using Android.Support.V7.Widget;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// The chat list's layout: rows stack from the bottom, so a short chat sits above the message
    /// box and new messages appear at the bottom.
    /// </summary>
    public class ConversationLinearLayoutManger : LinearLayoutManager
    {
        public ConversationLinearLayoutManger(Context context) : base(context)
        {
            StackFromEnd = true;
        }
    }
}
