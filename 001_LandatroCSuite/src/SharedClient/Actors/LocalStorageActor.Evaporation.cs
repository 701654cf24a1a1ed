/*
 * Deletes chat messages whose self-destruct time has passed from the account's Realm store, then
 * tells the sender when the next deletion is due. EvaporateMessages selects due messages and
 * removes each one inside a single write transaction, along with any media file it has. It also
 * collects the conversation each removed message belonged to. After the write it looks up the
 * earliest timer still pending and replies with a RemainingVaporMessagesAvailable message. It then
 * refreshes the recent-chat entries for the affected conversations, and the readRealmInstance flag
 * is cleared whatever the outcome.
 */
using Akka.Actor;
using Akka.Event;
using Landatro.CSuite.Core.Enums;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.SharedClient.Actors
{
    public partial class LocalStorageActor : ReceiveActor
    {
        /// <summary>
        /// Set while a vapor-message cleanup reads the store.
        /// </summary>
        private bool readRealmInstance;

        private async void EvaporateMessages()
        {
            Realm realm = RealmDatabase.GetInstance(_accountId);
            try
            {
                // Whole seconds since DateTimeOffset's zero point, from integer division of ticks
                // by ticks per second. For example, 25,000,000 ticks becomes 2 seconds.
                var currentTimeSeconds = DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond;
                // Holds one address per conversation touched by the sweep. The Contains check
                // below keeps entries unique, so a group with three removed messages is listed
                // once.
                List<string> usersWithVaporMsgs = new List<string>();
                // Only messages whose countdown has started (sent, delivered or seen) and whose
                // timer is set (greater than zero) and already due are selected.
                IQueryable<Message> vaporMessages = realm.All<Message>()
                    .Where(f => f.EvaporateTime > 0 && f.EvaporateTime <= currentTimeSeconds &&
                    (f._status == (int)MessageStatus.Sent || f._status == (int)MessageStatus.Delivered ||
                    f._status == (int)MessageStatus.Seen));

                // The due query is enumerated inside the transaction, so messages are read and
                // removed in one write.
                await realm.WriteAsync(temprealm =>
                {
                    //removing vapored messages
                    foreach (var item in vaporMessages.AsEnumerable())
                    {
                        // Each due message is fetched again by MessageToken through the
                        // transaction's realm, and that copy is the one removed. A token that no
                        // longer matches anything is skipped.
                        var mainObjects = temprealm.All<Message>()
                                                .Where(f => f.MessageToken == item.MessageToken)
                                                .FirstOrDefault();
                        if (mainObjects != null)
                        {
                            // Only document, image, video and audio messages have a file deleted.
                            // This happens before the record itself is removed.
                            if (mainObjects._type == (int)KeepMsgPattern.Document ||
                               mainObjects._type == (int)KeepMsgPattern.Image ||
                               mainObjects._type == (int)KeepMsgPattern.Video ||
                               mainObjects._type == (int)KeepMsgPattern.Audio)
                            {
                                MessageFileDeleteHelper.DeleteFile(mainObjects);
                            }

                            temprealm.Remove(mainObjects);

                            // A group message is keyed by GroupId. Otherwise the other party is
                            // used: the recipient if this account sent the message, else the
                            // sender.
                            var address = string.IsNullOrEmpty(mainObjects.GroupId) ? (mainObjects.Sender == _accountId ? mainObjects.Recipient : mainObjects.Sender) : mainObjects.GroupId;
                            if (!usersWithVaporMsgs.Contains(address))
                            {
                                usersWithVaporMsgs.Add(address);
                            }

                            // Called once for each removed message, and skipped when no
                            // notification service is set.
                            ActorSystemRefs.NotificationService?.ClearNotification();

                            // remove received msg if parent and child's are removed from db
                            if (!mainObjects.IsReplyMsg && mainObjects._status == (int)MessageStatus.Received)
                            {
                                // Replies are found through a ReplyMessageToken equal to the
                                // removed message's token.
                                var childObjects = temprealm.All<Message>()
                                               .Where(f => f.ReplyMessageToken == mainObjects.MessageToken)
                                               .ToList();

                                foreach (var item1 in childObjects)
                                {
                                    temprealm.Remove(item1);
                                }
                            }
                        }
                    }
                });

                //get remaining vapored messages
                var evaporateMessages = realm.All<Message>()
                    .Where(f => f.EvaporateTime > 0 && (f._status == (int)MessageStatus.Sent ||
                    f._status == (int)MessageStatus.Delivered || f._status == (int)MessageStatus.Seen))
                    .OrderBy(f => f.EvaporateTime).FirstOrDefault();

                // The earliest EvaporateTime among the started, timed messages still stored is
                // when the next sweep is due.
                if (evaporateMessages != null)
                {
                    // The reply carries the earliest pending EvaporateTime so the caller can
                    // schedule the next sweep.
                    Sender.Tell(new RemainingVaporMessagesAvailable(evaporateMessages.EvaporateTime));
                }
                else
                {
                    // A reply without a time means no timed, started messages remain.
                    Sender.Tell(new RemainingVaporMessagesAvailable());
                }

                // Update recent chats after removing user's vapor messages.
                RealmDatabase.UpdateRecents(usersWithVaporMsgs.Distinct().ToList(), _accountId);
            }
            catch (Exception exp)
            {
                // A failure anywhere before the replies is only logged, and no reply is sent.
                Logger.Log(exp, Akka.Event.LogLevel.ErrorLevel, Comman.ErrorAt.DatabaseError, nameof(LocalStorageActor));
            }
            finally
            {
                // Cleared on success and on failure alike, so the flag never stays set after this
                // method ends.
                readRealmInstance = false;
            }
        }
    }
}
