/*
 * Pairs a chosen friend's id with its FriendType; both are set once, since their setters are
 * private.
 */
using System;
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Models
{
    public class SelectedFriendInfo
    {
        public string FriendId { get; private set; }
        public FriendType Type { get; private set; }
        public SelectedFriendInfo(string friendId, FriendType type)
        {
            FriendId = friendId;
            Type = type;
        }
    }
}
