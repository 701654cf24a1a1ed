/*
 * Extension methods that check user input strings and answer false instead of throwing. Null or
 * empty input, a wrong length, or a regex that runs longer than 250 ms all count as invalid.
 */
using System;
using System.Text.RegularExpressions;

namespace Landatro.CSuite.SharedClient.Helpers
{
    public static class RegexUtilities
    {
        public static bool IsValidEmail(this string strIn)
        {
            if (string.IsNullOrEmpty(strIn))
            {
                return false;
            }
            try
            {
                // The local part is either a quoted string or an atom that starts and ends with a
                // letter or digit, with no doubled dots. The domain is either a bracketed
                // dotted-quad literal or dot-separated labels.
                return Regex.IsMatch(strIn,
                    @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" + 
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }

        public static bool IsValidPassword(this string strIn)
        {
            // Only the length is checked, so any characters are accepted. For example, "abcdef"
            // passes and "abcde" fails.
            if (string.IsNullOrEmpty(strIn) || strIn.Length < 6 || strIn.Length > 15)
                return false;

            return true;
        }

        public static bool IsValidPin(this string strIn)
        {
            if (string.IsNullOrEmpty(strIn) || strIn.Length < 4 || strIn.Length > 8)
                return false;

            try
            {
                // Four to eight characters, all ASCII digits, so "0123" passes and "12a4" fails.
                return Regex.IsMatch(strIn, @"^[0-9]+$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}
