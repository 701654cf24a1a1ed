/*
 * Answers account requests from other actors by calling tenant web services. These cover team
 * lookup by e-mail, credential validation, account creation and password setting, password change,
 * and listing or deleting a user's devices. Each handler awaits one service call and replies with
 * a result message, or with a fallback value or Status.Failure when the call throws. The
 * registration and device services are fields shared by all handlers: ValidateAccount,
 * ChangePasswordRequest and GetUserDevicesListRequest rebuild them, while CreateAccount,
 * SetPassword and DeleteSelecetedDevices use whatever instance the constructor or an earlier
 * message left. So a ValidateAccount (or ChangePasswordRequest) must come before CreateAccount and
 * SetPassword.
 */
namespace Landatro.CSuite.SharedClient.Actors
{
    using System;
    using System.Collections.Generic;
    using ESS.ServerClient.Core.Entities;
    using Akka.Actor;
    using Landatro.CSuite.Core.Messages;
    using System.Linq;
    using Landatro.CSuite.SharedClient;
    using Landatro.CSuite.SharedClient.Helpers;
    using Landatro.CSuite.SharedClient.Utility;
    using Landatro.CSuite.SharedClient.Messages;
    using ESS.ServerClient.Core;

    using Newtonsoft.Json;

    using Landatro.CSuite.SharedClient.Models;
    using ESS.ServerClient.Core.Requests;

    using Serilog;

    public class AccountAPIActor : ReceiveActor
    {
        /// <summary>
        /// Built anew by each GetTeams from the URL in that message; the constructor never creates
        /// it.
        /// </summary>
        private ITeamsService teamsService;
        private IRegistrationService registrationService;
        private IDeviceDeletionService deviceDeletionService;
        private AccountSettings accountSettings;
        public string Email { get; set; }
        public string Team { get; set; }
        public string AccountId { get; set; }
        public string DisplayName { get; set; }
        public string OTP { get; set; }
        public bool IsSMSCodeEnabled { get; set; }
        public string AccessToken { get; set; }
        public string DeviceId { get; set; }
        /// <summary>
        /// Holds the tenant list of the latest GetTeams lookup, null included. The catch replies
        /// with it, so a failure sends whatever the latest assignment stored, possibly from an
        /// earlier request, or null.
        /// </summary>
        private List<TenantInfo> _exception;
        private List<UserDevicesList> _devicesException;

        /// <summary>
        /// Services are prebuilt only when an active account exists and its settings give a
        /// non-empty tenant URL; otherwise both stay null until a handler assigns them.
        /// </summary>
        public AccountAPIActor()
        {
            if (!string.IsNullOrEmpty(ActorSystemRefs.ActiveAccount))
            {
                accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);

                if (accountSettings != null && !string.IsNullOrEmpty(accountSettings.TenantURL))
                {
                    registrationService = new RegistrationService(accountSettings.TenantURL);
                    deviceDeletionService = new DeviceDeletionService(accountSettings.TenantURL);
                }
            }
            Ready();
        }

