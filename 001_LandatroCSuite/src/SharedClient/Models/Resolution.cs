/*
 * Width and height pair that round-trips through a "width,height" string.
 */
using System;

namespace Landatro.CSuite.SharedClient.Models
{
    public class Resolution
    {
        /// <summary>
        /// For example, "1280,720" gives Width 1280 and Height 720; without a comma, values[1]
        /// throws IndexOutOfRangeException, a non-numeric part throws FormatException, and parts
        /// after the second are ignored.
        /// </summary>
        public Resolution(string resol)
        {
            var values = resol.Split(',');
            this.Width = Convert.ToInt32(values[0]);
            this.Height = Convert.ToInt32(values[1]);
        }

        public Resolution()
        {
        }

        public int Width { get; set; }

        public int Height { get; set; }

        public override string ToString()
        {
            return $"{Width},{Height}";
        }
    }
}
