/*
 * Holds a width and height and converts them to and from comma-separated text such as "1920,1080".
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class FileResolution
    {
        public FileResolution(String resol)
        {
            // Only the first two parts are read, so "1,2,3" gives 1 by 2. Fewer parts throw
            // IndexOutOfRangeException, and non-numeric parts throw FormatException.
            var c = resol.Split(',');
            this.Width = Convert.ToInt32(c[0]);
            this.Height = Convert.ToInt32(c[1]);
        }
        public FileResolution() { }
        public int Width { get; set; }
        public int Height { get; set; }

        public override String ToString()
        {
            return this.Width.ToString() + "," + this.Height.ToString();
        }
    }
}
