/*
 * Empty signal message; the static Instance lets senders reuse one object.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class ClearIAXInstance
    {
        public ClearIAXInstance() { }

        public static ClearIAXInstance Instance = new ClearIAXInstance();
    }
}
