using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
	/// <summary> Class to track the profile has created or to track group changes </summary>
	public class ProfileChanged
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
        /// Marks that a profile was added or changed for this user id and friend type.
        /// </summary>
        public ProfileChanged(string userID, FriendType type, bool profileAdded = true)
        {
            UserId = userID;
            Type = type;
            // True by default; pass false when the profile was not added.
            ProfileAdded = profileAdded;
        }

    }
}
