namespace Landatro.CSuite.SharedClient.Messages.VoIPCallManager
{
    using Landatro.CSuite.SharedClient.Models;

    /// <summary>
    /// The account's voice number: the IAX server host and port, the number (UserId) and its
    /// password.
    /// </summary>
    public class VoIPNumber
    {
        public string Host { get; private set; }

        public string UserId { get; private set; }

        public string Password { get; private set; }

        public int Port { get; private set; }

        public VoIPProtocol Protocol { get; private set; }

        public VoIPNumber(string host, string userId, string password, int port, VoIPProtocol protocol)
        {
            Host = host;
            UserId = userId;
            Password = password;
            Port = port;
            Protocol = protocol;
        }
    }
}
