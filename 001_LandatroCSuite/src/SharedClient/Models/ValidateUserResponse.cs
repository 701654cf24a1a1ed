using ESS.ServerClient.Core.Entities;

namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Outcome of signing in: who the user is and which chat server URL to connect to.
    /// </summary>
    public class ValidateUserResponse
    {
        public string UserId { get; set; }

        public string UserName { get; set; }

        public AuthenticateState AuthenticateState { get; set; }

        public string ServerUrl { get; set; }
    }
}
