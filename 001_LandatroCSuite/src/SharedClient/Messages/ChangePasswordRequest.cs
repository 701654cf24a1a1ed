/*
 * Request body for a password change, holding email, old and new password and team, plus the
 * result codes the registration service returns, where None is 0 and the default.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class ChangePasswordRequest
    {
        public string Email { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string TeamName { get; set; }

    }
    public enum ChangePasswordResponse
    {
        None,
        Success,
        Failed,
        InavalidUserNameAndPassword,
        InvalidTeamName,    
        Error
    }
}
