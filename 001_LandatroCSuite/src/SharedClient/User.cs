using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient
{
    public enum RegistrationType
    {
        New,
        Existing,
        ForgotPassword
    }

    /// <summary>
    /// 200, 404 and 500 match HTTP status numbers. TimeOut is 0, the default, so an unset status
    /// reads as TimeOut.
    /// </summary>
    public enum UserRegistrationStatus
    {
        TimeOut = 0,
        UnKnownException = 1,


        InternalServerError = 500,//Custom Error Code For Server Related Issues
        OK = 200,//Validate User Success
        NotFound = 404//Team Name Is Wrong
    }

    public enum SignInStatus
    {
        Success = 0,
        Failed = 1,
        Invitation = 2,
        ForgotPassword = 3
    }
}
