/*
 * Tells a one-to-one conversation apart from a group conversation.
 */
namespace Landatro.CSuite.SharedClient.Models
{
    public enum ConversationType
    {
        OneToOne,
        Group
    }
}
