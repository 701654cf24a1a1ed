using Landatro.CSuite.SharedClient.Services.VOIP;

namespace Landatro.CSuite.Droid.Helpers
{
    /// <summary>
    /// Call states as the dashboard compares SharedUtils.CurrentCallState with them: a call has
    /// ended when the call manager is back to Idle, so a new one may start.
    /// </summary>
    public static class VoiceCallState
    {
        public const CallState Ended = CallState.Idle;
    }
}
