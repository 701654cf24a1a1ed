namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Carries the id of the user whose devices are to be fetched.
    /// </summary>
    public class FetchDevices
    {
        /// <summary>
        /// User id to fetch the devices.
        /// </summary>
        public string UserId { get; private set; }

        public FetchDevices(string userId)
        {
            UserId = userId;
        }
    }
}
