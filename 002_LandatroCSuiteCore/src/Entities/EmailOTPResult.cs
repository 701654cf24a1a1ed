/*
 * Result of an email one-time-code step, holding the response text, tokens, user names and ids,
 * and whether two-factor sign-in applies.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class EmailOTPResult
    {
        public String EmailOTPResponse { get; set; }

        public String Token { get; set; }

        /// <summary>
        /// Defaults to Invitation (0) until set.
        /// </summary>
        public OTPRequestFrom RequestFrom { get; set; }

        /// <summary>
        /// Defaults to Failed (0), so an unset result reads as a failed validation.
        /// </summary>
        public UserOTPValidate ValidateUser { get; set; }

        public String UserId { get; set; }

        public bool IsTwofactor { get; set; }

        public string FirstName { get; set; }

        public String LastName { get; set; }

        public String FullName { get; set; }

        public String AspNetUserID { get; set; }

        public String AuthToken { get; set; }
    }
}
