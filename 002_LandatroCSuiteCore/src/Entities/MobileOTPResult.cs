/*
 * Result of a mobile one-time-code step, with the user names, ids, token and the flow that
 * requested it.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class MobileOTPResult
    {
        public String FirstName { get; set; }

        public string LastName { get; set; }

        public String FullName { get; set; }

        /// <summary>
        /// Defaults to Invitation (0) until set.
        /// </summary>
        public OTPRequestFrom RequestFrom { get; set; }

        public String MobileOTPResponse { get; set; }

        public String AspNetUserID { get; set; }

        public String AuthToken { get; set; }
    }
}
