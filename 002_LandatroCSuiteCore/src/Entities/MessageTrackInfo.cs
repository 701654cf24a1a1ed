/*
 * Pairs a message token with the track id used to follow that message.
 */
using Landatro.CSuite.Core.Entities;
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class MessageTrackInfo
    {
        public String MessageToken { get; set; }
        public String TrackId { get; set; }

    }
}
