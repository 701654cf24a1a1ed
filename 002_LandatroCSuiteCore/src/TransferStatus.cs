/*
 * Transfer state, numbered 0 to 8. Started and Complete alias InProgress and Completed.
 */
namespace Landatro.CSuite.Core
{
    public enum TransferStatus
    {
        InProgress,

        Completed,

        Paused,

        Failed,

        Cancelled,

        Waiting,

        NotStarted,

        Pending,

        Queued,

        Started = InProgress,

        Complete = Completed
    }
}
