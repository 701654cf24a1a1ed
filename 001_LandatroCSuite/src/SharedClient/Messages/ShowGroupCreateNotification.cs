/*
 * Carries the message to show for a newly created group and the account it belongs to, with the
 * account id given first.
 */
using Landatro.CSuite.SharedClient.Models;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class ShowGroupCreateNotification
    {
        public Models.Message Message { get; private set; }

        public string AccountId { get; private set; }

        public ShowGroupCreateNotification( string accountId, Models.Message msg)
        {
            AccountId = accountId;
            Message = msg;
        }
    }
}
