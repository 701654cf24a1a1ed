/*
 * End-to-end checks of the client's jobs: each test starts a job from the view model, actor or
 * phone host that starts it on a real screen, then waits for the result. Results are read from an
 * account's Realm database, the server-side collections in app.Store, the navigation log or a
 * phone host's output. All tests share one Backend fixture through the xUnit collection, so they
 * run one at a time and see each other's leftovers: added users, stored groups, the active account
 * chosen with app.Switch and the running actor system. Tests that change shared settings restore
 * them in finally blocks. UI work goes through app.Ui.Run, and outcomes that appear later are
 * awaited with Eventually.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Akka.Actor;
using ESS.ServerClient.Core.Requests;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using Message = Landatro.CSuite.SharedClient.Models.Message;
using UserStatus = Landatro.CSuite.SharedClient.Models.UserStatus;
using static Landatro.CSuite.Tests.Backend;
using HostPhone = Landatro.CSuite.Tests.CallTests.HostPhone;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The app's jobs, each from the screen that starts it, against the back end stand-in.
    /// </summary>
    [Collection("Backend")]
    public class JobsTests
    {
        /// <summary>
        /// The collection fixture. xUnit gives this same instance to every class in the Backend
        /// collection, so accounts, store contents and the active account carry over between tests
        /// in any order.
        /// </summary>
        readonly Backend app;

        public JobsTests(Backend app) => this.app = app;

        /// <summary>
        /// Walks the welcome screen and then the server choice with the enterprise option on,
        /// checking only which pages are opened and with what.
        /// </summary>
        [Fact]
        public void TheFirstScreensLeadToTheEmailWithTheServerChoice()
        {
            // The log length before any command runs is the starting point given to NavigatedTo
            // and Args, so the checks look at what these commands caused rather than at earlier
            // tests' navigation.
            var seen = app.Navigation.Log.Count;
            app.Ui.Run(() => new WelcomeViewModel().GetStartedCommand.Execute(null));
            // IsEnterpriseServer is set in the initializer, before the command runs, so the
            // command sees the enterprise choice.
            app.Ui.Run(() => new DataServerSelectionViewModel { IsEnterpriseServer = true }.SelectAccountCommand.Execute(null));

            Assert.True(app.NavigatedTo("DataServerSelectionPage", seen));
            // Index 1 of what Args returns is compared with the email page's parameters, expected
            // to be just the true of the enterprise choice.
            Assert.Equal(new object[] { true }, app.Args("EmailPage", seen)[1]);
        }

        /// <summary>
        /// Three lookups cover three outcomes: an email with teams goes on to team selection, an
        /// unknown email gets an error text, and an email whose account is already on this phone
        /// gets a flag.
        /// </summary>
        [Fact]
        public void TheEmailLooksUpItsTeams()
        {
            var seen = app.Navigation.Log.Count;
            // Builds and runs each lookup on the UI thread and returns the model, so its error
            // text and flag can be read later. The server asked is app.RestUrl, given as the
            // enterprise server URL.
            EmailViewModel Lookup(string email) => app.Ui.Run(() =>
            {
                var vm = new EmailViewModel { Email = email, EnterpriseServerUrl = app.RestUrl };
                vm.ContinueCommand.Execute(null);
                return vm;
            });

            // The result is dropped: this lookup is judged only by the navigation it causes.
            Lookup("alice@acme.example");
            var nobody = Lookup("nobody@acme.example");
            var bob = Lookup("bob@acme.example");

            Eventually(() => app.NavigatedTo("TeamSelectionPage", seen));
            // The team page's parameters are an object array whose second entry is the tenant
            // list. Changing the order of those parameters shows up here as an invalid cast.
            var teams = (List<TenantInfo>)((object[])app.Args("TeamSelectionPage", seen)[1])[1];
            // The alice email belongs to two tenants, expected in this order.
            Assert.Equal(new[] { "Acme", "Globex" }, teams.Select(t => t.TenantName));
            // The unknown email navigates nowhere. The model's ShowNoTeamsError carries this exact
            // text instead.
            Eventually(() => app.Ui.Run(() => nobody.ShowNoTeamsError) == "Account not found, please contact admin!!");
            // Bob's account is on this phone already.
            Eventually(() => app.Ui.Run(() => bob.AccountAlreadyExist));
            // Neither lookup may go on to sign-in: alice's stops at team selection and bob's at
            // the already-exists flag.
            Assert.False(app.NavigatedTo("SignInPage", seen));
        }

        [Fact]
        public void TheTeamChosenGoesToSignIn()
        {
            var seen = app.Navigation.Log.Count;
            var teams = new List<TenantInfo> { new TenantInfo { TenantId = 1, TenantName = "Acme" }, new TenantInfo { TenantId = 2, TenantName = "Globex" } };
            // ContinueCommand gets index 1, so the second tenant in the list (TenantId 2) is the
            // one carried forward.
            app.Ui.Run(() => new TeamsViewModel { Email = "alice@acme.example", Teams = teams, EnterpriseServerUrl = app.RestUrl }.ContinueCommand.Execute(1));

            Eventually(() => app.NavigatedTo("SignInPage", seen));
            // The sign-in page gets three parameters in this order: the email, the chosen
            // TenantInfo object itself and the server URL.
            Assert.Equal(new object[] { "alice@acme.example", teams[1], app.RestUrl }, app.Args("SignInPage", seen)[1]);
        }

        /// <summary>
        /// A wrong password first, then the right one, into tenant 2. The right one must write the
        /// new account's settings and add it to the app's account list.
        /// </summary>
        [Fact]
        public void SignInWritesTheAccountSettings()
        {
            var seen = app.Navigation.Log.Count;
            // Builds the sign-in model with a fixed tenant name and the server URL as the
            // registration URL, runs its command on the UI thread and returns the model for the
            // error check.
            SignInViewModel SignIn(string email, string password, string tenant) => app.Ui.Run(() =>
            {
                var vm = new SignInViewModel { Email = email, Password = password, TenantId = tenant, TenantName = "Globex", RegistrationUrl = app.RestUrl };
                vm.SignInCommand.Execute(null);
                return vm;
            });

            var wrong = SignIn("alice@acme.example", "not-her-pass", "2");
            // A wrong password leaves the model's UserRegistrationException with this text and,
            // going by the checks that follow, no navigation.
            Eventually(() => app.Ui.Run(() => wrong.UserRegistrationException) == "You have entered invalid password, please try again");
            SignIn("alice@acme.example", "alice-pass", "2");
            Eventually(() => app.NavigatedTo("TakePhotoPage", seen));
            // The settings are read under the account id alice.globex, the id this sign-in into
            // tenant 2 is expected to create.
            var settings = new AccountSettings("alice.globex");
            // One tuple compares five settings, so a failure shows them all. The access token is
            // expected to equal the password given, the refresh token a fixed value, and the two
            // URLs the chat server and REST server.
            Assert.Equal(("alice-pass", "12345", "2", app.Store.ChatUrl, app.RestUrl), (settings.AccessToken, settings.RefreshToken, settings.TenantID, settings.URL, settings.TenantURL));
            // Only the device id's form is checked: it must parse as a Guid, whatever its value.
            Assert.True(Guid.TryParse(settings.DeviceId, out _));
            // Awaited, unlike the settings above, so the account may join the list after
            // navigation.
            Eventually(() => AppSettings.Instance.GetAccounts().Contains("alice.globex"));
        }

        [Fact]
        public void ContactsAndTheSupportChatAreFetchedOnConnectingAndMarkedFavourite()
        {
            // Reads alice's contacts straight from her database, which needs no account switch.
            // Bob's entry must carry his display name, and the support account must be there too.
            var friends = RealmDatabase.GetFriends(app.Alice);
            Assert.Equal("Bob Baker", friends.Single(f => f.UserId == app.Bob).DisplayName);
            Assert.Contains(friends, f => f.UserId == "landatrosupport");
            app.Switch(app.Alice);
            // The favourite flag is read before the toggle, and the wait is only for it to differ.
            // The test passes whichever state an earlier run left it in.
            var favourite = RealmDatabase.GetFriend(app.Bob, app.Alice).IsFavourite;
            var chat = app.Ui.Run(() => new ConversationViewModel(app.Bob));
            // The toggle acts on the chat's friend, so the command runs only once the conversation
            // model has loaded Friend.
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            app.Ui.Run(() => chat.UpdateFavouriteUserCommand.Execute(null));
            Eventually(() => RealmDatabase.GetFriend(app.Bob, app.Alice).IsFavourite != favourite);
        }

        [Fact]
        public void TheSenderHearsTheMessageWasDeliveredAndSeen()
        {
            var sent = app.Send(app.Alice, app.Bob, "did you read this?", MessageType.Text);
            // Reads the status of the sent message from the sender's copy. A copy not stored yet
            // counts as Unsent, so the waits below never dereference null.
            MessageStatus Status() => RealmDatabase.GetMessage(app.Alice, sent.MessageToken)?.Status ?? MessageStatus.Unsent;

            // Delivered is awaited before bob opens the chat, so the later change to Seen comes
            // from the opening alone.
            Eventually(() => Status() == MessageStatus.Delivered);
            app.Switch(app.Bob);
            // Opening bob's chat with alice while bob is the active account is what is expected to
            // mark alice's message Seen.
            app.Ui.Run(() => new ConversationViewModel(app.Alice).OnAppearing());

            Eventually(() => Status() == MessageStatus.Seen);
        }

        [Fact]
        public void AChatLeftTwiceLeavesTheOpenChatSeeingNewMessages()
        {
            app.Switch(app.Bob);
            // Bob's chat with alice is opened and stays open for the rest of the test.
            app.Ui.Run(() => new ConversationViewModel(app.Alice).OnAppearing());
            // Another chat's screen leaves twice: its second leave finds no one watching that chat.
            app.Ui.Run(() => { var left = new ConversationViewModel("carol"); left.OnAppearing(); left.OnDisappearing(); left.OnDisappearing(); });
            // A message built by hand, with fresh Guids for its id and token, so earlier tests'
            // messages cannot match the wait below.
            var sent = new SharedClient.Messages.Message(Guid.NewGuid().ToString(), app.Alice, app.Bob, "still there?", MessageType.Text, DateTimeOffset.UtcNow, Guid.NewGuid().ToString(), 0, false, null, null, MessageStatus.Unsent);
            // Sent by telling alice's account manager actor directly, found by its path under
            // /user/accountmanager.
            Actor("/user/accountmanager/" + app.Alice).Tell(new SendMessage(sent));

            // Seen can only be reached if bob's chat with alice still counts as open after the
            // other chat's two leaves.
            Eventually(() => RealmDatabase.GetMessage(app.Alice, sent.MessageToken)?.Status == MessageStatus.Seen);
        }

        [Fact]
        public void TypingAndPresenceReachTheOpenChat()
        {
            app.Switch(app.Bob);
            // Bob's chat with alice, opened while bob is active and kept, so its typing and
            // presence fields can be read later.
            var bobs = app.Ui.Run(() => { var vm = new ConversationViewModel(app.Alice); vm.OnAppearing(); return vm; });
            app.Switch(app.Alice);
            // IsTyping is set before the typing command runs on alice's side of the chat.
            var alices = app.Ui.Run(() => new ConversationViewModel(app.Bob) { IsTyping = true });
            Eventually(() => app.Ui.Run(() => alices.Friend) != null);
            // Run only after alice's chat has loaded Friend, which the wait above ensures.
            app.Ui.Run(() => alices.TypingEventCommand.Execute(null));
            // Once the screen's actor has told the account manager, Bob's phone is the one in hand.
            app.Ui.Run(() => { });
            // Bob is made active again before the checks, since the typing notice is expected on
            // his open chat.
            app.Switch(app.Bob);

            // Both flag and name are required: IsTyping alone would not show whose typing reached
            // the chat.
            Eventually(() => app.Ui.Run(() => bobs.IsTyping && bobs.UpdateUserTyping == "Alice Archer"));
            // LastSeenTime is called to make the chat ask for presence, and the wait then expects
            // the text Online.
            app.Ui.Run(() => bobs.LastSeenTime());
            Eventually(() => app.Ui.Run(() => bobs.LastSeen) == "Online");
        }

        // After the app's actors start again, Alice and Bob are signed in to the chat server anew.
        void SignedInAgain() => Eventually(() => new[] { app.Alice, app.Bob }.All(a => SharedUtils.DicAuthStatus.TryGetValue(a, out var on) && on));

        /// <summary>
        /// Finds an entry by display name in one account's database, or null. Tests add a Guid to
        /// their names so groups left by earlier tests with the same base name are never picked.
        /// </summary>
        Friend Group(string account, string name) => RealmDatabase.GetInstance(account).All<Friend>().FirstOrDefault(f => f.DisplayName == name);

        /// <summary>
        /// Creates a group on alice's account with bob as the only member picked. It returns the
        /// group id only once bob's database has the group, and it leaves alice as the active
        /// account.
        /// </summary>
        string CreateGroup(string name)
        {
            app.Switch(app.Alice);
            app.Ui.Run(() => new DashboardViewModel().CreateTitleCommand.Execute(
                new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.Friend) }, SelectionMode.Group, name)));
            Eventually(() => Group(app.Bob, name) != null);
            return Group(app.Bob, name).UserId;
        }

        [Fact]
        public void AGroupCreatedByOneMemberReachesTheOthersAndItsNewName()
        {
            var name = "Book club " + Guid.NewGuid();
            var group = CreateGroup(name);

            // Sorted before comparing, since storage order is not what is checked. Alice, the
            // creator, is expected among the participants although only bob was picked.
            Eventually(() => RealmDatabase.GetGroupParticipants(app.Bob, group).Select(p => p.FriendId).OrderBy(id => id).SequenceEqual(new[] { app.Alice, app.Bob }));
            // Checked in bob's database: the creator must be recorded as an admin there as well.
            Assert.True(RealmDatabase.IsGroupAdmin(app.Bob, group, app.Alice));
            // Runs on alice's account, which CreateGroup left active. The wait then looks for the
            // new name on bob's side.
            app.Ui.Run(() => new GroupInfoViewModel { GroupId = group }.EditGroupNameCommand.Execute("Film club"));
            // GetFriend takes the entry id first and the account second, so this reads the group's
            // entry in bob's database.
            Eventually(() => RealmDatabase.GetFriend(group, app.Bob).DisplayName == "Film club");
        }
        [Fact]
        public void AMemberAddedGetsTheGroupAndCanLeaveIt()
        {
            var name = "Choir " + Guid.NewGuid();
            app.Switch(app.Alice);
            // This group starts with carol as its only picked member, so bob is not in it until
            // the add below.
            app.Ui.Run(() => new DashboardViewModel().CreateTitleCommand.Execute(
                new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo("carol", FriendType.Friend) }, SelectionMode.Group, name)));
            Eventually(() => Group(app.Alice, name) != null);
            var group = Group(app.Alice, name).UserId;
            // The info screen in AddGroupContacts mode; the actor message below plays the friend
            // picker's answer.
            var info = app.Ui.Run(() => new GroupInfoViewModel { GroupId = group, Mode = SelectionMode.AddGroupContacts });
            // The contacts picked on the friends page come back to the group info screen.
            info.Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.Friend) }, SelectionMode.AddGroupContacts));

            // The null-conditional covers the time before bob's database knows the group at all.
            // Three counts alice, carol and bob.
            Eventually(() => RealmDatabase.GetGroupParticipants(app.Bob, group)?.Count == 3);
            // The group reaches bob with its original name, not just its id.
            Assert.Equal(name, Group(app.Bob, name).DisplayName);
            app.Switch(app.Bob);
            // Bob leaves from his own account, switched to just above.
            app.Ui.Run(() => new GroupInfoViewModel { GroupId = group }.LeaveFromGroupCommand.Execute(null));
            // Leaving marks bob's copy of the group as deleted rather than removing it; the next
            // check reads its participants from the same database.
            Eventually(() => RealmDatabase.GetFriend(group, app.Bob).IsGroupDeleted);
            Assert.DoesNotContain(RealmDatabase.GetGroupParticipants(app.Bob, group), p => p.FriendId == app.Bob);
            // Locked like every other access to app.Store here. The server's member list must keep
            // alice and carol in this order.
            lock (app.Store)
                Assert.Equal(new[] { app.Alice, "carol" }, app.Store.Groups[group].Members);
        }

        [Fact]
        public void AMemberRemovedOrLeavingIsDroppedOnTheOtherPhones()
        {
            var name = "Trio " + Guid.NewGuid();
            app.Switch(app.Alice);
            app.Ui.Run(() => new DashboardViewModel().CreateTitleCommand.Execute(new SelectedFriends(new List<SelectedFriendInfo>
                { new SelectedFriendInfo(app.Bob, FriendType.Friend), new SelectedFriendInfo("carol", FriendType.Friend) }, SelectionMode.Group, name)));
            // Waits for bob's database to have both the group and all three participants before
            // going on.
            Eventually(() => Group(app.Bob, name) != null && RealmDatabase.GetGroupParticipants(app.Bob, Group(app.Bob, name).UserId).Count == 3);
            var group = Group(app.Bob, name).UserId;
            // True when the account's database holds a message of this group with exactly this
            // text. The event texts checked with it must match word for word, including any
            // trailing space.
            bool Told(string account, string text) => RealmDatabase.GetInstance(account).All<Message>().Any(m => m.GroupId == group && m.Text == text);
            app.Switch(app.Bob);
            // Bob's group info, opened with OnAppearing and kept, so the waits below can watch its
            // GroupFriends list change.
            var bobsInfo = app.Ui.Run(() => { var vm = new GroupInfoViewModel { GroupId = group }; vm.OnAppearing(); return vm; });
            Eventually(() => app.Ui.Run(() => bobsInfo.GroupFriends.Any(f => f.UserId == "carol")));

            // Alice removes Carol: Bob's group info drops her and his chat tells of it.
            app.Switch(app.Alice);
            // Carol's entry is taken from alice's database, since the kick is done from alice's
            // account.
            var info = app.Ui.Run(() => new GroupInfoViewModel { GroupId = group, SelectedGroupParticipants = new List<Friend> { RealmDatabase.GetFriend("carol", app.Alice) } });
            app.Ui.Run(() => info.KickParticipantFromGroupCommand.Execute(null));
            // Both the open screen and the stored event text on bob's side must show the removal.
            Eventually(() => app.Ui.Run(() => bobsInfo.GroupFriends.All(f => f.UserId != "carol")) && Told(app.Bob, "Alice Archer removed Carol Cooper"));

            // Bob leaves: his phone says so and turns leaving off, Alice's drops him with the notice.
            app.Switch(app.Bob);
            // The same kept model leaves the group, so its IsDeleteEnabled flag can be read
            // afterwards.
            app.Ui.Run(() => bobsInfo.LeaveFromGroupCommand.Execute(null));
            Eventually(() => Told(app.Bob, "You left") && !app.Ui.Run(() => bobsInfo.IsDeleteEnabled));
            // Alice's side must both drop bob from the participants and store the notice; note the
            // trailing space in the expected text.
            Eventually(() => RealmDatabase.GetGroupParticipants(app.Alice, group).All(p => p.FriendId != app.Bob) && Told(app.Alice, "Bob Baker left "));
            // What he sends to the group no longer reaches it (a message sent after it to Alice does).
            var chat = app.Ui.Run(() => new ConversationViewModel(group) { Text = "after leaving", MessageType = MessageType.GroupMessage });
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            // Sends the text set in the initializer as a group message from bob's account after he
            // has left.
            app.Ui.Run(() => chat.SendMessageCommand.Execute(0));
            // Bob's own copy is still stored, so the send did happen on his phone.
            Eventually(() => Told(app.Bob, "after leaving"));
            // A one-to-one message sent after the group one. Waiting for it on alice's side comes
            // before the assertion that the group text never reached her.
            var after = app.Send(app.Bob, app.Alice, "I left the trio", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Alice, after.MessageToken) != null);
            Assert.False(Told(app.Alice, "after leaving"));
        }

        [Fact]
        public void AMemberMadeAdminHearsOfItAndCanBeKicked()
        {
            // CreateGroup leaves alice active with bob as the only other member.
            var group = CreateGroup("Quiz " + Guid.NewGuid());
            // Bob's entry from alice's database is the one selected for both commands below.
            var info = app.Ui.Run(() => new GroupInfoViewModel { GroupId = group, SelectedGroupParticipants = new List<Friend> { RealmDatabase.GetFriend(app.Bob, app.Alice) } });
            // Expected to make bob an admin, which is checked in bob's own database.
            app.Ui.Run(() => info.MakeorRemoveGroupAdminCommand.Execute(null));
            Eventually(() => RealmDatabase.IsGroupAdmin(app.Bob, group, app.Bob));

            // The same model, with bob still selected, now kicks him: being an admin does not keep
            // him in.
            app.Ui.Run(() => info.KickParticipantFromGroupCommand.Execute(null));
            Eventually(() => RealmDatabase.GetGroupParticipants(app.Alice, group).All(p => p.FriendId != app.Bob));
            // On the server only alice is left as a member.
            lock (app.Store)
                Assert.Equal(new[] { app.Alice }, app.Store.Groups[group].Members);
        }

        [Fact]
        public void AMessageDeletedForEveryoneIsReplacedOnBothSides()
        {
            var sent = app.Send(app.Alice, app.Bob, "oops, wrong chat", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);

            // The context action is set before the command, and the message passed is alice's own
            // stored copy.
            app.Ui.Run(() => new ConversationViewModel(app.Bob) { SelectedContextAction = "DeleteMessagesForAll" }
                .DeleteMsgsForAllCommand.Execute(new List<Message> { RealmDatabase.GetMessage(app.Alice, sent.MessageToken) }));

            // Bob's copy keeps its record and is flagged as deleted.
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken).IsMessageDeleted);
            // Alice's copy has its text replaced with this fixed text.
            Eventually(() => RealmDatabase.GetMessage(app.Alice, sent.MessageToken).Text == "🚫This message was deleted");
        }

        [Fact]
        public void ACustomStatusReachesTheContacts()
        {
            app.Switch(app.Alice);
            // A single Custom status with a message, set from alice's settings.
            app.Ui.Run(() => new SettingsViewModel().UpdateUserStatusCommand.Execute(new List<UserStatus> { new UserStatus { Type = "Custom", _UserStatusMessage = "At lunch" } }));

            // Bob's database keeps contacts' statuses under the contact's id followed by
            // _userStatus.
            Eventually(() => RealmDatabase.GetInstance(app.Bob).Find<UserStatus>(app.Alice + "_userStatus")?._UserStatusMessage == "At lunch");
            // Bob's contact screen shows it.
            app.Switch(app.Bob);
            // Read through the contact info model while bob is active, so the screen's value, not
            // just the stored one, is checked.
            Assert.Equal("At lunch", app.Ui.Run(() => new ContactInfoViewModel().GetFriendDetails(app.Alice).UserStatusmessage));
            // A cleared status is kept as the account's own, under its key.
            app.Switch(app.Alice);
            // An empty type and message clear the status.
            app.Ui.Run(() => new SettingsViewModel().UpdateUserStatusCommand.Execute(new List<UserStatus> { new UserStatus { Type = "", _UserStatusMessage = "" } }));
            Eventually(() => RealmDatabase.GetInstance(app.Alice).Find<UserStatus>("OwnUserStatus") != null);
        }

        [Fact]
        public void ADeviceIsListedWithTheDayItCameAndLeavesTheListWhenRemoved()
        {
            // A second device of alice, added to the server store before the event that tells of
            // it.
            var tablet = new Core.Entities.DeviceInfo(app.Alice, "alice-tablet", "Tablet", Core.Enums.Platform.Android, "1.0", 1);
            lock (app.Store)
                app.Store.Devices.Add(tablet);
            // The server tells of the device as it registers: it is stored with the day it came.
            Actor($"/user/accountmanager/{app.Alice}/connection").Tell(new Core.Events.IncomingServerEvent
            {
                EventId = Guid.NewGuid().ToString(), Type = Core.Events.ServerEventType.UserDeviceAdded, Data = Newtonsoft.Json.JsonConvert.SerializeObject(tablet)
            });
            // The event goes to alice's connection actor; the device row shows up in her database
            // afterwards.
            Eventually(() => RealmDatabase.GetDeviceInfo("alice-tablet", app.Alice) != null);
            // Only the date parts are compared, as UTC dates, so the time the device was stored
            // does not matter.
            Assert.Equal(DateTime.UtcNow.Date, RealmDatabase.GetDeviceInfo("alice-tablet", app.Alice).CreatedTime.Date);
            app.Switch(app.Alice);
            // IsAutherized is set true before the screen appears and loads, so the list loads
            // without asking for authorisation first.
            var devices = app.Ui.Run(() => { var vm = new DevicesInfoViewModel { IsAutherized = true }; vm.OnAppearing(); vm.LoadStateDataCommand.Execute(null); return vm; });
            Eventually(() => app.Ui.Run(() => devices.DevicesList.Any(d => d.DeviceId == "alice-tablet")));

            // Selection and delete run in one UI step, so the command sees only the tablet
            // selected.
            app.Ui.Run(() => { devices.SelectedDeviceInfoList = devices.DevicesList.Where(d => d.DeviceId == "alice-tablet").ToList(); devices.DeleteDeviceCommand.Execute(null); });

            Eventually(() => app.Ui.Run(() => devices.DevicesList.All(d => d.DeviceId != "alice-tablet")));
            // The local row goes along with the screen's entry.
            Assert.Null(RealmDatabase.GetDeviceInfo("alice-tablet", app.Alice));
            // The server store must drop it too.
            lock (app.Store)
                Assert.DoesNotContain(app.Store.Devices, d => d.DeviceId == "alice-tablet");
        }
        [Fact]
        public void OnTheDevicesScreenOnlyTheDeviceConfirmedIsRemoved()
        {
            lock (app.Store)
            {
                // A user with two devices already on the server before the phone signs in, so the
                // devices screen has two rows to act on.
                app.Store.Users.Add(new Server.User { UserId = "paula", Email = "paula@acme.example", Password = "paula-pass", DisplayName = "Paula Park", TenantId = 1, Licence = "valid", DeviceLimit = 5 });
                app.Store.Devices.Add(new Core.Entities.DeviceInfo("paula", "paula-tablet", "Paula Tablet", Core.Enums.Platform.Android, "1.0", 1));
                app.Store.Devices.Add(new Core.Entities.DeviceInfo("paula", "paula-laptop", "Paula Laptop", Core.Enums.Platform.Android, "1.0", 1));
            }
            // The phone host is disposed when the test ends, whatever the outcome.
            using var paula = new HostPhone();
            paula.SignIn("paula@acme.example", "paula-pass", app.RestUrl);
            paula.Do("menu 1");
            paula.Shows("tv_devices TextView", 30);
            // Until the phone has stored its own device, the tap only tells that there is none.
            Eventually(() => { paula.Do("tap tv_devices"); System.Threading.Thread.Sleep(1000); return paula.Printed("== DevicesInfoActivity", null); }, 30);
            // The wait above ends once the devices screen has opened; the laptop's row shows the
            // list has loaded.
            paula.Shows("Paula Laptop", 30);
            // The tablet's removal is declined, the laptop's confirmed.
            paula.Do("tap devicesRecyclerView 0");
            // Tapping the first row asks to confirm removing the tablet, named in the question.
            paula.Shows("Paula Tablet?", 30);
            // Declining closes the question; then the second row is tapped.
            paula.Do("button negative", "tap devicesRecyclerView 1");
            paula.Shows("Paula Laptop?", 30);
            paula.Do("button positive");
            // Only the confirmed laptop leaves the server store, checked under the store's lock.
            Eventually(() => { lock (app.Store) return app.Store.DevicesOf("paula").All(d => d.DeviceId != "paula-laptop"); }, 30);
            lock (app.Store)
                Assert.Contains(app.Store.DevicesOf("paula"), d => d.DeviceId == "paula-tablet");
        }

        [Fact]
        public void ThePasswordIsChangedOnTheServerAndKept()
        {
            app.Switch(app.Bob);
            // Builds a change with the given old password and a fixed new one entered twice, runs
            // it on bob's account and returns the model for its message.
            ChangePasswordViewModel Change(string old) => app.Ui.Run(() =>
            {
                var vm = new ChangePasswordViewModel { OldPassword = old, NewPassword = "bob-pass-2", ReEnterPassword = "bob-pass-2" };
                vm.ChangeUserPasswordCommand.Execute(null);
                return vm;
            });
            // The finally block puts bob-pass back in both the server store and bob's settings, so
            // later tests that sign in or connect as bob still work when a check here fails.
            try
            {
                var wrong = Change("not-bobs");
                // A wrong old password leaves this message and, as the later checks show, changes
                // nothing.
                Eventually(() => app.Ui.Run(() => wrong.ChangePasswordErrorMsg) == "Invalid password!");
                var right = Change("bob-pass");
                Eventually(() => app.Ui.Run(() => right.ChangePasswordErrorMsg) == "Password changed successfully");
                // The new password is kept in the account's settings on the phone as well as on
                // the server.
                Assert.Equal("bob-pass-2", new AccountSettings(app.Bob).Password);
                lock (app.Store)
                    Assert.Equal("bob-pass-2", app.Store.FindUser(app.Bob).Password);
            }
            finally
            {
                lock (app.Store)
                    app.Store.FindUser(app.Bob).Password = "bob-pass";
                new AccountSettings(app.Bob).Password = "bob-pass";
            }
        }

        [Fact]
        public void APinSetLocksTheAppUntilItIsEntered()
        {
            app.Switch(app.Bob);
            // A six-digit PIN entered twice turns the passcode on for bob.
            app.Ui.Run(() => new PinViewModel { Pin = "246810", ReEnterPin = "246810" }.SubmitCommand.Execute(null));
            Eventually(() => new AccountSettings(app.Bob).IsTurnPasscodeEnable);
            // Feeds the PIN one digit at a time, as keypad taps, and returns the model. ProgressTo
            // tells the outcome, Passcode the entry left, and ViewCalledFrom decides what a right
            // PIN leads to.
            ValidatePinViewModel Enter(string pin, string from) => app.Ui.Run(() =>
            {
                var vm = new ValidatePinViewModel { ViewCalledFrom = from };
                foreach (var digit in pin)
                    vm.SelectedTextCommand.Execute(digit.ToString());
                return vm;
            });

            var wrong = Enter("135791", "Splash");
            // A wrong PIN gives Invalid and clears the entry.
            Assert.Equal(("Invalid", ""), (wrong.ProgressTo, wrong.Passcode));
            // From the splash screen, the right PIN goes on to the dashboard.
            Assert.Equal("Dashboard", Enter("246810", "Splash").ProgressTo);
            // Entered from the settings, the PIN is turned off.
            Enter("246810", "Settings");
            // Entered from the settings, the PIN turns the passcode off and clears the stored PIN.
            Assert.False(new AccountSettings(app.Bob).IsTurnPasscodeEnable);
            Assert.Equal("", new AccountSettings(app.Bob).PassCode);
            // A PIN of 4 digits is checked when the entry reaches its length.
            app.Ui.Run(() => new PinViewModel { Pin = "4321", ReEnterPin = "4321" }.SubmitCommand.Execute(null));
            Eventually(() => new AccountSettings(app.Bob).PassCode == "4321");
            // Four digits typed are checked at once, since Invalid comes back after the fourth tap
            // with no fifth.
            Assert.Equal("Invalid", Enter("1234", "Splash").ProgressTo);
            Assert.Equal("Dashboard", Enter("4321", "Splash").ProgressTo);
            // Entered from the settings once more, which turns the PIN off again, so later tests
            // on bob are not met by a lock.
            Enter("4321", "Settings");
        }
        [Fact]
        public void TheDevicesListIsAskedForTheAccountThatAsks()
        {
            // As after a wipe: the actor starts while the active account has no settings left.
            var active = ActorSystemRefs.ActiveAccount;
            // A fresh account id, 32 hex digits without hyphens, that has no settings at all.
            ActorSystemRefs.ActiveAccount = "wiped-" + Guid.NewGuid().ToString("N");
            // The finally block restores the active account even if the request fails.
            try
            {
                // A new account API actor, started while the active account is the one with no
                // settings.
                var accounts = ActorSystemRefs.System.ActorOf(Props.Create(() => new SharedClient.Actors.AccountAPIActor()));
                // Ask fails if no list comes back within 30 seconds; Result blocks the test thread
                // until it does.
                var devices = accounts.Ask<List<UserDevicesList>>(new GetUserDevicesListRequest(app.Bob, "1"), TimeSpan.FromSeconds(30)).Result;
                // Bob's own device must be in the list, so the request was answered for bob, the
                // account that asked.
                Assert.Contains(devices, d => d.DeviceId == new AccountSettings(app.Bob).DeviceId);
            }
            finally
            {
                ActorSystemRefs.ActiveAccount = active;
            }
        }

        [Fact]
        public void ANoteIsLockedWithItsPinAndUnlocked()
        {
            app.Switch(app.Alice);
            // A new note with a fresh id, saved through alice's account manager.
            var note = new NoteItem { NoteId = Guid.NewGuid().ToString(), Name = "Safe", ModifiedDate = DateTimeOffset.UtcNow };
            ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(note, NoteActionType.Add));
            Eventually(() => RealmDatabase.GetNoteItem(note.NoteId, app.Alice) != null);
            // The notes model gets the note as its selection, which the lock command below acts
            // on.
            var notes = app.Ui.Run(() => new NotesViewModel { SelectedNoteItem = note });

            // The PIN is passed as the command's parameter and stored on the note.
            app.Ui.Run(() => notes.LockNoteCommand.Execute("1357"));
            Eventually(() => RealmDatabase.GetNoteItem(note.NoteId, app.Alice).Pin == "1357");
            app.Ui.Run(() => notes.UnlockNoteCommand.Execute(note));
            // Unlocking stores an empty PIN rather than removing the note.
            Eventually(() => RealmDatabase.GetNoteItem(note.NoteId, app.Alice).Pin == "");
        }

        [Fact]
        public void LoggingOutLeadsToWelcomeAndSigningInAgainToTheDashboard()
        {
            var seen = app.Navigation.Log.Count;
            app.Switch(app.Bob);
            // Logs out the active account, bob.
            app.Ui.Run(() => new SettingsViewModel().LogoutCommand.Execute(null));
            // Checked at once, without waiting, so the flag is set by the time the command
            // returns.
            Assert.True(new AccountSettings(app.Bob).IsLogoutOrRelogin);
            // The welcome page is opened with Logout as its only parameter.
            Assert.Equal(new object[] { "Logout" }, app.Args("WelcomePage", seen)[1]);

            // Signing in again with bob's account into tenant 1 clears the flag and goes to the
            // dashboard.
            app.Ui.Run(() => new SignInViewModel { Email = "bob@acme.example", Password = "bob-pass", TenantId = "1", TenantName = "Acme", RegistrationUrl = app.RestUrl }.SignInCommand.Execute(null));
            Eventually(() => app.NavigatedTo("DashboardPage", seen));
            Assert.False(new AccountSettings(app.Bob).IsLogoutOrRelogin);
        }

        [Fact]
        public void AnExpiredAccountRevalidatedRunsAgain()
        {
            lock (app.Store)
                app.Store.Users.Add(new Server.User { UserId = "frank", Email = "frank@acme.example", Password = "frank-pass", DisplayName = "Frank Fox", TenantId = 1, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e1006", VoicePassword = "v-frank" });
            // SignIn returns the new account's id, used below to find its settings, user and
            // actors.
            var frank = app.SignIn("frank@acme.example", "frank-pass");
            // The licence is made expired on the server only after sign-in has succeeded.
            lock (app.Store)
                app.Store.FindUser(frank).Licence = "expired";
            // A disconnect and reconnect told to the account manager. The wait below expects
            // frank's account actor to be gone afterwards.
            ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
            ActorSystemRefs.AccountManager.Tell(new NetworkConnected(NetworkType.WiFi));
            Eventually(() => Actor("/user/accountmanager/" + frank) == null);
            // The licence is valid again before revalidation, so the right password can succeed.
            lock (app.Store)
                app.Store.FindUser(frank).Licence = "valid";
            var seen = app.Navigation.Log.Count;

            // A wrong password keeps the app on the licence-expired page.
            app.Ui.Run(() => new LicenseValidateViewModel { ExpiredAccountId = frank, Email = "frank@acme.example", Password = "not-franks" }.LogInCommand.Execute(null));
            Eventually(() => app.NavigatedTo("LicenseExpiredPage", seen));
            app.Ui.Run(() => new LicenseValidateViewModel { ExpiredAccountId = frank, Email = "frank@acme.example", Password = "frank-pass" }.LogInCommand.Execute(null));

            Eventually(() => app.NavigatedTo("DashboardPage", seen));
            Assert.False(new AccountSettings(frank).IsAccountLicenseExpired);
            // The account runs again: its connection actor exists once more.
            Eventually(() => Actor($"/user/accountmanager/{frank}/connection") != null);
        }
        [Fact]
        public void AFileSentArrivesThroughStorageAsTheOriginal()
        {
            // 50000 bytes of (byte)(i * 7). For example, i = 40 gives 280, stored as 24, and since
            // 7 and 256 share no factor the pattern repeats every 256 bytes. A wrongly ordered or
            // truncated copy fails the comparison.
            var bytes = Enumerable.Range(0, 50000).Select(i => (byte)(i * 7)).ToArray();
            app.Switch(app.Alice);
            // The conversation screen copies the picked file into the chat's folder first.
            var file = SharedUtils.LocalFileDirectory(app.Bob, Guid.NewGuid() + ".pdf", app.Alice);
            File.WriteAllBytes(file, bytes);
            // Replaces the platform file-info service with one made by Calls.Of; the out value is
            // not needed here.
            ActorSystemRefs.FileInfo = Calls.Of<SharedClient.Services.IFileInfo>(out _);
            var chat = app.Ui.Run(() => new ConversationViewModel(app.Bob));
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            // Sends the file from alice's chat with bob as a file message, with 0 as the last
            // argument.
            app.Ui.Run(() => chat.SendFileMessage(file, MessageType.File, 0));

            // The download's progress goes to the account in hand; its bytes go to Bob's folder.
            string Received()
            {
                // Alice's file item is found by file name, and its message token leads to bob's
                // item.
                var sent = RealmDatabase.GetInstance(app.Alice).All<FileItem>().FirstOrDefault(f => f.Name == Path.GetFileName(file));
                var item = sent == null ? null : RealmDatabase.GetFileItemFromMessageToken(app.Bob, sent.MessageToken);
                // TrimStart removes the leading slash because Path.Combine would drop the base
                // path when given a rooted second part. A null anywhere means the file has not
                // arrived yet.
                return item == null ? null : Path.Combine(AppSettings.Instance.InternalStorageBasePath, item.Parent.TrimStart('/'), item.FilePath);
            }
            // File.Exists returns false for null, and && skips the read until the file exists. The
            // byte comparison rules out a partial download.
            Eventually(() => File.Exists(Received()) && File.ReadAllBytes(Received()).SequenceEqual(bytes), 60);
        }
        [Fact]
        public void AGroupMessageReachesItsMembers()
        {
            // CreateGroup leaves alice active, so the group chat below is hers.
            var group = CreateGroup("Band " + Guid.NewGuid());
            // As the group's chat screen sends it.
            var chat = app.Ui.Run(() => new ConversationViewModel(group) { Text = "rehearsal at 8", MessageType = MessageType.GroupMessage });
            // The send waits for the chat's Friend, since the group must be loaded before sending.
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            app.Ui.Run(() => chat.SendMessageCommand.Execute(0));

            // Both group chats list it.
            app.Ui.Run(() => chat.LoadMessagesCommand.Execute(0));
            // Messages may be null before loading, and the null-conditional then yields null, so
            // == true treats that as not yet.
            Eventually(() => app.Ui.Run(() => chat.Messages?.Any(m => m.Text == "rehearsal at 8")) == true);
            // Bob's copy is looked up by the token of the first message alice's chat lists.
            Eventually(() => RealmDatabase.GetMessage(app.Bob, chat.Messages.First().MessageToken) != null);
            // The group's message forwarded to Bob reaches his chat with Alice.
            app.Ui.Run(() => chat.ForwardMessage(new List<Message> { RealmDatabase.GetMessage(app.Alice, chat.Messages.First().MessageToken) }, new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.User) }));
            // Forwarding to bob as a User lands the text in alice's one-to-one chat with bob.
            Eventually(() => RealmDatabase.GetMessages(app.Alice, app.Bob).ToList().Any(m => m.Text == "rehearsal at 8"));
            // A text of a one-to-one chat forwarded into the group reaches it as a group message.
            var text = app.Send(app.Alice, app.Bob, "bring the amp", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Alice, text.MessageToken) != null);
            // Forwarded to the group with FriendType.Group, so it is expected to arrive as a group
            // message.
            app.Ui.Run(() => chat.ForwardMessage(new List<Message> { RealmDatabase.GetMessage(app.Alice, text.MessageToken) }, new List<SelectedFriendInfo> { new SelectedFriendInfo(group, FriendType.Group) }));
            // Bob's database must hold it with the group's id.
            Eventually(() => RealmDatabase.GetInstance(app.Bob).All<Message>().Any(m => m.GroupId == group && m.Text == "bring the amp"));
            app.Switch(app.Bob);
            var bobs = app.Ui.Run(() => new ConversationViewModel(group));
            Eventually(() => app.Ui.Run(() => bobs.Friend) != null);
            // Bob's own group chat, loaded while he is active.
            app.Ui.Run(() => bobs.LoadMessagesCommand.Execute(0));
            // Bob sees alice as the sender, with her display name on the message.
            Eventually(() => app.Ui.Run(() => bobs.Messages?.Any(m => m.Sender == app.Alice && m.SenderName == "Alice Archer" && m.Text == "rehearsal at 8")) == true);
        }

        [Fact]
        public void MessagesAreRepliedToTaggedDraftedAndDeletedForMe()
        {
            // Alice's message to bob is the one replied to, tagged and deleted below.
            var first = app.Send(app.Alice, app.Bob, "lunch?", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Alice, first.MessageToken) != null);
            var chat = app.Ui.Run(() => new ConversationViewModel(app.Bob) { MessageType = MessageType.Text });
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            // Reads the message fresh from alice's database each time, so each command gets the
            // stored copy.
            List<Message> First() => new List<Message> { RealmDatabase.GetMessage(app.Alice, first.MessageToken) };

            // The reply fields are set by hand, as the chat screen would set them, before sending.
            app.Ui.Run(() => { chat.Text = "12:30 then"; chat.isReplyMsg = true; chat.replyMsgToken = first.MessageToken; chat.SendMessageCommand.Execute(0); });
            // The reply reaches bob with its flag and the token of the message it answers.
            Eventually(() => RealmDatabase.GetInstance(app.Bob).All<Message>().Any(m => m.Text == "12:30 then" && m.IsReplyMsg && m.ReplyMessageToken == first.MessageToken));
            // Messages are loaded before tagging, and the action is set before the command runs.
            app.Ui.Run(() => { chat.LoadMessagesCommand.Execute(0); chat.SelectedContextAction = "TagMessages"; chat.TagMsgssActionCommand.Execute(First()); });
            Eventually(() => RealmDatabase.GetMessage(app.Alice, first.MessageToken).IsTagged);
            app.Ui.Run(() => { chat.Text = "see you"; chat.SaveDraftMsgCommand.Execute(null); });
            // The draft is kept for bob's chat in alice's database.
            Eventually(() => RealmDatabase.GetDraftMessage(app.Bob, app.Alice)?.DraftMsg == "see you");
            app.Ui.Run(() => { chat.SelectedContextAction = "DeleteMessages"; chat.DeleteMsgsCommand.Execute(First()); });
            // Delete-for-me removes alice's copy only.
            Eventually(() => RealmDatabase.GetMessage(app.Alice, first.MessageToken) == null);
            // Bob's copy stays.
            Assert.NotNull(RealmDatabase.GetMessage(app.Bob, first.MessageToken));
        }

        [Fact]
        public void WhatArrivesWhileOfflineIsDeliveredOnReconnecting()
        {
            app.Switch(app.Alice);
            // Alice's chat with bob, opened and kept, so its LastSeen text can be watched.
            var chat = app.Ui.Run(() => { var vm = new ConversationViewModel(app.Bob); vm.OnAppearing(); return vm; });
            // Bob's connection actor is fetched before the network goes down, so the finally block
            // can tell it to reconnect.
            var bobsLink = Actor($"/user/accountmanager/{app.Bob}/connection");
            // Acknowledgements of earlier chats go out first: a request on a closed link
            // reconnects it at once.
            System.Threading.Thread.Sleep(500);
            // Bob's phone loses its network (this process plays both phones).
            ActorSystemRefs.NetworkAvailable = false;
            // Told to bob's link only; alice's link stays up.
            bobsLink.Tell(NetworkDisconnected.Instance);
            // Declared outside try so the waits after finally can still use it.
            SharedClient.Messages.Message sent;
            // The finally block turns the network back on and reconnects bob's link, even when a
            // check fails.
            try
            {
                // Alice's chat shows bob as Offline once his link is down.
                Eventually(() => app.Ui.Run(() => chat.LastSeen) == "Offline");
                // The chat asks when he was last seen.
                app.Ui.Run(() => chat.LastSeenTime());
                // The text starts with this prefix; the time after it is not checked.
                Eventually(() => app.Ui.Run(() => chat.LastSeen).StartsWith("last seen today at "));
                sent = app.Send(app.Alice, app.Bob, "call me when you're back", MessageType.Text);
                // Sent means the server took the message, while bob's database still lacks it.
                Eventually(() => RealmDatabase.GetMessage(app.Alice, sent.MessageToken)?.Status == MessageStatus.Sent);
                Assert.Null(RealmDatabase.GetMessage(app.Bob, sent.MessageToken));
                // A link of his phone closed once it has been sent what waited, as the phone's start
                // connects twice, acknowledges nothing: the message waits on.
                var inbox = Inbox.Create(ActorSystemRefs.System);
                // A raw link to the chat server with the inbox as its receiver.
                var link = new DotNettyClient(app.Store.ChatUrl, inbox.Receiver, "1");
                link.ConnectAsync().Wait();
                lock (app.Store)
                    link.SendRequest(new AuthenticationRequestV1 { UserId = app.Bob, DeviceId = app.Store.DevicesOf(app.Bob).Single().DeviceId });
                // Waits at most 20 seconds for the missed-events notice and fails if none comes;
                // its content is never acknowledged.
                inbox.ReceiveWhere(m => m is ESS.ServerClient.Core.Events.OfflineMissedEventV1, TimeSpan.FromSeconds(20));
                // Closed without acknowledging, so the message is expected to stay waiting for
                // bob's real link.
                link.CloseAsync().Wait();
            }
            finally
            {
                ActorSystemRefs.NetworkAvailable = true;
                // Bob's real link is reconnected; the waits below expect it to receive what was
                // waiting.
                bobsLink.Tell(new NetworkConnected(NetworkType.WiFi));
            }

            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
            // Alice's open chat sees bob come back online.
            Eventually(() => app.Ui.Run(() => chat.LastSeen) == "Online");
        }
        [Fact]
        public void ACallToAPhoneAlreadyInACallEndsBusyAndIsLoggedOnBothUntilDeleted()
        {
            var seen = app.Navigation.Log.Count;
            app.Switch(app.Alice);
            // The dialing screen is opened first, so it can show the call's status.
            var dialing = app.Ui.Run(() => { var vm = new DialingViewModel(); vm.OnAppearing(); return vm; });
            var dashboard = app.Ui.Run(() => new DashboardViewModel());
            // A one-to-one call picked from the dashboard, as the friend picker would answer.
            dashboard.Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.Friend) }, SelectionMode.OneToOneCall));
            Eventually(() => app.NavigatedTo("DialingPage", seen));
            // The third parameter of the dialing page is the call's id, used to find the call
            // logs.
            var sid = (string)((object[])app.Args("DialingPage", seen)[1])[2];

            // Bob's account is on this phone, which is dialing: his side answers busy.
            Eventually(() => RealmDatabase.GetCallRecord(app.Bob, sid) != null);
            // The dialing screen shows the busy status as this exact text.
            Eventually(() => app.Ui.Run(() => dialing.DialStatusText) == "UserBusy");
            // After the busy answer this phone has no call going on.
            Assert.Equal(SharedClient.Services.VOIP.CallState.Idle, SharedUtils.CurrentCallState);

            // The calls tab lists the call until it is deleted there.
            var calls = app.Ui.Run(() => { var vm = new CallsLogViewModel(); vm.OnAppearing(); return vm; });
            // The calls tab lists the call by its id; CallsList may be null before it loads.
            Eventually(() => app.Ui.Run(() => calls.CallsList?.Any(c => c.VoiceCallSid == sid) == true));
            // Deletes alice's record through the calls tab.
            app.Ui.Run(() => calls.DeleteCallLogCommand.Execute(new List<VoiceCallLog> { RealmDatabase.GetCallRecord(app.Alice, sid) }));
            Eventually(() => RealmDatabase.GetCallRecord(app.Alice, sid) == null);
        }
        [Fact]
        public void AProfilePictureReachesTheContactsThroughStorage()
        {
            app.Switch(app.Alice);
            // 3000 bytes of (byte)(i * 3); for example, i = 100 gives 300, stored as 44.
            var picture = Enumerable.Range(0, 3000).Select(i => (byte)(i * 3)).ToArray();
            // The crop screen keeps the cropped picture in the profile folder.
            var path = Path.Combine(new AccountSettings(app.Alice).ProfileBasePath, app.Alice + ".jpg");
            // Written before the save command, which is given the path.
            File.WriteAllBytes(path, picture);
            // The model is given the same bytes as the file.
            app.Ui.Run(() => new CropImageViewModel { UserID = app.Alice, profileBitmap = picture }.SaveImageCommand.Execute(path));

            // Bob's profile folder, where alice's picture is expected under her own id.
            var bobs = Path.Combine(new AccountSettings(app.Bob).ProfileBasePath, app.Alice + ".jpg");
            // A byte-exact copy, not just a file with that name.
            Eventually(() => File.Exists(bobs) && File.ReadAllBytes(bobs).SequenceEqual(picture));
        }
        [Fact]
        public void AnAccountDeletedLeavesThePhoneAndTheOthersRunOn()
        {
            lock (app.Store)
                app.Store.Users.Add(new Server.User { UserId = "grace", Email = "grace@acme.example", Password = "grace-pass", DisplayName = "Grace Gray", TenantId = 1, Licence = "valid", DeviceLimit = 3 });
            // A third account, signed in just for deletion.
            var grace = app.SignIn("grace@acme.example", "grace-pass");
            // The current actor system is kept, so its replacement can be detected.
            var system = ActorSystemRefs.System;
            // As the dashboard's long press on another account than the active one does.
            app.Switch(app.Alice);
            // Deletes grace while alice is active; the empty next account id leaves the active
            // account alone.
            app.Ui.Run(() => new DashboardViewModel { SelectedAccountId = grace, DeleteModeNextAccountId = "" }.DeleteCurrentAccountCommand.Execute(null));

            // The actor system is replaced by a new one.
            Eventually(() => ActorSystemRefs.System != system && ActorSystemRefs.System != null);
            // Grace's devices are gone from the server.
            Eventually(() => { lock (app.Store) return app.Store.DevicesOf(grace).Count == 0; });
            Assert.DoesNotContain(grace, AppSettings.Instance.GetAccounts());
            // Grace has no account manager actor in the new system.
            Assert.Null(Actor("/user/accountmanager/" + grace));
            // The remaining accounts sign in again, and a message between them still gets through.
            SignedInAgain();
            var sent = app.Send(app.Alice, app.Bob, "still here?", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
        }
        [Fact]
        public void AFileUploadedFromTheFilesTabIsStoredInTheCloud()
        {
            app.Switch(app.Alice);
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllText(file, "minutes of the meeting");
            // The upload takes a list holding the account id, then the file path.
            app.Ui.Run(() => new FilesViewModel().UploadFileCommand.Execute(new List<string> { app.Alice, file }));

            // The local file item ends up Completed.
            Eventually(() => RealmDatabase.GetInstance(app.Alice).All<FileItem>().FirstOrDefault(f => f.Name == Path.GetFileName(file))?.Status == FileStatus.Completed);
        }
        [Fact]
        public void ABroadcastListKeepsItsMembersOnThePhone()
        {
            var name = "News " + Guid.NewGuid();
            app.Switch(app.Alice);
            // A broadcast list with bob only.
            app.Ui.Run(() => new DashboardViewModel().CreateTitleCommand.Execute(
                new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.Friend) }, SelectionMode.Broadcast, name)));
            Eventually(() => Group(app.Alice, name) != null);
            var list = Group(app.Alice, name).UserId;
            // The list's own chat gets the creation text.
            Eventually(() => RealmDatabase.GetMessages(list, app.Alice).ToList().Any(m => m.Text == "You created broadcast " + name));
            // Bob is the only participant of the list.
            Assert.Equal(new[] { app.Bob }, RealmDatabase.GetGroupParticipants(app.Alice, list).Select(p => p.FriendId));
            // A message in the list's chat reaches each member as a message of its own.
            var chat = app.Ui.Run(() => new ConversationViewModel(list) { Text = "offer ends friday", MessageType = MessageType.Message });
            Eventually(() => app.Ui.Run(() => chat.Friend) != null);
            app.Ui.Run(() => chat.SendMessageCommand.Execute(0));
            // Bob gets a one-to-one message from alice, not a message to the list.
            Eventually(() => RealmDatabase.GetMessages(app.Alice, app.Bob).ToList().Any(m => m.Text == "offer ends friday"));
            // So does a message forwarded to the list.
            app.Ui.Run(() => chat.ForwardMessage(new List<Message> { RealmDatabase.GetMessages(list, app.Alice).ToList().First(m => m.Text == "offer ends friday") }, new List<SelectedFriendInfo> { new SelectedFriendInfo(list, FriendType.Broadcast) }));
            // Two copies: the first send and the forward.
            Eventually(() => RealmDatabase.GetMessages(app.Alice, app.Bob).ToList().Count(m => m.Text == "offer ends friday") == 2);

            var info = app.Ui.Run(() => new GroupInfoViewModel { GroupId = list, SelectedGroupParticipants = new List<Friend> { RealmDatabase.GetFriend(app.Bob, app.Alice) } });
            // Bob is removed from the list.
            app.Ui.Run(() => info.RemoveBroadcastParticipaintCommand.Execute(null));
            // The list keeps no participants.
            Eventually(() => RealmDatabase.GetGroupParticipants(app.Alice, list).Count == 0);
            app.Ui.Run(() => info.DeleteBroadcastCommand.Execute(null));
            // The list's entry is gone from alice's database.
            Eventually(() => RealmDatabase.GetFriend(list, app.Alice) == null);
        }
        [Fact]
        public void WipingTheDataRemovesTheAccountAndItsDeviceAndLeadsToWelcome()
        {
            lock (app.Store)
                app.Store.Users.Add(new Server.User { UserId = "henry", Email = "henry@acme.example", Password = "henry-pass", DisplayName = "Henry Hill", TenantId = 1, Licence = "valid", DeviceLimit = 3 });
            // A fourth account, signed in just for the wipe.
            var henry = app.SignIn("henry@acme.example", "henry-pass");
            // Henry's device record is stored before the wipe.
            Eventually(() => RealmDatabase.GetDeviceInfo(new AccountSettings(henry).DeviceId, henry) != null);
            var seen = app.Navigation.Log.Count;

            // The wipe is run from the settings.
            app.Ui.Run(() => new SettingsViewModel().WipeDataCommand.Execute(null));

            Eventually(() => app.NavigatedTo("WelcomePage", seen));
            // As the welcome screen does after a wipe with accounts left.
            app.Ui.Run(() => { ActorSystemRefs.IsAccountActorsCreated = false; ActorSystemRefs.Initialize(); ActorSystemRefs.InitializeAccountActors(); });
            // The welcome page is opened with WipeAction as its only parameter.
            Assert.Equal(new object[] { "WipeAction" }, app.Args("WelcomePage", seen)[1]);
            Assert.DoesNotContain(henry, AppSettings.Instance.GetAccounts());
            // Henry's devices are gone from the server.
            Eventually(() => { lock (app.Store) return app.Store.DevicesOf(henry).Count == 0; });
            // The accounts left sign in again, and a message still gets through.
            SignedInAgain();
            var sent = app.Send(app.Alice, app.Bob, "after the wipe", MessageType.Text);
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
        }
        [Fact]
        public void AfterAWipeOnThePhoneTheAccountLeftIsConnectedAgain()
        {
            lock (app.Store)
            {
                // Two tenants, for kim's two accounts that share one email and password.
                app.Store.Tenants.Add(new Server.Tenant { Id = 7, Name = "Wayne" });
                app.Store.Tenants.Add(new Server.Tenant { Id = 8, Name = "Oscorp" });
                foreach (var (id, tenant) in new[] { ("kim", 7), ("kim.oscorp", 8) })
                    app.Store.Users.Add(new Server.User { UserId = id, Email = "kim@wayne.example", Password = "kim-pass", DisplayName = "Kim Kerr", TenantId = tenant, Licence = "valid", DeviceLimit = 3 });
                app.Store.Users.Add(new Server.User { UserId = "leo", Email = "leo@wayne.example", Password = "leo-pass", DisplayName = "Leo Lane", TenantId = 7, Licence = "valid", DeviceLimit = 3 });
            }
            // Leo's account on this phone, in tenant 7.
            var leo = app.SignIn("leo@wayne.example", "leo-pass", "7");
            using var kim = new HostPhone();
            // Kim's Wayne account, then her Oscorp account added from the radial menu, which the wipe removes.
            kim.SignIn("kim@wayne.example", "kim-pass", app.RestUrl, 0);
            // Adds another account from the radial menu on kim's phone.
            kim.Do("radial Add Account", "button positive");
            // The second sign-in, into the second tenant, marked as an added account.
            kim.SignIn("kim@wayne.example", "kim-pass", app.RestUrl, 1, added: true);
            // The added account shows up in the radial menu.
            kim.Shows("SfRadialMenuItem \"kim.oscorp\"", 90);
            // Wipes from the menu, goes back to the welcome screen, then launches the app again.
            kim.Do("menu #1", "tap tv_wipe", "button positive", "wait Welcome", "back", "launch", "wait Dashbaord");

            // The dashboard reappears after the launch, found in the output logged after it.
            kim.Until("== DashbaordActivity", 60, from: "> launch");
            // Leo's database lists kim's device again.
            Eventually(() => RealmDatabase.GetDevices("kim", leo).Any(), 30);
            app.Send(leo, "kim", "after the wipe", MessageType.Text);
            // Kim's phone shows leo's message.
            kim.Shows("Leo Lane: after the wipe", 60);
        }
        [Fact]
        public void WhatIsSharedFromAnotherAppGoesToTheContactsAndGroupsPicked()
        {
            // CreateGroup leaves alice active, with bob in the group.
            var group = CreateGroup("Readers " + Guid.NewGuid());
            // The shared text starts with a line break, which the checks below expect to be gone
            // from the stored message.
            var dashboard = app.Ui.Run(() => new DashboardViewModel { SharedContent = "\nhttps://example.org/article", SharedContentMsgType = MessageType.Text });
            // Shared to bob and to the group at once.
            dashboard.Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(app.Bob, FriendType.Friend), new SelectedFriendInfo(group, FriendType.Group) }, SelectionMode.SendData));

            // Bob's one-to-one chat with alice gets the link.
            Eventually(() => RealmDatabase.GetMessages(app.Alice, app.Bob).ToList().Any(m => m.Text == "https://example.org/article"));
            // The group's chat in bob's database gets it too, with alice as sender.
            Eventually(() => RealmDatabase.GetMessages(group, app.Bob, true).ToList().Any(m => m.Sender == app.Alice && m.Text == "https://example.org/article"));

            // A file shared to the group goes through storage into the group's chat.
            var shared = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            // A three-byte file shared to the group.
            File.WriteAllBytes(shared, new byte[] { 1, 2, 3 });
            // The file-info service is replaced again before sharing the file.
            ActorSystemRefs.FileInfo = Calls.Of<SharedClient.Services.IFileInfo>(out _);
            var files = app.Ui.Run(() => new DashboardViewModel { SharedContent = shared, SharedContentMsgType = MessageType.File });
            files.Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo(group, FriendType.Group) }, SelectionMode.SendData));
            // HasFlag accepts any message type whose bits include File.
            Eventually(() => RealmDatabase.GetMessages(group, app.Bob, true).ToList().Any(m => m.Sender == app.Alice && m.Type.HasFlag(MessageType.File)), 60);
        }
        [Fact]
        public void SwitchingTheTransportReconnectsTheChatLink()
        {
            // Bob's link is the one switched.
            app.Switch(app.Bob);
            // Set again once the new link has signed in.
            SharedUtils.DicAuthStatus[app.Bob] = false;
            // The transport mode is switched from bob's settings.
            app.Ui.Run(() => new SettingsViewModel().SwitchProtocolModeCommand.Execute(null));
            // Bob is signed in again on the new link.
            SignedInAgain();

            var sent = app.Send(app.Alice, app.Bob, "over the new link", MessageType.Text);
            // A message reaches bob over the new link.
            Eventually(() => RealmDatabase.GetMessage(app.Bob, sent.MessageToken) != null);
        }
    }
}
