using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using Refit;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// Sign-in, account and password calls on the REST service at the given tenant URL. Answers
    /// that come as a JObject carry their value in "result".
    /// </summary>
    public class RegistrationService : IRegistrationService
    {
        IRefitRegistrationService serviceClient;

        public string UserId { get; private set; }
        public string DisplayName { get; private set; }
        public string FirstName { get; private set; }
        public string LastName { get; private set; }

        public RegistrationService(string url)
        {
            this.serviceClient = RestService.For<IRefitRegistrationService>(new HttpClient(new AuthenticatedHttpClientHandler())
            {
                BaseAddress = new Uri(url),
                Timeout = new TimeSpan(0, 0, 30)
            }, new RefitSettings(new NewtonsoftJsonContentSerializer()));
        }

        /// <summary>
        /// The callers pass the password as otp and the tenant id as team; the tenant id also goes
        /// as the request's tenant.
        /// </summary>
        public async Task<ValidateUserResponse> ValidateUser(string email, string otp, string team)
        {
            JObject validateUserJson = await serviceClient.ValidateUser(new ValidateUser { Email = email, Password = otp, TeamName = team }, team);
            var response = validateUserJson["result"].ToObject<ValidateUserResponse>();
            UserId = response.UserId;
            DisplayName = response.UserName;
            return response;
        }

        public Task<CreateAccountResponse> CreateAccount(string firstname, string lastname, string password)
        {
            FirstName = firstname;
            LastName = lastname;
            return serviceClient.CreateAccount(new ValidateUserRequest { FirstName = firstname, LastName = lastname, Password = password });
        }

        public Task<bool> ForgotPassword(string email)
        {
            return serviceClient.ForgotPassword(new ForgotPassword { Email = email });
        }

        /// <summary>
        /// Sets the password of the user that ValidateUser signed in.
        /// </summary>
        public Task<bool> SetPassword(string password)
        {
            return serviceClient.SetPassword(new ResetPassword { UserId = UserId, Password = password });
        }

        public async Task<ChangePasswordResponse> ChangePassword(ChangePasswordRequest changepasswordRequest)
        {
            JObject changePasswordJson = await serviceClient.ChangePassword(changepasswordRequest);
            return changePasswordJson["result"].ToObject<ChangePasswordResponse>();
        }
    }
}
