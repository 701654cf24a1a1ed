using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
	/// <summary> Class to track the profile has Removed </summary>
	public class ProfileRemoved
	{
        /// <summary>
        /// Gets the user id of the friend
        /// </summary>
        public string UserId { get; }

        /// <summary>
        /// Gets friendType 
        /// </summary>
		public FriendType Type { get; }

        /// <summary>
        /// Gets a value indicating whether my device is unset
        /// </summary>
        public bool IsMyDeviceUnset { get; }

        /// <summary>
        /// Marks a removed profile by user id and friend type.
        /// </summary>
        public ProfileRemoved(string userID, FriendType type, bool isMyDeviceUnset = false)
        {
            UserId = userID;
            Type = type;
            // False by default; set when this device itself was unset.
            IsMyDeviceUnset = isMyDeviceUnset;
        }

    }
}
