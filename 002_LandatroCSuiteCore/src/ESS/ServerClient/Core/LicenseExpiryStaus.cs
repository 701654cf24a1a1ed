/*
 * License phase with explicit codes 0 to 3, where None is the default.
 */
namespace ESS.ServerClient.Core
{
   public enum LicenseExpiryStaus
    {
        None=0,
        FreeTrail=1,
        Subscription=2,
        GracePeriod=3
    }
}
