/*
 * Recent activity kinds from 0 to 3. Five aliases at the end all equal Message (0).
 */
namespace Landatro.CSuite.Core
{
    public enum RecentActivityType
    {
        Message,
        Friend,
        Deleted,
        DirtyMessage,
        Conversation = Message,
        sendMessage = Message,
        New = Message,
        AddedToGroup = Message,
        Default = Message
    }
}
