/*
 * Carries the result of removing participants from a group: the group, the device the answer goes
 * to, and the ids removed.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to KickParticipantsRequestV1.
    /// </summary>
    public class KickParticipantsResponse : BaseResponse
    {
        public string GroupId { get; set; }
        public string ReceiverDeviceId { get; set; }
        public List<string> RemovedParticipants { get; set; }
    }
}
