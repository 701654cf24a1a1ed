/*
 * Holds a version string and a message about an available update.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class LandatroUpdateInfo
    {
        public String Version { get; set; }

        public String Message { get; set; }
    }
}
