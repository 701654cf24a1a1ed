using System;

namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Times on the chat link travel as UTC ticks (DateTimeOffset.UtcTicks).
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTimeOffset GetDateTimeOffset(this long utcTicks)
        {
            return new DateTimeOffset(utcTicks, TimeSpan.Zero);
        }
    }
}
