/*
 * A plain settable record of one voice call: the other side's user and device, a sid, the
 * initiating device, the CallState, and the start and end times.
 */
using System;

namespace Landatro.CSuite.SharedClient.Models
{
    public class ActiveVoiceCalls
    {
        public ActiveVoiceCalls()
        {
        }

        public string OpponentDeviceId { get; set; }
        public string OpponentUserId { get; set; }
        public string Sid { get; set; }
        public string IntiatorDeviceId { get; set; }
        public SharedClient.Services.VOIP.CallState CallState { get; set; }
        public DateTimeOffset CallStartTime { get; set; }
        public DateTimeOffset CallEndTime { get; set; }
    }

}
