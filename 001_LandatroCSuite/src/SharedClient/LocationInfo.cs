/*
 * Holds a latitude and longitude pair together with two boolean flags, as public fields.
 */
namespace Landatro.CSuite.SharedClient
{
    public class LocationInfo
    {
        public bool IsReceiver;
        public bool IsVapor;
        public double Longitude;
        public double Latitude;
    }
}
