/*
 * Purpose of a friend-list view, numbered 0 to 4 in declaration order.
 */
namespace Landatro.CSuite.Core
{
    public enum FriendsViewType
    {
        Forword,

        AddCall,

        AddCheckboxes,

        AddBroadcastMember,

        RemoveBroadcastMember
    }
}
