/*
 * Sends the new password from ResetPasswordViewModel to the account API actor. On a true reply it
 * builds AccountSettings for the view model's UserId, makes that user the active account,
 * registers it with the storage actor and navigates to the photo page. A false reply or any
 * exception writes a message into ErrorMessage and clears IsBusy. ReceiveAsync keeps the mailbox
 * paused until the awaited Ask completes, so commands are handled one at a time.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;


namespace Landatro.CSuite.SharedClient.UIViewActors
{
    public class ResetPasswordViewActor : ReceiveActor
    {
        private readonly ResetPasswordViewModel _viewModel;

        public ResetPasswordViewActor(ResetPasswordViewModel viewModel)
        {
            _viewModel = viewModel;

            // Only SetPassword does work; other command values reach the default branch.
            ReceiveAsync<ResetPasswordViewActorCommands>(async (message) =>
            {
                switch (message)
                {
                    case ResetPasswordViewActorCommands.SetPassword:

                        try
                        {
                            var passwordSettingsMessage = await ActorSystemRefs.AccountAPIActor.Ask(new SetPassword(_viewModel.Password));
                            // The reply must be a boxed bool. Anything else, including null, makes
                            // this cast throw, and the general catch reports it.
                            var passwordRestResult = (bool)passwordSettingsMessage;
                            if (passwordRestResult)
                            {
                                // Unlike account creation, the user ID, team, URL and full name
                                // all come from the view model rather than from the API reply.
                                AccountSettings accountSettings = new AccountSettings(_viewModel.UserId);
                                accountSettings.AccessToken = _viewModel.Password;
                                // A fresh GUID string for each reset becomes the device ID sent
                                // with AddAccount.
                                accountSettings.DeviceId = Guid.NewGuid().ToString();
                                accountSettings.RefreshToken = "12345";
                                accountSettings.TenantID = _viewModel.TeamOrganization;
                                accountSettings.TenantName = _viewModel.Team;
                                accountSettings.URL = _viewModel.RegistrationUrl;
                                accountSettings.DisplayName = _viewModel.FullName;
                                accountSettings.Password = _viewModel.Password;
                                accountSettings.IsCallRatingEnabled = true;
                                // ActiveAccount is shared process-wide. ShredModeViewActor reads
                                // it once when constructed, so actors made after this line see
                                // this user.
                                ActorSystemRefs.ActiveAccount = _viewModel.UserId;
                                // Tell does not wait for the storage actor, so the navigation
                                // below may run before the account is recorded.
                                ActorSystemRefs.AppStorageActor.Tell(new AddAccount(_viewModel.UserId, accountSettings.TenantName, accountSettings.DeviceId));
                                AppSettings.Instance.LastActiveAccount = _viewModel.UserId;
                                accountSettings.IsAccountCreated = true;
                                accountSettings.Email = _viewModel.Email;
                                ActorSystemRefs.Navigation.NavigateTo(nameof(ViewModels.TakePhotoPage));

                            }
                            else
                            {
                                // A false reply does not navigate; it leaves a retry message and
                                // ends the busy state.
                                _viewModel.ErrorMessage = "Password not set, Please try again";
                                _viewModel.IsBusy = false;
                            }
                        }
                        catch (UserRegistrationException ex)
                        {                            
                            // All statuses yield the same message, and IsBusy is cleared after the
                            // switch regardless of status.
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
                                    _viewModel.ErrorMessage = "Something went wrong, Please try again";
                                    _viewModel.IsBusy = false;
                                    break;
                            }
                            _viewModel.IsBusy = false;
                        }
                        catch (Exception)
                        {
                            // Other failures, such as a faulted Ask or a failed cast, get the same
                            // generic message.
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
