namespace Landatro.CSuite.Core.Requests
{
    /// <summary>
    /// The groups of the account.
    /// </summary>
    public class GetGroupsResponseV1 : BaseResponse
    {

    }
}
