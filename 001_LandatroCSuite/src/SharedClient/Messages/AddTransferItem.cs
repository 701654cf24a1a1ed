/*
 * Pairs an account name with a TransferHistory record; the get-only properties are set once by the
 * constructor.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class AddTransferItem
    {
        public string Account { get; }
        public TransferHistory TransferHistory { get; }

        public AddTransferItem(string _account, TransferHistory _TransferHistory)
        {
            Account = _account;
            TransferHistory = _TransferHistory;
        }
    }
}
