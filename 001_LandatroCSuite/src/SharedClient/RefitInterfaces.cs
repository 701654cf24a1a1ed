/*
 * Declares Refit interfaces from which Refit generates HTTP clients. Each method sends a POST to
 * the route in its attribute, relative to the HttpClient's base address, and deserializes the
 * reply into its return type. The calls are split across three interfaces: registration and
 * passwords, a tenant lookup by email, and device listing and removal. DeviceDeletionService
 * builds its client from the third.
 */
using Microsoft.AspNetCore.Http.Connections;
using Newtonsoft.Json.Linq;
using Refit;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using System.Threading.Tasks;
using Landatro.CSuite.Core.Requests;
using System.Net.Http;
using Landatro.CSuite.Core.Entities;

namespace Landatro.CSuite.SharedClient
{
    public interface IRefitRegistrationService
    {
        [Post("/api/userpresence/user")]
        Task<JObject> ValidateUser([Body] ValidateUser userReqArgs, string tenantId);
        [Post("/api/userpresence/UserValidateotp")]
        Task<MobileOTPResult> ValidateMobielOTP(ValidateMobileOTPRequest mobileOTPReqArgs);
        [Post("/api/userpresence/user/create")]
        Task<CreateAccountResponse> CreateAccount(ValidateUserRequest userReqArgs);
        [Post("/api/userpresence/ForgotPassword")]
        Task<bool> ForgotPassword(ForgotPassword forgotPassword);
        [Post("/api/userpresence/SetPassword")]
        Task<bool> SetPassword(ResetPassword pwdReqArgs);
        [Post("/api/userpresence/ChangePassword")]
        Task<JObject> ChangePassword(ChangePasswordRequest changepasswordRequest);
    }
    public interface IRefitTeamsService
    {
        [Post("/api/UserPresence/GetAllTenantsByEmailId")]
        Task<JObject> GetAllTenantsByEmailId(string emailId);
    }
    public interface IRefitUnauthenticateduserDeviceDeletionService
    {
        [Post("/api/UserPresence/GetUserDevicesList")]
        Task<JObject> GetUserDevicesList(string userId, int tenantId);

        /// <summary>
        /// The {tenantId} placeholder is filled from the tenantId argument, so the tenant travels
        /// in the query string while the request object is sent as the body.
        /// </summary>
        [Post("/api/UserPresence/RemoveDevice?tenantId={tenantId}")]
        Task<JObject> DeleteUserDevices(RemoveDevice removeDeviceRequest, string tenantId);
    }
}
