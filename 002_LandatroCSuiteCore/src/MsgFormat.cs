/*
 * Message format as combinable bits.
 */
using System;

namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Each named format after None is a separate bit, so an evaporating text message is
    /// Text|Evaporate, which is 5.
    /// </summary>
    [Flags]
    public enum MsgFormat
    {
        None = 0,

        Evaporate = 1,

        Broadcast = 2,

        Text = 4,

        Image = 8,

        Video = 16,

        Audio = 32,

        File = 64,

        Event = 128
    }
}
