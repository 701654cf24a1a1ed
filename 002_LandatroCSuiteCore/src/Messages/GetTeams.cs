namespace Landatro.CSuite.Core.Messages
{
    /// <summary>
    /// Asks the server at Url for the teams (tenants) the address EmailID belongs to.
    /// </summary>
    public class GetTeams
    {
        public string EmailID { get; private set; }
        public string Url { get; private set; }

        public GetTeams(string emailID, string url)
        {
            EmailID = emailID;
            Url = url;
        }
    }
}
