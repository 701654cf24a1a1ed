namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Selection modes, starting at None.
    /// </summary>
    public enum SelectionMode
    {
        None,

        Broadcast,

        Group,

        Forward,

        ConferenceCall,

        GroupCall,

        NewChat,

        NewCall,

        AddParticipant
    }
}
