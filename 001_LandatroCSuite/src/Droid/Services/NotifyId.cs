/*
 * Numbers notification kinds from 1 upward: Notify is 1, Incall 2, and so on through Alert at 7.
 */
namespace Landatro.CSuite.Droid.Services
{
    public enum NotifyId
    {
        Notify = 1,
        Incall,
        Message,
        Mail,
        Custom,
        MissedCall,
        Alert
    }
}
