using System;
using System.Collections.Generic;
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
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The jobs of shared/gaps/Jobs.md §1, each from the screen that starts it, against the back
    /// end stand-in.
    /// </summary>
    [Collection("Backend")]
    public class JobsTests
    {
        readonly Backend app;

        public JobsTests(Backend app) => this.app = app;

        object[] Args(string page, int after) => app.Navigation.Log.Skip(after).Last(c => c.Method == "NavigateTo" && Equals(c.Args[0], page)).Args;

        [Fact]
        public void TheFirstScreensLeadToTheEmailWithTheServerChoice()
        {
            var seen = app.Navigation.Log.Count;
            app.Ui.Run(() => new WelcomeViewModel().GetStartedCommand.Execute(null));
            app.Ui.Run(() => new DataServerSelectionViewModel { IsEnterpriseServer = true }.SelectAccountCommand.Execute(null));

            Assert.True(app.NavigatedTo("DataServerSelectionPage", seen));
            Assert.Equal(new object[] { true }, Args("EmailPage", seen)[1]);
        }

        [Fact]
        public void TheEmailLooksUpItsTeams()
        {
            var seen = app.Navigation.Log.Count;
            EmailViewModel Lookup(string email) => app.Ui.Run(() =>
            {
                var vm = new EmailViewModel { Email = email, EnterpriseServerUrl = app.RestUrl };
                vm.ContinueCommand.Execute(null);
                return vm;
            });

            Lookup("alice@acme.example");
            var nobody = Lookup("nobody@acme.example");
            var bob = Lookup("bob@acme.example");

            Eventually(() => app.NavigatedTo("TeamSelectionPage", seen));
            var teams = (List<TenantInfo>)((object[])Args("TeamSelectionPage", seen)[1])[1];
            Assert.Equal(new[] { "Acme", "Globex" }, teams.Select(t => t.TenantName));
            Eventually(() => app.Ui.Run(() => nobody.ShowNoTeamsError) == "Account not found, please contact admin!!");
            // Bob's account is on this phone already.
            Eventually(() => app.Ui.Run(() => bob.AccountAlreadyExist));
            Assert.False(app.NavigatedTo("SignInPage", seen));
        }

        [Fact]
        public void TheTeamChosenGoesToSignIn()
        {
            var seen = app.Navigation.Log.Count;
            var teams = new List<TenantInfo> { new TenantInfo { TenantId = 1, TenantName = "Acme" }, new TenantInfo { TenantId = 2, TenantName = "Globex" } };
            app.Ui.Run(() => new TeamsViewModel { Email = "alice@acme.example", Teams = teams, EnterpriseServerUrl = app.RestUrl }.ContinueCommand.Execute(1));

            Eventually(() => app.NavigatedTo("SignInPage", seen));
            Assert.Equal(new object[] { "alice@acme.example", teams[1], app.RestUrl }, Args("SignInPage", seen)[1]);
        }

        [Fact]
        public void SignInWritesTheAccountSettingsAndASeededAccountGoesToTheDashboard()
        {
            var seen = app.Navigation.Log.Count;
            SignInViewModel SignIn(string email, string password, string tenant) => app.Ui.Run(() =>
            {
                var vm = new SignInViewModel { Email = email, Password = password, TenantId = tenant, TenantName = "Globex", RegistrationUrl = app.RestUrl };
                vm.SignInCommand.Execute(null);
                return vm;
            });

            var wrong = SignIn("alice@acme.example", "not-her-pass", "2");
            Eventually(() => app.Ui.Run(() => wrong.UserRegistrationException) == "You have entered invalid password, please try again");
            SignIn("alice@acme.example", "alice-pass", "2");
            Eventually(() => app.NavigatedTo("TakePhotoPage", seen));
            var settings = new AccountSettings("alice.globex");
            Assert.Equal(("alice-pass", "12345", "2", app.Store.ChatUrl, app.RestUrl), (settings.AccessToken, settings.RefreshToken, settings.TenantID, settings.URL, settings.TenantURL));
            Assert.True(Guid.TryParse(settings.DeviceId, out _));
            Eventually(() => AppSettings.Instance.GetAccounts().Contains("alice.globex"));

            seen = app.Navigation.Log.Count;
            SignIn("bob@acme.example", "bob-pass", "1");
            Eventually(() => app.NavigatedTo("DashboardPage", seen));
        }

        [Fact]
        public void ContactsAndTheSupportChatAreFetchedOnConnecting()
        {
            var friends = RealmDatabase.GetFriends(app.Alice);
            Assert.Equal("Bob Baker", friends.Single(f => f.UserId == app.Bob).DisplayName);
            Assert.Contains(friends, f => f.UserId == "landatrosupport");
        }

        [Fact]
        public void TheSenderHearsTheMessageWasDeliveredAndSeen()
        {
            var sent = app.Send(app.Alice, app.Bob, "did you read this?", MessageType.Text);
            MessageStatus Status() => RealmDatabase.GetMessage(app.Alice, sent.MessageToken)?.Status ?? MessageStatus.Unsent;

            Eventually(() => Status() == MessageStatus.Delivered);
            app.Switch(app.Bob);
            app.Ui.Run(() => new ConversationViewModel(app.Alice).OnAppearing());

            Eventually(() => Status() == MessageStatus.Seen);
        }

        [Fact]
        public void TypingAndPresenceReachTheOpenChat()
        {
            app.Switch(app.Bob);
            var bobs = app.Ui.Run(() => { var vm = new ConversationViewModel(app.Alice); vm.OnAppearing(); return vm; });
            app.Switch(app.Alice);
            var alices = app.Ui.Run(() => new ConversationViewModel(app.Bob) { IsTyping = true });
            Eventually(() => app.Ui.Run(() => alices.Friend) != null);
            app.Ui.Run(() => alices.TypingEventCommand.Execute(null));
            // Once the screen's actor has told the account manager, Bob's phone is the one in hand.
            app.Ui.Run(() => { });
            app.Switch(app.Bob);

            Eventually(() => app.Ui.Run(() => bobs.IsTyping && bobs.UpdateUserTyping == "Alice Archer"));
            app.Ui.Run(() => bobs.LastSeenTime());
            Eventually(() => app.Ui.Run(() => bobs.LastSeen) == "Online");
        }

        Friend Group(string account, string name) => RealmDatabase.GetInstance(account).All<Friend>().FirstOrDefault(f => f.DisplayName == name);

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

            Eventually(() => RealmDatabase.GetGroupParticipants(app.Bob, group).Select(p => p.FriendId).OrderBy(id => id).SequenceEqual(new[] { app.Alice, app.Bob }));
            Assert.True(RealmDatabase.IsGroupAdmin(app.Bob, group, app.Alice));
            app.Ui.Run(() => new GroupInfoViewModel { GroupId = group }.EditGroupNameCommand.Execute("Film club"));
            Eventually(() => RealmDatabase.GetFriend(group, app.Bob).DisplayName == "Film club");
        }
    }
}
