/*
 * Profile details of one friend, including contact details, company, designation, kind of friend
 * and when their status last changed.
 */
using Landatro.CSuite.Core.Enums;
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class FriendInfo
    {
        public String UserId { get; set; }

        public String Address { get; set; }

        public String MobileNumber { get; set; }

        public String Companyname { get; set; }

        public String Designation { get; set; }

        public FriendType Type { get; set; }

        public long StatusLastModifiedTime { get; set; }

        /// <summary>
        /// This is the only constructor, so every FriendInfo is built with all seven values. Note
        /// the argument order: the status time comes before the type, which is the reverse of the
        /// property order, and mobileNo fills MobileNumber.
        /// </summary>
        public FriendInfo(String userId, String address, String mobileNo, String companyName, String designation,
            long statusMessageLastModifiedTime, FriendType type)
        {
            UserId = userId;
            Address = address;
            MobileNumber = mobileNo;
            Companyname = companyName;
            Designation = designation;
            StatusLastModifiedTime = statusMessageLastModifiedTime;
            Type = type;
        }
    }
}
