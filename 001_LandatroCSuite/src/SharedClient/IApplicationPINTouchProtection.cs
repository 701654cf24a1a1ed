/*
 * Declares one parameterless void method, so implementers report any outcome only through side
 * effects.
 */
namespace Landatro.CSuite.SharedClient
{
    public interface IApplicationPINTouchProtection
    {
        void CheckPINTouchProtectionEnable();
    }
}
