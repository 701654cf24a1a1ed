/*
 * Runs whole client flows against the shared Backend fixture: sending and receiving messages,
 * recents, account creation and password reset through their view models, notes, shredding, vapor
 * messages, licences, reseeding, groups and device lists. Each test drives the client the way the
 * app does, through app.Send, view model commands run on app.Ui, or messages told to
 * ActorSystemRefs.AccountManager. It then checks the per-account Realm stores, the fixture's
 * Store, navigation log or actor tree. The fixture's users, stores and actors carry over from test
 * to test, so several tests call app.Switch before telling the manager anything, and every read of
 * app.Store is done under its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Akka.Actor;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The jobs whose parts were joined, each from where the app starts it, against the back end
    /// stand-in.
    /// </summary>
    [Collection("Backend")]
    public class JoinedJobsTests
    {
        /// <summary>
        /// One fixture serves every test in the "Backend" collection, so state left by one test is
        /// seen by the next; names that must not clash are made from fresh Guids.
        /// </summary>
        readonly Backend app;

        public JoinedJobsTests(Backend app) => this.app = app;

        [Fact]
        public void TextAndLocationAreSentAtOnceAndArriveWithoutAttachments()
        {
            // The two sends follow each other with no wait between them.
            var text = app.Send(app.Alice, app.Bob, "hello Bob", MessageType.Text);
            var location = app.Send(app.Alice, app.Bob, "52.52,13.40", MessageType.Location);

            // Only the location, sent second, is waited for; the text's copy is then read at once,
            // so the test expects it to have arrived by that point.
            Eventually(() => RealmDatabase.GetMessage(app.Bob, location.MessageToken) != null);
            Assert.Equal("hello Bob", RealmDatabase.GetMessage(app.Bob, text.MessageToken).Text);
            // A location message has no file item on the receiving side.
            Assert.Null(RealmDatabase.GetFileItemFromMessageToken(app.Bob, location.MessageToken));
        }

        [Fact]
        public void RecentsKeepOneEntryPerChatWithItsLastMessageUntilTheChatIsOpened()
        {
            app.Send(app.Bob, app.Alice, "first", MessageType.Text);
            app.Send(app.Bob, app.Alice, "second", MessageType.Text);
            // A local function rather than a stored value, so every call queries the store again;
            // SingleOrDefault throws if the chat ever has two recent entries.
            RecentActivity Recent() => RealmDatabase.GetRecenActivityItems(app.Alice).SingleOrDefault(r => r.UserName == app.Bob);

            // The entry must come to hold "second", which shows the later message replaces the
            // chat's entry rather than adding another.
            Eventually(() => Recent()?.Message == "second");
            Assert.True(Recent().IsDirty);
            // The receiving account is made active first, so the RemoveDirtyRecents told to the
            // manager reaches that account.
            app.Switch(app.Alice);
            ActorSystemRefs.AccountManager.Tell(new RemoveDirtyRecents(app.Bob, Core.RecentActivityType.DirtyMessage));
            Eventually(() => !Recent().IsDirty);
        }

        [Fact]
        public void CreateAccountRegistersTheUserAndGoesOnToThePhoto()
        {
            // NavigatedTo is given this count so that only navigations logged after it count; an
            // earlier test's visit to the same page is not mistaken for this one.
            var seen = app.Navigation.Log.Count;
            // The view model is built and its command executed on the UI thread through
            // app.Ui.Run, as a page would.
            app.Ui.Run(() => new CreateAccountViewModel { FirstName = "Erin", LastName = "Evans", Password = "erin-pass", Team = "Acme", TeamOrganization = "1" }
                .SubmitCommand.Execute(null));

            Eventually(() => app.NavigatedTo("TakePhotoPage", seen));
            lock (app.Store)
                Assert.Equal("Erin Evans", app.Store.FindUser(ActorSystemRefs.ActiveAccount).DisplayName);
        }

        [Fact]
        public async Task ResetPasswordSetsThePasswordOfTheUserSignedIn()
        {
            // The user signs in through ValidateAccount before the reset, and the navigation count
            // is taken only after, so the sign-in does not count towards the navigation checked
            // below.
            await ActorSystemRefs.AccountAPIActor.Ask(new ValidateAccount("carol@acme.example", "carol-pass", "1", app.RestUrl));
            var seen = app.Navigation.Log.Count;
            app.Ui.Run(() => new ResetPasswordViewModel { UserId = "carol", Password = "carol-new", Team = "Acme", TeamOrganization = "1" }
                .SubmitCommand.Execute(null));

            Eventually(() => app.NavigatedTo("TakePhotoPage", seen));
            lock (app.Store)
                Assert.Equal("carol-new", app.Store.FindUser("carol").Password);
        }

        [Fact]
        public void NotesListHearsOfASavedNote()
        {
            app.Switch(app.Alice);
            var loads = 0;
            // The handler is attached before OnAppearing so that every PropertyChanged, including
            // those raised while loading, adds to loads.
            var notes = app.Ui.Run(() => { var vm = new NotesViewModel(); vm.PropertyChanged += (s, e) => loads++; vm.OnAppearing(); return vm; });
            // Appearing raises two property changes; waiting for both keeps them from being
            // counted after the save.
            Eventually(() => loads == 2);
            var note = new NoteItem { NoteId = Guid.NewGuid().ToString(), Name = "Groceries", ModifiedDate = DateTimeOffset.UtcNow };
            ActorSystemRefs.AccountManager.Tell(new SaveNoteItem(note, NoteActionType.Add));

            // A third change, two plus one, is the list reloading after the note was saved.
            Eventually(() => loads == 3);
            // NotesList is read on the UI thread, where the view model is updated.
            Assert.Contains(app.Ui.Run(() => notes.NotesList), n => n.NoteId == note.NoteId);
        }

        [Fact]
        public void ShreddingDeletesTheMessagesBeforeTheChosenDate()
        {
            app.Switch(app.Alice);
            // Shred mode is opened the way the app opens it before the messages are written.
            app.Ui.Run(() => new ShredModeViewModel().OnAppearing());
            var realm = RealmDatabase.GetInstance(app.Alice);
            var old = Guid.NewGuid().ToString();
            // A plain message thirty days old, written straight into the receiving account's
            // store.
            realm.Write(() => realm.Add(new SharedClient.Models.Message { MessageToken = old, Sender = app.Bob, Recipient = app.Alice, CreatedAt = DateTimeOffset.UtcNow.AddDays(-30) }));
            // A file message's file goes with it.
            var cloudName = Guid.NewGuid().ToString();
            // The file lies at ChatFilesBasePath, then the sender's folder, then CloudName plus
            // the extension, the same parts the file message's text names below.
            var file = System.IO.Path.Combine(new AccountSettings(app.Alice).ChatFilesBasePath, app.Bob, cloudName + ".pdf");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
            System.IO.File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            // A file message keeps its FileMessageInfo as JSON in Text, which ties the message to
            // the file on disk.
            var text = Newtonsoft.Json.JsonConvert.SerializeObject(new FileMessageInfo { CloudName = cloudName, FileName = "report.pdf", Size = 3, Extension = ".pdf" });
            realm.Write(() => realm.Add(new SharedClient.Models.Message { MessageToken = Guid.NewGuid().ToString(), Sender = app.Bob, Recipient = app.Alice, Type = MessageType.File, Text = text, CreatedAt = DateTimeOffset.UtcNow.AddDays(-30) }));

            // The cutoff is seven days back, so both thirty-day-old messages fall before it.
            app.Ui.Run(() => new SettingsViewModel().DeleteShredMessagesCommand.Execute(DateTime.UtcNow.AddDays(-7)));

            Eventually(() => RealmDatabase.GetMessage(app.Alice, old) == null);
            Eventually(() => !System.IO.File.Exists(file));
        }

        [Fact]
        public void AVaporMessageGoesWhenItsTimeIsUpAfterSending()
        {
            // The message is sent with an evaporate value of 2.
            var vapor = app.Send(app.Alice, app.Bob, "gone soon", MessageType.PrivateMessage, evaporate: 2);

            Eventually(() => RealmDatabase.GetMessage(app.Bob, vapor.MessageToken) != null);
            // The sender's copy goes once its time is up.
            Eventually(() => RealmDatabase.GetMessage(app.Alice, vapor.MessageToken) == null);
            // The receiver's copy waits until it has been seen.
            Assert.NotNull(RealmDatabase.GetMessage(app.Bob, vapor.MessageToken));
        }

        [Fact]
        public async Task AnExpiredLicenceStopsOnlyItsOwnAccount()
        {
            // A second account signs in with a different team organization, "2", so it runs beside
            // the first one.
            var dave = app.SignIn("dave@globex.example", "dave-pass", "2");
            app.Switch(app.Alice);
            lock (app.Store)
                app.Store.FindUser(dave).Licence = "expired";
            // Dropping and restoring the network makes the running accounts connect again, where
            // the expired licence is met.
            ActorSystemRefs.AccountManager.Tell(NetworkDisconnected.Instance);
            ActorSystemRefs.AccountManager.Tell(new NetworkConnected(NetworkType.WiFi));

            // The expired account's actor under the account manager must be gone.
            Eventually(() => Actor("/user/accountmanager/" + dave) == null);
            Assert.True(new AccountSettings(dave).IsAccountLicenseExpired);
            // The account still running answers FetchDevices with its devices.
            Assert.NotEmpty(await ActorSystemRefs.AccountManager.Ask<List<string>>(new FetchDevices(app.Alice), TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public async Task ReseedingARunningAccountKeepsItsConnection()
        {
            // The connection actor of the running account is captured before the account is added
            // again.
            var connection = Actor($"/user/accountmanager/{app.Alice}/connection");
            app.Switch(app.Alice);
            // AddAccount is sent for an account that is already running, with its own saved device
            // id.
            ActorSystemRefs.AccountManager.Tell(new AddAccount(app.Alice, "Acme", new AccountSettings(app.Alice).DeviceId));
            // Waits for the manager to answer a later message before the connection is looked up
            // again.
            await ActorSystemRefs.AccountManager.Ask<List<string>>(new FetchDevices(app.Alice), TimeSpan.FromSeconds(10));

            // The same reference means the connection was neither stopped nor recreated by the
            // second AddAccount.
            Assert.Equal(connection, Actor($"/user/accountmanager/{app.Alice}/connection"));
        }

        [Fact]
        public void AGroupRemovedByItsAdminIsMarkedDeletedForItsMembers()
        {
            // A fresh Guid in the name lets the group be found by display name among groups left
            // by other tests.
            var name = "Picnic " + Guid.NewGuid();
            app.Switch(app.Alice);
            ActorSystemRefs.AccountManager.Tell(new CreateGroupRequest(new List<string> { app.Bob }, name));
            Friend group = null;
            // The lambda assigns group as it searches, so the found friend row is kept for the
            // next steps.
            Eventually(() => (group = RealmDatabase.GetInstance(app.Bob).All<Friend>().FirstOrDefault(f => f.DisplayName == name)) != null);

            // The admin removes the group using its own device id and the group's user id.
            ActorSystemRefs.AccountManager.Tell(new RemoveGroup(app.Alice, new AccountSettings(app.Alice).DeviceId, group.UserId));

            // The member's friend row for the group stays but is flagged as deleted.
            Eventually(() => RealmDatabase.GetFriend(group.UserId, app.Bob).IsGroupDeleted);
        }

        [Fact]
        public async Task TheDevicesOfAUserAreListedWithoutASession()
        {
            // The request goes to AccountAPIActor directly, with the user id and organization
            // only, not through a signed-in account.
            var devices = await ActorSystemRefs.AccountAPIActor.Ask<List<UserDevicesList>>(new GetUserDevicesListRequest(app.Alice, "1"), TimeSpan.FromSeconds(20));

            // Exactly one device is listed, and it is the device saved in that account's settings.
            Assert.Equal(new AccountSettings(app.Alice).DeviceId, Assert.Single(devices).DeviceId);
        }
    }
}
