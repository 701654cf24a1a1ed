/*
 * Which flow asked for a one-time code, numbered 0 to 2.
 */
namespace Landatro.CSuite.Core.Entities
{
   public enum OTPRequestFrom
    {
        Invitation,

        ForgotPassword,

        Login
    }
}
