namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Normal or conference call.
    /// </summary>
    public enum VoiceCallType
    {
        Normal,

        Conference
    }
}
