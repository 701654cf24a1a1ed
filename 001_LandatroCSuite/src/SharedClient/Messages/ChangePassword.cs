/*
 * Carries an email, a team, the old password and the new password for a password change, each in a
 * property with a private setter that the constructor fills.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class ChangePassword
    {
        public string Email { get; private set; }

        public string Team { get; private set; }

        public string OldPassword { get; private set; }

        public string NewPassword { get; private set; }

        public ChangePassword(string email, string team, string oldPassword, string newpassword)
        {
            Email = email;
            Team = team;
            OldPassword = oldPassword;
            NewPassword = newpassword;
        }
    }
}
