/*
 * One-time-code check result. Failed is 0, so an unset value counts as failure.
 */
namespace Landatro.CSuite.Core.Entities
{
   public enum UserOTPValidate
    {
        Failed = 0,

        SuccessNewUser = 1,

        SccessExistingUser = 2
    }
}
