namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Body of the sign-in request: the user's e-mail and password for a team (tenant).
    /// </summary>
    public class ValidateUser
    {
        public string Email { get; set; }

        public string Password { get; set; }

        public string TeamName { get; set; }
    }
}
