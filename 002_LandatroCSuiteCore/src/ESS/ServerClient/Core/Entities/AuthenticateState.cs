/*
 * Result of a sign-in attempt, with explicit codes 0 to 13 for each distinct outcome. The names
 * from Success onward are aliases that share those codes, so Success, ValidUser and Authorized are
 * all 1.
 */
namespace ESS.ServerClient.Core.Entities
{
    public enum AuthenticateState
    {
        NotAuthorized = 0,

        Authorized = 1,

        UserEmailIsNotConfirmed = 2,

        InvalidUserNameOrEmailAddress = 3,

        InvalidPassword = 4,

        UserIsNotActive = 5,

        InvalidTenancyName = 6,

        TenantIsNotActive = 7,

        LockedOut = 8,

        Failed = 9,

        TrailExpired = 10,

        LicenseExpired =11,

        InternetConnection = 12,

        KeyPairMismatch = 13,

        /// <summary>
        /// An alias has no value of its own, so two aliases of one code cannot be separate case
        /// labels in one switch, and ToString on a shared code may print any of its names.
        /// </summary>
        Success = Authorized,

        ValidUser = Authorized,

        InValidUser = NotAuthorized,

        EmailIdNotConfirmed = UserEmailIsNotConfirmed,

        InactivePendingEmailConfirm = UserEmailIsNotConfirmed,

        InvalidEmailId = InvalidUserNameOrEmailAddress,

        InvalidCredentails = InvalidPassword,

        UserNameOrPasswordInvalid = InvalidPassword,

        NotIsActiveUser = UserIsNotActive,

        InactivePendingApproval = UserIsNotActive,

        TenentIDIsInvalid = InvalidTenancyName,

        AccountBlocked = LockedOut
    }

}
