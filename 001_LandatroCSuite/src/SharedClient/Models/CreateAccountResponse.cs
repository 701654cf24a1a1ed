namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Answer of the create-account request: the new user's id and the outcome.
    /// </summary>
    public class CreateAccountResponse
    {
        public string AspNetUserID { get; set; }

        public CreateAccountStatus AccountStatus { get; set; }
    }
}
