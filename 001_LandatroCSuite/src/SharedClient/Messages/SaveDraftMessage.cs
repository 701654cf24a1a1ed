/*
 * Holds draft text for a conversation with one user, with an optional reply flag and reply token.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SaveDraftMessage
    {
        public string UserID { get; private set; }
        public string Message { get; set; }

        public bool IsReplyMessage { get; set; }

        public string ReplyMessageToken { get; set; }

        /// <summary>
        /// isReplyMsg defaults to false and replyMsgToken defaults to null. Message and both reply
        /// fields stay settable after construction, but UserID does not.
        /// </summary>
        public SaveDraftMessage(string userID,string draftMessage,bool isReplyMsg = false, string replyMsgToken = null)
        {
            UserID = userID;
            Message = draftMessage;
            IsReplyMessage = isReplyMsg;
            ReplyMessageToken = replyMsgToken;
        }
    }

}
