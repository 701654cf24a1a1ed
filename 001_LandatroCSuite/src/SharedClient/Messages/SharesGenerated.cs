/*
 * Signal message without data; Instance provides a shared static object.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SharesGenerated
    {
        public SharesGenerated() { }

        public static SharesGenerated Instance = new SharesGenerated();
    }
}
