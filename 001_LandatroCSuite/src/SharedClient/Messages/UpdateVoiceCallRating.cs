/*
 * Carries a call rating and a call sid. Rating and VoiceCallSid read the same data under other
 * names.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class UpdateVoiceCallRating
    {
        public float CallRating { get; private set; }
        public string Sid { get; private set; }
        /// <summary>
        /// The float is converted to decimal on each read; for example, a CallRating of 4.5f reads
        /// as 4.5m.
        /// </summary>
        public decimal Rating => (decimal)CallRating;
        public string VoiceCallSid => Sid;
        public UpdateVoiceCallRating(float callRating, string sid)
        {
            CallRating = callRating;
            Sid = sid;
        }
    }
}
