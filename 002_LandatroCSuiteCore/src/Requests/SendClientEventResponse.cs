/*
 * Plain data object for the chat server's answer to a client event; the inherited Error tells
 * whether it went through.
 */
namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Answer to SendClientEventRequest; LastSeendate in UTC ticks.
    /// </summary>
    public class SendClientEventResponse : BaseResponse
    {
        public ClientEventType Type { get; set; }
        public string Data { get; set; }
        public string OpponentUserId { get; set; }
        public string ConversationFriendId { get; set; }
        public UserStatus Status { get; set; }
        /// <summary>
        /// GetDateTimeOffset turns these ticks into a DateTimeOffset at offset zero.
        /// </summary>
        public long LastSeendate { get; set; }
    }
}
