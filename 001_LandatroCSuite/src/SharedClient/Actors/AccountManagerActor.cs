/*
 * Owns one child AccountActor per account, named by the account id, and routes incoming messages
 * to the children by the message's simple type name. Network, custom status, subscription and
 * VoIP-init messages go to every account that has a child. Call logs, jingle, protocol and kill
 * messages go to the child whose id they carry. Anything unmatched goes to the child of the active
 * account. Adding, removing and switching accounts update the account map, the child map and the
 * active id, which is mirrored in AppSettings and in the static ActorSystemRefs.ActiveAccount that
 * other actors read. Subscribers are remembered so each child created later receives the same
 * SubscribeToMessages.
 */
namespace Landatro.CSuite.SharedClient.Actors
{
    using System.Collections.Generic;

    using Akka.Actor;

    using Landatro.CSuite.SharedClient.Messages;
    using Landatro.CSuite.SharedClient.Models;
    using Landatro.CSuite.Core;
    using Landatro.CSuite.Core.Entities;
    using ESS.ServerClient.Core.Entities;
    using System.Security.Cryptography;
    using Landatro.CSuite.SharedClient.Helpers;
    using Akka.Event;

    using Serilog;

    /// <summary>
    /// The AccountManagerActor:
    /// Use to handle manageable account instances.
    /// </summary>
    public class AccountManagerActor : UntypedActor
    {
        private readonly ILoggingAdapter _log = Akka.Event.Logging.GetLogger(Context);

        /// <summary>
        /// The accounts.
        /// </summary>
        private Dictionary<string, Account> Accounts;

        /// <summary>
        /// The account actors.
        /// </summary>
        private Dictionary<string, IActorRef> accountActors;

        /// <summary>
        /// The active account.
        /// </summary>
        private string activeAccount;

        /// <summary>
        /// The Appsettings.
        /// </summary>
        private AppSettings appSettings = AppSettings.Instance;

