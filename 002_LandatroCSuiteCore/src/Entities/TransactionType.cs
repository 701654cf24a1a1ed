/*
 * Tracked actions with explicit codes 0 to 18, which cover file actions, messages and call start
 * and end events.
 */
namespace Landatro.CSuite.Core.Entities
{
   public enum TransactionType
    {
        None = 0,
        Open = 1,
        Close = 2,
        Read = 3,
        Write = 4,
        Edit = 5,
        Remove = 6,
        Share = 7,
        Forward = 8,
        FileUploaded = 9,
        FileDownloaded = 10,
        TrackFile = 11,
        MessageReceived = 12,
        VoiceCallStarted = 13,
        VoiceCallEnded = 14,
        AudioCallStarted = 15,
        AudioCallEnded = 16,
        ConferenceCallJoined = 17,
        ConferenceCallLeaved = 18,
        /// <summary>
        /// These are aliases, so FileOpened is stored as 1 and FileClosed as 2, exactly like Open
        /// and Close.
        /// </summary>
        FileOpened = Open,
        FileClosed = Close
    }
}
