/*
 * Carries account requests and their outcome between actors: AddAccount and RemoveAccount name an
 * account by id, and AccountUpdateResponse reports an AccountsUpdateStatus together with the
 * affected user id. Every value is set once in a constructor and exposed through a get-only
 * property.
 */
using Landatro.CSuite.Core;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class AddAccount
    {
        public string Id { get; }
        public string Name { get; }
        public string DeviceId { get; }
        public AddAccount(string id, string name,string deviceid)
        {
            Id = id;
            Name = name;
            DeviceId = deviceid;
        }
    }

    public class AccountUpdateResponse
    {
        public AccountsUpdateStatus Status { get; }

        public string UserId { get; } = null;
        public AccountUpdateResponse(AccountsUpdateStatus status, string userId)
        {
            Status = status;
            UserId = userId;
        }
    }
    
    public class RemoveAccount
    {
        public string Id { get; }
        public RemoveAccount(string id)
        {
            Id = id;
        }
    }


}
