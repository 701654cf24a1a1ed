namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Body of the create-account request.
    /// </summary>
    public class ValidateUserRequest
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Password { get; set; }
    }
}
