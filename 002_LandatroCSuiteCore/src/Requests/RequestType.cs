/*
 * Delivery mode of a request, numbered 0 to 4.
 */
namespace Landatro.CSuite.Core.Requests
{
    public enum RequestType
    {
        InstantDelivery,

        ReliableDelivery,

        ServerRequest,

        ClientRequest,

        Group
    }
}
