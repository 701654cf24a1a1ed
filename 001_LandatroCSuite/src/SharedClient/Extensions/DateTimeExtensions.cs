/*
 * Formats DateTimeOffset values in the device's local time zone for display: a clock time, a day
 * label that reads Today or Yesterday relative to now, and a last-seen phrase built on the same
 * today/yesterday test.
 */
using System;

namespace Landatro.CSuite.SharedClient.Extensions
{
    public static class DateTimeExtensions
    {
        public static string ToLandatroTime(this DateTimeOffset timestamp)
        {
            // H:mm is a 24-hour clock without a leading zero on the hour, for example 9:05 or
            // 21:05.
            return timestamp.ToLocalTime().ToString("H:mm");
        }
        public static string ToLandatroDate(this DateTimeOffset date)
        {
            var res = date.ToLocalTime();
            // Only calendar dates are compared, so 23:59 yesterday and 00:01 today get different
            // labels.
            if (res.Date == DateTime.Now.AddDays(0).Date)
            {
                return "  Today  ";
            }
            else if (res.Date == DateTime.Now.AddDays(-1).Date)
            {
                return "  Yesterday  ";
            }
            else
                return res.ToString("  d MMMM yyyy  ");

        }

        public static string ToLandatroLastSeen(this DateTimeOffset date)
        {
            var res = date.ToLocalTime();
            if (res.Date == DateTimeOffset.Now.AddDays(0).Date)
            {
                return "last seen today at " + res.UtcDateTime.ToLocalTime().ToShortTimeString();
            }
            else if (res.Date == DateTimeOffset.Now.AddDays(-1).Date)
            {
                return "last seen yesterday at " + res.UtcDateTime.ToLocalTime().ToShortTimeString();
            }
            else
                return "last Seen at " + res.ToString("d MMM yyyy");

        }
    }
}
