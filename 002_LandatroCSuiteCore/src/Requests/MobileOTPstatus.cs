/*
 * Mobile code state: Sent is 0, Verified is 1.
 */
namespace Landatro.CSuite.Core.Requests
{
    public enum MobileOTPstatus
    {
        Sent,

        Verified
    }
}
