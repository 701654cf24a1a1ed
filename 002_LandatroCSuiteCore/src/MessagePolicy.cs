/*
 * Message handling rules that can be combined.
 */
using System;

namespace Landatro.CSuite.Core
{
    /// <summary>
    /// Normal is 0, Evaporate is 1 and RestrictCopy is 2, so Evaporate|RestrictCopy is 3.
    /// </summary>
    [Flags]
    public enum MessagePolicy
    {
        Normal,
        Evaporate,
        RestrictCopy
    }
}
