/*
 * Sign-up identity type: Email is 0, Mobile is 1.
 */
namespace Landatro.CSuite.Core
{
    public enum SignUpIdentity
    {
        Email,

        Mobile
    }
}
