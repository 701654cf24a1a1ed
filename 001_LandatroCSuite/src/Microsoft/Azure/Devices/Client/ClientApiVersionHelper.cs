/*
 * Holds the API version string and the "api-version=" query fragment built from it at compile
 * time.
 */
namespace Microsoft.Azure.Devices.Client
{
    public class ClientApiVersionHelper
    {
        const string ApiVersionQueryPrefix = "api-version=";
        const string ApiVersionOct2017 = "2017-10-22";

        public const string ApiVersionString = ApiVersionOct2017;
        public const string ApiVersionQueryString = ApiVersionQueryPrefix + ApiVersionString;
    }
}
