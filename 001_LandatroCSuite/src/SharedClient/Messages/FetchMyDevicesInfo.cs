/*
 * A data-free request type with only an empty public constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class FetchMyDevicesInfo
    {
        public FetchMyDevicesInfo()
        {
        }
    }
}
