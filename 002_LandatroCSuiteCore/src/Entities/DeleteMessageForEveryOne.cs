/*
 * Carries a conversation friend id, a track id and a data string for deleting a message for every
 * participant.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class DeleteMessageForEveryOne
    {
        public String ConverSationFriendId { get; set; }
        public String TrackId { get; set; }
        public String Data { get; set; }
    }
}
