/*
 * Request error codes with implicit numbering from Success at 0 to UserLastSeenNotFound at 33.
 * Inserting a member anywhere above the aliases shifts every later code.
 */
namespace Landatro.CSuite.Core.Requests
{
    public enum Errors
    {
        Success,

        AccessTokenExpired,

        ServerOnMaintenance,

        OperationIsNotPermitted,

        AutheniticationRequired,

        YouAreNotParticipantOfThatGroup,

        SendMessage_ReceiversNotFound,

        SendMessage_ProvideKeysForTheseDevices,

        SendMessage_ReceiverAndSenderAreSame,

        KickParticipants_OnlyAdminCanKickParticipants,

        AddParticipants_OnlyAdminCanAddParticipants,

        MakeAdmin_OnlyAdminCanMakeAsAdmin,

        DeviceRegistrationRequired,

        TimeOut,

        GroupNotFoundInTheServer,

        SessionNotExist,

        InternalSereverError,

        ThereIsNoAurthorizedUsers,

        YouAreNotAuthorized,

        NotAllowedNulls,

        UserLicenceExpired,

        DevicesLimitReached,

        OwnerCanDeleteTheGroup,

        DeviceAlreadyRemoved,

        UserNotfoundInTheServer,

        TrackIdNotFoundIntheServer,

        SetOrRemoveAvatar_OnlyAdminCanSetOrRemove,

        UserDeviceRemoved,

        UserRemoved,

        AccountLicenseReached,

        PreviousSessionNotClosed,

        DeviceDeleted,

        IncorrectResponse,

        UserLastSeenNotFound,

        /// <summary>
        /// Six aliases all equal Success (0), so any of them tests true for a successful result.
        /// </summary>
        None = Success,

        NONE = Success,

        NoError = Success,

        NO_ERR = Success,

        OK = Success,

        Ok = Success,

        /// <summary>
        /// MaximumNoOfDevicesReached equals DevicesLimitReached (21), and ServerError equals
        /// InternalSereverError (16).
        /// </summary>
        MaximumNoOfDevicesReached = DevicesLimitReached,

        ServerError = InternalSereverError
    }
}
