namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Direction of a tracking record; Request is 0, so an unset value reads as Request.
    /// </summary>
    public enum CSuiteType
    {
        Request,
        Response
    }
}
