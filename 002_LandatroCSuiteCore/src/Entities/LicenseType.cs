/*
 * Kind of license, with explicit codes 0 to 2 where None is the default.
 */
namespace Landatro.CSuite.Core.Entities
{
  public enum  LicenseType
    {
        None=0,
        Trail=1,
        Paid=2
    }
}
