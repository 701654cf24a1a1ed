using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
	/// <summary> Class to handle UpdateProfileStatus</summary>
	public class UpdateProfileStatus
	{
        /// <summary>
        /// Gets the user id of the friend
        /// </summary>
        public string UserId { get; }

        /// <summary>
        /// Gets a value indicating whether profile has added
        /// </summary>
        public bool ProfileAdded { get; }

        /// <summary>
        /// Gets friendType 
        /// </summary>
		public FriendType Type { get; }

        /// <summary>
        /// Same shape as ProfileChanged, but sent as its own type so handlers can tell the two
        /// apart.
        /// </summary>
        public UpdateProfileStatus(string userID, FriendType type, bool profileAdded = true)
        {
            UserId = userID;
            Type = type;
            // True by default.
            ProfileAdded = profileAdded;
        }

    }
}
