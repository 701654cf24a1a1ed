/*
 * A data-free request; the static Instance is a shared, reusable object.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class GetAccounts
    {
        public static GetAccounts Instance = new GetAccounts();
    }
}
