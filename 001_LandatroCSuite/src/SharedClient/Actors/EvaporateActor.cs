/*
 * Drives timed deletion of vapor messages and scheduled shredding for one account by sending
 * requests to the sibling localstorage actor. On start, the actor queues a deletion request to
 * itself, which it forwards to local storage. A RemainingVaporMessagesAvailable message either
 * schedules the next deletion at its time or, when that time is 0, subscribes for newly added
 * vapor messages. NewVaporMessageAdded schedules its own deletion and ends that subscription, and
 * shredding runs on a separate timer started by ScheduleForNextShredMessages.
 */
using System;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Serilog;

namespace Landatro.CSuite.SharedClient.Actors
{
    public class EvaporateActor : ReceiveActor
    {
        private AccountSettings accountSettings;

        public EvaporateActor(string accountId)
        {
            accountSettings = new AccountSettings(accountId);

            Self.Tell(DeleteEvaporateMessages.Instance);
            Ready();
        }

        private void Ready()
        {
            Receive<object>(obj =>
            {
                // Messages are matched by their simple type name, so any type with a listed name
                // is handled and anything else is ignored without an error.
                switch (obj.GetType().Name)
                {
                    case nameof(DeleteEvaporateMessages):
                        Context.ActorSelection("../localstorage").Tell(new DeleteEvaporateMessages());
                        break;

                    case nameof(NewVaporMessageAdded):
                        ScheduleVaporMessageForDeletion(((NewVaporMessageAdded)obj).NewVaporMessageTime);
                        Context.ActorSelection("../localstorage").Tell(new UnsubscribeFromVaporMessages(Context.Self));
                        break;

                    case nameof(RemainingVaporMessagesAvailable):
                        var recentVaporMessageTime = ((RemainingVaporMessagesAvailable)obj).RecentVaporMessageTime;
                        if (recentVaporMessageTime == 0)
                        {
                            Context.ActorSelection("../localstorage").Tell(new SubscribeToVaporMessages(Context.Self));
                        }
                        else
                        {
                            ScheduleVaporMessageForDeletion(recentVaporMessageTime);
                        }
                        break;

                    case nameof(ScheduleForNextShredMessages):
                        var shreddedMessages = obj as ScheduleForNextShredMessages;
                        ScheduleShredMessageForDeletion(shreddedMessages.ShredInterval);
                        break;

                    case nameof(DeleteShreddedMessages):
                        Context.ActorSelection("../localstorage").Tell(obj);
                        break;
                }
            });
        }

        /// <summary>
        /// seconds is an absolute Unix-like time in seconds compared with UtcNow ticks divided into
        /// seconds; times already due are deleted at once.
        /// </summary>
        private void ScheduleVaporMessageForDeletion(long seconds)
        {
            // For example, a message due at 1,000,060 seconds with now at 1,000,000 gives a
            // 60-second delay, after which DeleteEvaporateMessages arrives and is forwarded to
            // local storage.
            var time = TimeSpan.FromSeconds(seconds - DateTimeOffset.UtcNow.Ticks / TimeSpan.TicksPerSecond);
            if (time.Ticks > 0)
            {
                ActorSystemRefs.System.Scheduler.ScheduleTellOnce(time, Context.Self, new DeleteEvaporateMessages(), Context.Self);
            }
            else
            {
                Context.Self.Tell(new DeleteEvaporateMessages());
            }
        }

        private void ScheduleShredMessageForDeletion(int days)
        {
            // A zero or negative interval schedules nothing. The cutoff date is computed here from
            // MessagesShredDays, not when the timer fires.
            var time = TimeSpan.FromDays(days);
            if (time.Ticks > 0)
            {
                // When it arrives, DeleteShreddedMessages goes on to local storage, which hands it
                // to the shred screen's actor.
                ActorSystemRefs.System.Scheduler.ScheduleTellOnce(time, Context.Self, new DeleteShreddedMessages(DateTimeOffset.UtcNow.AddDays(accountSettings.MessagesShredDays)), Context.Self);
            }
        }
    }
}
