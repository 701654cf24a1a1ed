/*
 * Carries one speaker flag, set once by the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SpeakerMessage
    {
        public bool IsSpeaker { get; private set; }

        public SpeakerMessage(bool isSpeaker)
        {
            IsSpeaker = isSpeaker;
        }
    }
}
