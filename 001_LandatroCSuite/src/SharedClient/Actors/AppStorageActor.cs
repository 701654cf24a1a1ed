/*
 * Stores and removes account records in the local Realm database and answers account queries,
 * replying to the sender of each message. Each handler opens the database named by realmName
 * itself, so the actor keeps no state of its own between messages. Every reply carries the account
 * id, which lets a caller match a response to its request.
 */
using Akka.Actor;

using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;

using Realms;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class AppStorageActor : ReceiveActor
    {
        const string realmName = "landatrocs";

        public AppStorageActor()
        {
            Ready();
        }

        void Ready()
        {
            Receive<AddAccount>(message =>
            {
                try
                {
                    // Any exception from opening the database or from the write, including one
                    // thrown by Add with update set to false, is caught and reported as Failed
                    // instead of stopping the actor.
                    var realm = RealmDatabase.GetInstance(realmName);
                    realm.Write(() =>
                    {
                        var account = new Account { Id = message.Id, Name = message.Name };
                        realm.Add(account, update: false);
                    });
                    Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.Added, message.Id));
                }
                catch (Exception)
                {
                    Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.Failed, message.Id));
                }

            });

            Receive<GetAccounts>(message =>
            {
                var realm = RealmDatabase.GetInstance(realmName);
                IQueryable<Account> results = realm.All<Account>();
                // Maps account id to name; if an id appears twice, the later name wins, and an
                // empty store yields an empty dictionary.
                Dictionary<string, string> accounts = new Dictionary<string, string>();
                if (results != null)
                {
                    foreach (var r in results)
                    {
                        accounts[r.Id] = r.Name;
                    }
                }
                Sender.Tell(new Accounts(accounts));
            });

            Receive<RemoveAccount>(message =>
            {
                try
                {
                    var realm = RealmDatabase.GetInstance(realmName);
                    // First throws when no account has the id, so a missing account reaches the
                    // catch block and is reported as NotFound, the same reply that a failed delete
                    // gets.
                    var accountToDelete = realm.All<Account>()?.First(b => b.Id == message.Id);
                    if (accountToDelete != null)
                    {
                        using (Transaction transaction = realm.BeginWrite())
                        {
                            realm.Remove(accountToDelete);
                            transaction.Commit();
                        }

                        Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.Removed, message.Id));
                        return;
                    }
                    Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.NotFound, message.Id));
                }
                catch (Exception)
                {
                    Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.NotFound, message.Id));
                }
            });
        }
    }
}
