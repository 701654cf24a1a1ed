/*
 * Turns a CreateAccount command from its view model into a request to the account API actor. It
 * then either records the new user as the active account and moves to the photo page, or writes an
 * error into the view model. The view model supplies every input field and gets ErrorMessage and
 * IsBusy back; shared references come from ActorSystemRefs and AppSettings.Instance. Commands are
 * handled with ReceiveAsync, so the actor takes no further message until the awaited Ask finishes.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.ViewModels;
using Landatro.CSuite.SharedClient.Actors;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class CreateAccountViewActor : ReceiveActor
    {
        private readonly CreateAccountViewModel _viewModel;

        public CreateAccountViewActor(CreateAccountViewModel viewModel)
        {
            _viewModel = viewModel;
            // Only the CreateAccount value of the command enum does work; any other value reaches
            // the default branch and is ignored.
            ReceiveAsync<CreateAccountViewActorCommands>(async (message) =>
            {
                switch (message)
                {
                    case CreateAccountViewActorCommands.CreateAccount:
                        try
                        {
                            // Ask is sent without an explicit timeout. The reply is cast to
                            // ValidateCreateAccountResult on the next line, so a reply of another
                            // type throws InvalidCastException and reaches the general catch.
                            var createAccountMessage = await ActorSystemRefs.AccountAPIActor.Ask(new CreateAccount(_viewModel.FirstName,
                                                                                _viewModel.LastName,
                                                                                _viewModel.Password));

                            var registrationResult = (ValidateCreateAccountResult)createAccountMessage;
                            // Only the Success and Failed statuses are handled; any other status
                            // leaves ErrorMessage and IsBusy unchanged.
                            if (registrationResult.AccountStatus == CreateAccountStatus.Success)
                            {

                                // Settings are keyed by the AspNetUserID the API returned.
                                // DisplayName joins the first and last name with no separator, so
                                // "First" and "Last" give "FirstLast".
                                AccountSettings accountSettings = new AccountSettings(registrationResult.AspNetUserID);
                                accountSettings.AccessToken = _viewModel.Password;
                                // A fresh GUID string becomes the device ID, and the same value is
                                // passed to AddAccount below.
                                accountSettings.DeviceId = Guid.NewGuid().ToString();
                                accountSettings.RefreshToken = "12345";
                                accountSettings.TenantID = _viewModel.TeamOrganization;
                                accountSettings.TenantName = _viewModel.Team;
                                accountSettings.URL = _viewModel.RegistrationUrl;
                                accountSettings.DisplayName = _viewModel.FirstName + _viewModel.LastName;
                                // ActiveAccount is process-wide state. ShredModeViewActor reads it
                                // once when constructed, so actors created after this line see the
                                // new user.
                                ActorSystemRefs.ActiveAccount = registrationResult.AspNetUserID;
                                accountSettings.Password = viewModel.Password;
                                accountSettings.Email = _viewModel.Email;
                                accountSettings.IsCallRatingEnabled = true;
                                // Tell does not wait, so navigation below can run before the
                                // storage actor has recorded the account.
                                ActorSystemRefs.AppStorageActor.Tell(new AddAccount(registrationResult.AspNetUserID, accountSettings.TenantName, accountSettings.DeviceId));
                                AppSettings.Instance.LastActiveAccount = registrationResult.AspNetUserID;
                                accountSettings.IsAccountCreated = true;
                                ActorSystemRefs.Navigation.NavigateTo(nameof(ViewModels.TakePhotoPage));
                            }
                            else if (registrationResult.AccountStatus == CreateAccountStatus.Failed)
                            {
                                _viewModel.ErrorMessage = "Account Creation Failed,Please try again.";
                                _viewModel.IsBusy = false;
                            }
                        }
                        catch (UserRegistrationException ex)
                        {
                            // Every registration status produces the same message, and IsBusy is
                            // cleared after the switch whatever the status.
                            switch (ex.Status)
                            {
                                case UserRegistrationStatus.InternalServerError:
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    break;
                                case UserRegistrationStatus.NotFound:
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    break;
                                case UserRegistrationStatus.UnKnownException:
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    break;
                                case UserRegistrationStatus.TimeOut:
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    break;
                                default:
                                    _viewModel.IsBusy = false;
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    break;
                            }
                            _viewModel.IsBusy = false;
                        }
                        catch (Exception)
                        {
                            // Any other failure, such as a faulted Ask or a failed cast of the
                            // reply, gets the same generic message.
                            _viewModel.ErrorMessage = "Something went wrong, Please try again";
                            _viewModel.IsBusy = false;
                        }
                        break;
                    default:
                        break;
                }
            });
        }
    }
}
