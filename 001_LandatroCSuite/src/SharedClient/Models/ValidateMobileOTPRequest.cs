namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// Body of the mobile one-time-password check, a route nothing calls yet, so it has no fields.
    /// </summary>
    public class ValidateMobileOTPRequest
    {
    }
}
