using Realms;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Text typed into a conversation and not sent yet, one per opponent user.
    /// </summary>
    public class DraftMessage : RealmObject
    {
        public string DraftMsg { get; set; }

        [Indexed]
        public string OpponentUser { get; set; }

        public bool IsReplyMsg { get; set; }

        public string ReplyMsgToken { get; set; }

        public string RepliedMessageId { get; set; }

        public string Sender { get; set; }

        public string Recipient { get; set; }

        public string GroupId { get; set; }
    }
}
