/*
 * Device platform, numbered 0 to 3. Android is 0 and the default.
 */
namespace Landatro.CSuite.Core.Enums
{
    public enum Platform
    {
        Android,

        iOS,

        Desktop,

        Web
    }
}
