using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.Core.Events
{
    /// <summary>
    /// One page of the user's contacts and groups.
    /// </summary>
    public class IncomingFriendsPageV1 : PushedEvent
    {
        public FriendV1[] Items { get; set; }
    }
}
