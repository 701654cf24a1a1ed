using System;

namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// Combinable message flags, each a distinct power of two; for example Text | Image | GroupChat
    /// gives 4108.
    /// </summary>
    [Flags]
    public enum MessageType
    {
        None=0,
        Evaporate=1,
        Broadcast=2,
        Text=4,
        Image=8,
        Video=16,
        Audio=32,
        File=64,
        Contact=128,
        Location=256,
        Event=512,
        CallNotifications=1024,
        Voice=2048,
        GroupChat=4096,
        ForwardLocked=8192
    }
}
