/*
 * Declares the client's service contracts for encryption, thumbnails, image and shares work,
 * registration, teams, dialogs, navigation and notifications. It also declares internal Refit
 * interfaces that describe the HTTP calls behind registration, team lookup and device removal.
 * Refit builds a client from each of those, turning the attributes into request paths, verbs and
 * headers, while the public interfaces are what the rest of the app calls.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;
using Refit;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.Core.Entities;
using ESS.ServerClient.Core.Entities;

namespace Landatro.CSuite.SharedClient
{
    public interface IEncryptionService
    {
        string Encrypt_text(string message);
        string Decrypt_text(string recvMsg);
        int EncryptFile(string source, string destination);
        int DecryptFile(string source, string destination);
        /// <summary>
        /// Takes two byte arrays as seeds and returns an int status code; both arrays are passed
        /// whole, with no length arguments.
        /// </summary>
        int MRNG_Initialize(byte[] sharehash, byte[] randhash);
    }

    public interface IFileLocalStorage
    {
        byte[] GenerateThumbNail(string filePath);
    }

    public interface IImageManipulationService
    {
        Task<string> ReduceSize(string imagePath);
        string[] GetSharesPath(string sharesDir);
    }

    public interface ISharesGenerationService
    {
        /// <summary>
        /// Both calls return an int result code wrapped in a task, so callers await them and then
        /// test the code.
        /// </summary>
        Task<int> GenerateShares(string srcImagePath, string inputfile);
        Task<int> JoinShares(string shares);
    }

    public interface IRegistrationService
    {
        /// <summary>
        /// Takes plain email, OTP and team strings, while the Refit ValidateUser takes a
        /// ValidateUser body plus a tenant id header, so the two signatures do not line up one to
        /// one.
        /// </summary>
        Task<ValidateUserResponse> ValidateUser(string email, string otp, string team);
        Task<CreateAccountResponse> CreateAccount(string firstname, string lastname, string password);
        Task<bool> ForgotPassword(string email);
        Task<bool> SetPassword(string password);
        Task<ChangePasswordResponse> ChangePassword(ChangePasswordRequest changepasswordRequest);
        string UserId { get; }
        string DisplayName { get; }
        string FirstName { get; }
        string LastName { get; }

    }

    public interface ITeamsService
    {
        Task<List<ESS.ServerClient.Core.Requests.TenantInfo>> GetAllTenantsByEmailId(string emailId);
    }

    public interface IMessageDialog
    {
        void SendMessage(string message, string title = null);
        void SendToast(string message);
        /// <summary>
        /// Results come back through callbacks rather than return values: a bool for the
        /// confirmation, a string for the typed text and an int index for the chosen option.
        /// </summary>
        void SendConfirmation(string message, string title, Action<bool> confirmationAction);
        void AskForString(string message, string title, Action<string> returnString);
        void SelectOption(string title, string[] options, Action<int> confirmationAction);
    }

    public interface INavigationService
    {
        string CurrentPageKey { get; }
        void GoBack();
        void NavigateTo(string pageKey);
        /// <summary>
        /// The type defaults to NavigationType.None, and the object array travels along with the
        /// page key.
        /// </summary>
        void NavigateTo(string pageKey, object[] parameter, NavigationType type = NavigationType.None);
        void ShowLicenceExpiredPage();
        void ConfigurePageKeys();
        void ShowExpiryMessgae(string message, string accountId, string title, bool stopAppUsage);
    }

    public interface INotificationService
    {
        void ShowMessage(string accountId, Landatro.CSuite.SharedClient.Models.Message msg);
        void ClearNotification ();
        void ResetNotificationCount();
        void PlayNotificationSound();
        void ClearCallNotification();
        void ShowCallNotification(Landatro.CSuite.SharedClient.Services.VOIP.CallState callState, Messages.JingleMessage callArgs);
        void MissedCallNotification(SharedClient.Messages.JingleMessage callArgs, string userName, string displayName);
        void ShowGroupCreatedNotification(string accountId, Landatro.CSuite.SharedClient.Models.Message msg);
        void ShowIncomingCall(Messages.IncomingCall incomingCall);
        void ShowCallKitIncomingCall(Messages.JingleMessage message, string displayName, string receiverId, string sid);
        void TerminateCallKitCall(string reciverDeviceId, Core.Events.CallActionType callActionType, Core.Events.CallDisconnectedReason reason, string displayName, SharedClient.Messages.JingleMessage message = null);
        void ShowAlertMessage(string accountId, string message);
    }

    /// <summary>
    /// A Headers attribute on the interface applies to every method in it, so all calls here send
    /// Authorization: Basic.
    /// </summary>
    [Headers("Authorization: Basic")]
    interface IRefitRegistrationService
    {
        [Headers("Content-Type: application/json")]
        [Post("/Register/ValidateUser")]
        Task<JObject> ValidateUser(ValidateUser userReqArgs, [Header("Abp.TenantId")] string tenantId);

        [Headers("api-version : 2")]
        [Post("/mobile/validateotp")]
        Task<Core.Entities.MobileOTPResult> ValidateMobielOTP(ValidateMobileOTPRequest mobileOTPReqArgs);

        [Headers("api-version : 2")]
        [Post("/user/register")]
        Task<CreateAccountResponse> CreateAccount(ValidateUserRequest userReqArgs);

        [Post("/user/forgotpwd")]
        Task<bool> ForgotPassword(ForgotPassword forgotPassword);

        [Post("/user/resetpassword")]
        Task<bool> SetPassword(ResetPassword pwdReqArgs);


        [Post("/Register/changepassword")]
        [Headers("Content-Type: application/json")]
        Task<JObject> ChangePassword(ChangePasswordRequest changepasswordRequest);
    }

    [Headers("Authorization: Basic")]
    interface IRefitTeamsService
    {
        [Get("/GetAllTenantsByAsync")]
        Task<JObject> GetAllTenantsByEmailId(string emailId);
    }

    [Headers("Authorization: Basic")]
    interface IRefitUnauthenticateduserDeviceDeletionService
    {
        [Get("/Device/GetUserDevicesAsync")]
        Task<JObject> GetUserDevicesList(string userId, int tenantId);

        [Post("/Device/UserDeviceRemoveAsync")]
        Task<JObject> DeleteUserDevices(RemoveDevice removeDeviceRequest, [Header("Abp.TenantId")] string tenantId);
    }
}
