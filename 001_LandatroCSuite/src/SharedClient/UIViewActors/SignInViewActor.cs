/*
 * Signs a user in from the email, password, tenant and registration URL held in the view model. It
 * asks the account API actor to validate these and branches on the returned authentication state.
 * A known account whose shares exist goes to the dashboard. A first sign-in fills a new
 * AccountSettings, registers the account with app storage and goes to the photo step. Every
 * failure, including a timeout or exception, becomes a message in UserRegistrationException, and
 * IsBusy is cleared so the form can be used again.
 */
using Akka.Actor;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;
using System;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class SignInViewActor : ReceiveActor
    {
        private readonly SignInViewModel _viewModel;
        bool status = false;
        public SignInViewActor(SignInViewModel viewModel)
        {
            _viewModel = viewModel;
            // ReceiveAsync keeps further commands waiting while the Ask is pending. A second
            // SignIn sent during that time is handled only after the first one finishes.
            ReceiveAsync<SignInViewActorCommands>(async message =>
            {
                switch (message)
                {
                    case SignInViewActorCommands.SignIn:
                        try
                        {
                            // Ask waits up to 60 seconds for the reply. On timeout it throws, and
                            // a reply of another type makes the cast throw; both cases reach the
                            // general catch below.
                            var result = (ValidateAccountResult) await ActorSystemRefs.AccountAPIActor.Ask(
                                new ValidateAccount(_viewModel.Email, _viewModel.Password, _viewModel.TenantId, _viewModel.RegistrationUrl),
                                TimeSpan.FromSeconds(60));

                            // Only the states listed here are handled. Any other state changes
                            // nothing, and IsBusy keeps its current value.
                            switch (result.AuthState)
                            {

                                case ESS.ServerClient.Core.Entities.AuthenticateState.ValidUser:
                                    // The settings are looked up by the returned user ID, and
                                    // IsSharesGenerated decides between the returning-user and
                                    // first-sign-in paths.
                                    var accSettings = new AccountSettings(result.UserID);
                                    if (accSettings.IsSharesGenerated)
                                    {
                                        // The returning-user path clears IsLogoutOrRelogin and
                                        // navigates without resetting IsBusy.
                                        accSettings.IsLogoutOrRelogin = false;
                                        ActorSystemRefs.Navigation.NavigateTo("DashboardPage");
                                    }
                                    else
                                    {
                                        // The account actors are initialized before any settings
                                        // are written or the account is added to storage.
                                        ActorSystemRefs.InitializeAccountActors();
                                        accSettings.AccessToken = _viewModel.Password;
                                        accSettings.Email = _viewModel.Email;
                                        // A new GUID is created each time this path runs. The same
                                        // value is sent to storage in AddAccount, so the two
                                        // always match.
                                        accSettings.DeviceId = Guid.NewGuid().ToString();
                                        accSettings.RefreshToken = "12345";
                                        accSettings.TenantID = _viewModel.TenantId;
                                        accSettings.TenantName = _viewModel.TenantName;
                                        accSettings.URL = result.ServerUrl;
                                        accSettings.DisplayName = result.UserName;
                                        // ActiveAccount and LastActiveAccount are both set to the
                                        // new user ID, so later code treats this account as the
                                        // current one.
                                        ActorSystemRefs.ActiveAccount = result.UserID;
                                        accSettings.Password = _viewModel.Password;
                                        accSettings.IsCallRatingEnabled = true;
                                        accSettings.Version = SharedUtils.AppVersion;
                                        // Tell does not wait, so navigation goes ahead without
                                        // confirmation that storage recorded the account.
                                        ActorSystemRefs.AppStorageActor.Tell(new AddAccount(result.UserID, accSettings.TenantName, accSettings.DeviceId));
                                        AppSettings.Instance.LastActiveAccount = result.UserID;
                                        // IsAccountCreated is set only after every other field has
                                        // been assigned.
                                        accSettings.IsAccountCreated = true;
                                        accSettings.TenantURL = result.TenantUrl;
                                        ActorSystemRefs.Navigation.NavigateTo("TakePhotoPage");
                                    }
                                    break;

                                // Each rejected state shows its own message and clears IsBusy, and
                                // the user stays on the sign-in page.
                                case ESS.ServerClient.Core.Entities.AuthenticateState.InValidUser:
                                    _viewModel.UserRegistrationException = "UnAuthorized";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.InvalidCredentails:
                                    _viewModel.UserRegistrationException = "You have entered invalid password, please try again";
                                    _viewModel.IsBusy = false;
                                    break;

                                case ESS.ServerClient.Core.Entities.AuthenticateState.TenentIDIsInvalid:
                                    _viewModel.UserRegistrationException = "You are not a valid tenant user";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.InvalidEmailId:
                                    _viewModel.UserRegistrationException = "You have entered invalid email address";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.AccountBlocked:
                                    _viewModel.UserRegistrationException = "Your login attempts failed more than 3 times,please contact your admin to unlock your account";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.TenantIsNotActive:
                                    _viewModel.UserRegistrationException = "Your tenant is not active,please contact your admin";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.EmailIdNotConfirmed:
                                    _viewModel.UserRegistrationException = "Your emailid is not confirmed,please confirm your email and try again";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.NotIsActiveUser:
                                    _viewModel.UserRegistrationException = "You are not an active user,please contact your admin to make active user";
                                    _viewModel.IsBusy = false;
                                    break;
                                case ESS.ServerClient.Core.Entities.AuthenticateState.InternetConnection:
                                    _viewModel.UserRegistrationException = "Network error,please try again after sometime";
                                    _viewModel.IsBusy = false;
                                    break;
                            }
                        }
                        catch (UserRegistrationException)
                        {
                            _viewModel.UserRegistrationException = "Something went wrong, please try again";
                            _viewModel.IsBusy = false;
                        }
                        catch (Exception)
                        {
                            _viewModel.UserRegistrationException = "Something went wrong, please try again";
                            _viewModel.IsBusy = false;
                        }
                        break;

                }
            });
        }
    }
}