        /// <summary>
        /// MessagesSubscribers
        /// </summary>
        protected HashSet<IActorRef> MessagesSubscribers = new HashSet<IActorRef>();

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountManagerActor"/> class.
        /// </summary>
        public AccountManagerActor()
        {
            Accounts = new Dictionary<string, Account>();
            accountActors = new Dictionary<string, IActorRef>();

            var accountsIds = appSettings.GetAccounts();

            if (!string.IsNullOrEmpty(appSettings.LastActiveAccount))
            {
                activeAccount = appSettings.LastActiveAccount;
                ActorSystemRefs.ActiveAccount = activeAccount;
            }

            foreach (var accountId in accountsIds)
            {
                Accounts[accountId] = appSettings.GetAccount(accountId).Clone();
            }

            // Only accounts whose license is not expired get a child here; an expired one stays in
            // Accounts without a child until StartAccountActors creates it.
            if (Accounts.Count > 0)
            {
                foreach (var accountId in Accounts)
                {
                    // This local shadows the appSettings field and reads the settings of one
                    // account.
                    var appSettings = new SharedClient.AccountSettings(accountId.Key);
                    if (!appSettings.IsAccountLicenseExpired)
                    {
                        accountActors[accountId.Key] = CreateAndInitializeAccountActor(accountId.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the and initialize account actor.
        /// </summary>
        /// <param name="accountId">
        /// The account id.
        /// </param>
        /// <returns>
        /// The IActorRef.
        /// </returns>
        private IActorRef CreateAndInitializeAccountActor(string accountId)
        {
            // The child is named after the account id, and Akka requires unique names among
            // siblings, so creating a second child for an id that still has one throws.
            IActorRef accountActor = Context.ActorOf(Props.Create(() => new AccountActor(accountId)), accountId);
            // Replays the known subscribers so a child made after earlier subscriptions still
            // receives them.
            foreach (IActorRef messagesSubscriber in this.MessagesSubscribers)
            {
                accountActor.Tell(new SubscribeToMessages(messagesSubscriber));
            }

            return accountActor;
        }

        /// <summary>
        /// The on receive.
        /// </summary>
        /// <param name="message">
        /// The message.
        /// </param>
        protected override void OnReceive(object message)
        {
            // Each case matches the simple type name and then casts with as, relying on the
            // message being of that named type.
            switch (message.GetType().Name)
            {
                // Tell, not Forward, so children see this manager as the sender.
                case nameof(NetworkConnected):
                    foreach (var account in Accounts)
                    {
                        if (accountActors.ContainsKey(account.Key))
                        {
                            accountActors[account.Key].Tell(message);
                        }
                    }
                    break;
                    
                case nameof(NetworkDisconnected):
                    foreach (var account in Accounts)
                    {
                        if (accountActors.ContainsKey(account.Key))
                        {
                            accountActors[account.Key].Tell(message);
                        }
                    }

                    break;

                // Answers with the known accounts, id to name, as AppStorageActor does.
                case nameof(GetAccounts):
                    // Lists id to display name for every stored account, with or without a child.
                    Dictionary<string, string> accountsList = new Dictionary<string, string>();

                    foreach (var account in Accounts)
                    {
                        accountsList[account.Key] = account.Value.Name;
                    }

                    Context.Sender.Tell(new Accounts(accountsList));
                    break;

                case nameof( AddAccount ):
                    var addAccountMessage = message as AddAccount;
                    // A new id gets a child, a seeded support contact, a Created reply, and
                    // becomes the active account in the field, AppSettings and ActorSystemRefs. A
                    // known id gets no reply; instead the active account's child, not necessarily
                    // the one named in the message, is told SharesGenerated and re-sent every
                    // subscriber.
                    if (!Accounts.ContainsKey(addAccountMessage.Id))
                    {
                        Accounts[addAccountMessage.Id] = new Account { Id = addAccountMessage.Id, Name = addAccountMessage.Name };
                        accountActors[addAccountMessage.Id] = CreateAndInitializeAccountActor(addAccountMessage.Id);
                        var supporFriendList = new List<FriendV1>();
                        supporFriendList.Add(new FriendV1("landatrosupport", "support@helpdesk.example", "", "Support", FriendType.Support, new string[]{ "landatrosupport"}, false, "Hello Landatro"));
                        accountActors[addAccountMessage.Id].Tell(new ReceivedFriends("", supporFriendList, AckType.Normal));
                        Context.Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.Created, addAccountMessage.Id));
                        activeAccount = addAccountMessage.Id;
                        appSettings.LastActiveAccount = this.activeAccount;
                        ActorSystemRefs.ActiveAccount = this.activeAccount;
                    }
                    else
                    {
                        accountActors[this.activeAccount].Tell(SharesGenerated.Instance);
                        foreach (var messagesSubscriber in this.MessagesSubscribers)
                        {
                            accountActors[this.activeAccount].Tell(new SubscribeToMessages(messagesSubscriber));
                        }
                    }

                    break;

                case nameof(KillAccountActor):
                    var killMessage = message as KillAccountActor;
                    if (accountActors.ContainsKey(killMessage.AccountId))
                    {
                        // Forwarded so the child can answer the original asker; ids without a
                        // child are ignored.
                        accountActors[killMessage.AccountId].Forward(message);
                    }

                    break;

                case nameof( RemoveAccount ):
                    var removeAccountMessage = message as RemoveAccount;
                    // The child is stopped with PoisonPill, which lets it handle messages already
                    // queued ahead of it, then the asker gets Delete and the VoIP manager is told
                    // to clear that account's numbers. The active id is left unchanged here.
                    if (Accounts.ContainsKey(removeAccountMessage.Id))
                    {
                        Accounts.Remove(removeAccountMessage.Id);
                        accountActors[removeAccountMessage.Id].Tell(PoisonPill.Instance);
                        accountActors.Remove(removeAccountMessage.Id);
                        Context.Sender.Tell(new AccountUpdateResponse(AccountsUpdateStatus.Delete, removeAccountMessage.Id));
                        ActorSystemRefs.VoipCallManagerActor.Tell(new ClearVoiceNumbers(removeAccountMessage.Id));
                    }

                    break;

                case nameof( SwitchAccount ):
                    // The new id is not read from the message: the sender must set
                    // ActorSystemRefs.ActiveAccount first, and this case copies it into
                    // AppSettings and the field.
                    appSettings.LastActiveAccount = ActorSystemRefs.ActiveAccount;
                    this.activeAccount = ActorSystemRefs.ActiveAccount;
                    // A connection actor is requested only when DicDeviceLimit has an entry for
                    // the new active account.
                    if (SharedUtils.DicDeviceLimit.Count > 0)
                    {
                        if (SharedUtils.DicDeviceLimit.ContainsKey(this.activeAccount))
                        {
                            accountActors[this.activeAccount].Tell(CreateConnectionActor.Instance);
                        }
                    }

                    break;

                case nameof(SubscribeToMessages):
                    // Existing children get the subscriber now through Forward, and children made
                    // later get it at creation.
                    this.MessagesSubscribers.Add(((SubscribeToMessages)message).Subscriber);
                    foreach (var account in Accounts)
                    {
                        if (accountActors.ContainsKey(account.Key))
                        {
                            accountActors[account.Key].Forward(message);
                        }
                    }

                    break;

                case nameof(StartAccountActors):
                    StartAccountActors actorMsg = message as StartAccountActors;
                    // Creates a child directly and replaces any map entry, without adding the id
                    // to Accounts, so broadcasts that iterate Accounts reach it only when the id
                    // was already stored, as for an account skipped at start-up.
                    IActorRef act = Context.ActorOf(Props.Create(() => new AccountActor(actorMsg.AccountId)), actorMsg.AccountId);
                    accountActors[actorMsg.AccountId] = act;
                    foreach (IActorRef messagesSubscriber in this.MessagesSubscribers)
                    {
                        act.Tell(new SubscribeToMessages(messagesSubscriber));
                    }

                    break;
                case nameof(CustomUserStatus):
                    foreach (var account in Accounts)
                    {
                        if (accountActors.ContainsKey(account.Key))
                        {
                            accountActors[account.Key].Forward(message);
                        }
                    }

                    break;

                // Both IAX thread messages skip the accounts and go straight to the VoIP manager.
                case nameof(StartIAXProcessThread):
                case nameof( StopIAXProcessThread ):
                    ActorSystemRefs.VoipCallManagerActor.Tell(message);
                    break;
                case nameof( SaveVoiceCallLog ):
                    SaveVoiceCallLog saveLog = message as SaveVoiceCallLog;
                    if (accountActors.ContainsKey(saveLog.AccountId))
                    {
                        accountActors[saveLog.AccountId].Forward(message);
                    }

                    break;
                case nameof( JingleMessage ):
                    JingleMessage jingleMessage = message as JingleMessage;
                    if (this.accountActors.ContainsKey(jingleMessage.AccountId))
                    {
                        this.accountActors[jingleMessage.AccountId].Forward(message);
                    }

                    break;
                case nameof(InitializeVoipActor):
                    foreach (var account in this.Accounts)
                    {
                        if (accountActors.ContainsKey(account.Key))
                        {
                            accountActors[account.Key].Tell(message);
                        }
                    }

                    break;
                case nameof(SwitchProtocolMode):
                    SwitchProtocolMode protocolMsg = message as SwitchProtocolMode;
                    if (accountActors.ContainsKey(protocolMsg.AccountId))
                    {
                        accountActors[protocolMsg.AccountId].Forward(message);
                    }

                    break;
                // Unmatched messages go to the active account's child and are dropped when there
                // is none.
                default:
                    if (activeAccount != null && accountActors.ContainsKey(activeAccount))
                    {
                        accountActors[activeAccount].Forward(message);
                    }

                    break;
            }
        }

        protected override void PostStop()
        {
            base.PostStop();
            Log.Information("VoipCallManager Actor PostStop");
            // Only the maps are cleared here; Akka stops the children along with their stopped
            // parent.
            accountActors.Clear();
            Accounts.Clear();
        }
    }
}
