/*
 * Holds image source paths, an index into them and the selected image path.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Models
{
    public class FullViewImageDetails
    {
        public List<string> ImageSouceFiles { get; set; }
        public int Imageindex { get; set; }
        public string SelectedImagePath { get; set; }
    }
}
