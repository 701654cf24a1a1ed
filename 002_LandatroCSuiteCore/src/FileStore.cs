/*
 * Where a file is stored, numbered 0 to 2, with Internal as the default.
 */
namespace Landatro.CSuite.Core
{
    public enum FileStore
    {
        Internal,

        External,

        Cloud
    }
}
