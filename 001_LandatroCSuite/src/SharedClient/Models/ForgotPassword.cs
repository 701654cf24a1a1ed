/*
 * Carries a password-reset request's email and team name, plus a flag for whether the password was
 * received.
 */
namespace Landatro.CSuite.SharedClient.Models
{
    public class ForgotPassword
    {
        public string Email { get; set; }

        public string TeamName { get; set; }

        public bool IsPasswordReceived { get; set; }
    }
}
