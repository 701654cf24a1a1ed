namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Call categories; only None has no explicit value, and it takes 0.
    /// </summary>
    public enum CallType
    {
        None,

        Missed = 1,

        Incoming = 2,

        Outgoing = 3,

        ConferenceCall = 4,

        MissedConferenceCall=5
    }
}
