/*
 * Connection states; Connected is 0 and the rest count up from 1.
 */
namespace Landatro.CSuite.SharedClient.Models
{
    public enum ConnectionState
    {
        Connected = 0,
        Disconnected,
        Error,
        Reconnecting,
        Slow,
        Changing,
        Reconnected
    }
}
