namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Signs a user in: e-mail, password and team at the tenant URL.
    /// </summary>
    public class ValidateAccount
    {
        public string EmailID { get; private set; }

        public string Password { get; private set; }

        public string TeamName { get; private set; }

        public string TenantUrl { get; private set; }

        public ValidateAccount(string emailId, string password, string teamName, string tenantUrl)
        {
            EmailID = emailId;
            Password = password;
            TeamName = teamName;
            TenantUrl = tenantUrl;
        }
    }
}
