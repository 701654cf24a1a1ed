namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Body of the set-password request for an invited user.
    /// </summary>
    public class ResetPassword
    {
        public string UserId { get; set; }

        public string Password { get; set; }
    }
}
