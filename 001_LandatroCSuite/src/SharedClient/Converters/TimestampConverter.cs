/*
 * Formats a timestamp for display after converting it to local time. A value from today shows as
 * the culture's short time, one from yesterday as "Yesterday", one from earlier this year as month
 * and day, and anything older as day/month/two-digit year.
 */
using System;

namespace Landatro.CSuite.SharedClient.Converters
{
    public class TimestampConverter : ValueConverter<DateTimeOffset, string>
    {
        public override string Convert(DateTimeOffset value)
        {
            DateTimeOffset _datetime = value.ToLocalTime();
           
            if (_datetime.Date == DateTimeOffset.Now.AddDays(0).Date)
            {
                return _datetime.ToString("t");
            }
            if (_datetime.Date == DateTimeOffset.Now.AddDays(-1).Date)
            {
                return "Yesterday";
            }
            if (_datetime.Year == DateTimeOffset.Now.Year)
            {
                return _datetime.ToString("MMM dd");
            }

            return _datetime.ToString("dd/MM/yy");


        }

        /// <summary>
        /// Compares the value's own calendar date with today's without converting to local time
        /// first, unlike Convert. The date test alone already decides the result, since equal dates
        /// also share year and month.
        /// </summary>
        public bool IsToday(DateTimeOffset datetime)
        {
            if (datetime.Year == DateTimeOffset.Now.Year)
            {
                if (datetime.Month == DateTimeOffset.Now.Month)
                {
                    if (datetime.Date == DateTimeOffset.Now.Date)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