        private void Ready()
        {

            // Replies TeamsList with the tenants found for the e-mail and records that e-mail in
            // Email; a null list sends no reply, so an asker waits until its own timeout.
            ReceiveAsync<GetTeams>(async message =>
                {
                    try
                    {
                        var sender = Context.Sender;
                        this.teamsService = new TeamsService(message.Url);
                        var tenantInfoList = await this.teamsService.GetAllTenantsByEmailId(message.EmailID);
                        _exception = tenantInfoList;
                        if (tenantInfoList != null)
                        {
                            Email = message.EmailID;
                            sender.Tell(new TeamsList(tenantInfoList));
                        }
                    }
                    catch (Exception e)
                    {
                        var sender = Context.Sender;
                        sender.Tell(new TeamsList(_exception));
                    }
                });
            ReceiveAsync<ValidateAccount>( 
                async message =>
                {
                    try
                    {
                        var sender = Context.Sender;
                        // The service is rebuilt on each call so the check targets the tenant URL
                        // given in the message.
                        registrationService = new RegistrationService(message.TenantUrl);
                        // A null user sends no reply.
                        var validatedUser = await this.registrationService.ValidateUser(message.EmailID, message.Password, message.TeamName);
                        if (validatedUser != null)
                        {
                            sender.Tell(new ValidateAccountResult(validatedUser.UserId, validatedUser.UserName, validatedUser.AuthenticateState, validatedUser.ServerUrl, message.TenantUrl));
                        }
                    }
                    catch (Exception e)
                    {
                        var sender = Context.Sender;
                        // Every exception maps to KeyPairMismatch with empty user id, name and
                        // server URL, keeping the tenant URL so the caller can tell which tenant
                        // failed.
                        sender.Tell(new ValidateAccountResult(string.Empty, string.Empty, AuthenticateState.KeyPairMismatch, "", message.TenantUrl));
                    }
                });

            // Deletes the chosen devices for the active account, naming this client's own device
            // id in the request. An empty list sends no reply. The service used is the one from
            // the constructor or the last GetUserDevicesListRequest, whichever was set later.
            ReceiveAsync<DeleteSelecetedDevices>(async message =>
                {
                    var sender = Context.Sender;
                    try
                    {
                        if (message.Devices.Count > 0)
                        {
                            var deviceIds = message.Devices.Select(f => f.DeviceId).ToList();
                            accountSettings = new AccountSettings(ActorSystemRefs.ActiveAccount);
                            // TenantID is stored as text and converted: "42" gives 42, a null
                            // string gives 0, and non-numeric text throws FormatException, which
                            // replies false.
                            var req = new RemoveDevice(ActorSystemRefs.ActiveAccount, accountSettings.DeviceId, deviceIds, Convert.ToInt32(accountSettings.TenantID));
                            var stateList = await this.deviceDeletionService.DeleteUserDevices(req);
                            // Replies with whatever the service returns, while a failure replies
                            // the bool false, so askers must handle both shapes.
                            sender.Tell(stateList);
                        }
                    }
                    catch (Exception e)
                    {
                        sender.Tell(false);
                    }
                });

            ReceiveAsync<GetUserDevicesListRequest>(async message =>
                {
                    try
                    {
                        var sender = Context.Sender;
                        // Read for the asked account each time: the active account of an earlier
                        // call may have been switched or deleted.
                        accountSettings = new AccountSettings(message.UserId);
                        // This rebuilt service replaces the one DeleteSelecetedDevices will use
                        // next.
                        deviceDeletionService = new DeviceDeletionService(accountSettings.TenantURL);
                        var result = await deviceDeletionService.GetUserDevicesList(message.UserId, Convert.ToInt32(message.TenantId));
                        // A null list sends no reply.
                        if (result != null)
                        {
                            sender.Tell(result);
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure replies with the exception; Sender is read after the await,
                        // unlike the captured one above.
                        Sender.Tell(new Status.Failure(e));
                    }
                });

            ReceiveAsync<ChangePasswordRequest>(async message =>
            {
                try
                {
                    // Read each time: the account of an earlier call may have been switched or deleted.
                    {
                        accountSettings = new AccountSettings( ActorSystemRefs.ActiveAccount );
                    }

                    // The rebuilt service also becomes the one CreateAccount and SetPassword use
                    // next.
                    registrationService = new RegistrationService( accountSettings.TenantURL );
                    var result = await registrationService.ChangePassword( message );
                    
                    Sender.Tell( result );
                }
                catch( Exception e )
                {
                    // A failure replies Error, which callers show as a failed request.
                    Sender.Tell( ChangePasswordResponse.Error );
                }
            } );

            // Both go to the service of the last ValidateAccount; a failure (no service yet
            // included) reaches the asker as the exception.
            ReceiveAsync<CreateAccount>(async message =>
            {
                var sender = Context.Sender;
                try
                {
                    var response = await registrationService.CreateAccount(message.FirstName, message.LastName, message.Password);
                    // No token exists at this point, so AuthToken is null; the user id and status
                    // come from the server response.
                    sender.Tell(new ValidateCreateAccountResult(response.AspNetUserID, null, response.AccountStatus));
                }
                catch (Exception e)
                {
                    sender.Tell(new Status.Failure(e));
                }
            });

            ReceiveAsync<SetPassword>(async message =>
            {
                var sender = Context.Sender;
                try
                {
                    // The service result is passed back unchanged.
                    sender.Tell(await registrationService.SetPassword(message.Password));
                }
                catch (Exception e)
                {
                    sender.Tell(new Status.Failure(e));
                }
            });
        }
    }

    /// <summary>
    /// Reply to ValidateAccount with read-only values; the constructor takes serverUrl before
    /// tenantUrl, the reverse of the property order, so arguments must be passed in that order.
    /// </summary>
    public class ValidateAccountResult
    {
        public string UserID { get; private set; }
        public string UserName { get; private set; }
        public AuthenticateState AuthState { get; private set; }
        public string TenantUrl { get; private set; }
        public string ServerUrl { get; private set; }
        public ValidateAccountResult(string userid, string userName, AuthenticateState authState, string serverUrl, string tenantUrl)
        {
            this.UserID = userid;
            this.UserName = userName;
            this.AuthState = authState;
            this.ServerUrl = serverUrl;
            this.TenantUrl = tenantUrl;
        }
    }

    /// <summary>
    /// Reply to CreateAccount; where this file builds it, AuthToken is always null.
    /// </summary>
    public class ValidateCreateAccountResult
    {
        public string AspNetUserID { get; set; }
        public string AuthToken { get; set; }
        public CreateAccountStatus AccountStatus { get; set; }

        public ValidateCreateAccountResult(string aspNetUserId, string authToken, CreateAccountStatus accountStatus)
        {
            this.AspNetUserID = aspNetUserId;
            this.AuthToken = authToken;
            this.AccountStatus = accountStatus;
        }
    }
}
