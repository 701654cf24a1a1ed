using System.Linq;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;
using HostPhone = Landatro.CSuite.Tests.CallTests.HostPhone;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The contact picker (FriendsActivity) as the jobs that open it use it: a group's new member,
    /// two forwards in a row and a share on the phone host (Gina), which reach Hank on this phone.
    /// </summary>
    [Collection("Backend")]
    public class PickerTests
    {
        readonly Backend app;

        public PickerTests(Backend app) => this.app = app;

        [Fact]
        public void AMemberAddedTwoForwardsAndAShareReachTheContactsPicked()
        {
            lock (app.Store)
            {
                app.Store.Tenants.Add(new Server.Tenant { Id = 6, Name = "Umbrella" });
                foreach (var (id, name) in new[] { ("gina", "Gina Grant"), ("hank", "Hank Hill"), ("ivy", "Ivy Irwin"), ("jack", "Jack Jones") })
                    app.Store.Users.Add(new Server.User { UserId = id, Email = id + "@umbrella.example", Password = id + "-pass", DisplayName = name, TenantId = 6, Licence = "valid", DeviceLimit = 3 });
            }
            var hank = app.SignIn("hank@umbrella.example", "hank-pass", "6");
            string data, club;
            using (var gina = new HostPhone())
            {
                gina.SignIn("gina@umbrella.example", "gina-pass", app.RestUrl);
                // Connected, and the contacts stored: the new chat's picker lists Hank.
                gina.Do("radial New Chat");
                gina.Shows("TextView \"Hank Hill\"", 30);
                gina.Do("back");

                // Hank's message, forwarded back to him twice from the chat (the picker lists him under Recent chats).
                Eventually(() => RealmDatabase.GetDevices("gina", hank).Any(), 30);
                app.Send(hank, "gina", "pass it on", MessageType.Text);
                gina.Shows("Hank Hill: pass it on", 30);
                gina.Do("tap recentsListView 0");
                for (var i = 0; i < 2; i++)
                    gina.Do("long conversation_recycler_view 0", "menu menu_item_forward", "tap rvguest_users 1", "menu action_done", "wait ConversationActivity");
                Eventually(() => RealmDatabase.GetMessages("gina", hank).ToList().Count(m => m.Sender == "gina" && m.Text == "pass it on") == 2, 30);

                // A group of Hank and Ivy, to which the group's screen adds Jack (Hank, a member, stays picked).
                gina.Do("back", "wait Dashbaord", "radial New Group", "tap rvguest_users 0", "tap rvguest_users 1", "menu action_done", "type dialog Club", "button positive",
                    "wait ConversationActivity");
                // The chat has loaded its group once the action bar shows its name.
                gina.Shows("action_bar_user_name TextView \"Club\"", 30, from: "> radial New Group");
                gina.Do("tap action_bar_info_layout", "tap addUser", "tap rvguest_users 0", "tap rvguest_users 2");
                gina.Shows("menu: action_done", 30, from: "> tap addUser");
                gina.Do("menu action_done");
                // Gina's own group info lists him too.
                gina.Shows("- TextView \"Jack Jones\"", 30, from: "> tap addUser");
                Eventually(() => RealmDatabase.GetInstance(hank).All<Friend>().Any(f => f.DisplayName == "Club"), 30);
                club = RealmDatabase.GetInstance(hank).All<Friend>().First(f => f.DisplayName == "Club").UserId;
                Eventually(() => RealmDatabase.GetGroupParticipants(hank, club).Any(p => p.FriendId == "jack"), 30);
                data = gina.Data;
            }

            // Text shared from another app to the group and to Hank.
            using var sharing = new HostPhone(data, "--share-text", "shared from the browser");
            sharing.Do("tap rvguest_users 0", "tap rvguest_users 1", "menu action_done");
            Eventually(() => RealmDatabase.GetMessages("gina", hank).ToList().Any(m => m.Text == "shared from the browser"), 30);
            Eventually(() => RealmDatabase.GetMessages(club, hank, true).ToList().Any(m => m.Sender == "gina" && m.Text == "shared from the browser"), 30);
        }

        [Fact]
        public void AContactPickedInOnePickerIsNotPickedInTheNext()
        {
            app.Switch(app.Alice);
            Friend Bob(SelectionMode mode)
            {
                var picker = app.Ui.Run(() => { var vm = new FriendsViewModel(ActorRefs.Nobody) { SelectionMode = mode }; vm.OnAppearing(); return vm; });
                Eventually(() => app.Ui.Run(() => picker.FriendsList.Any(f => f.UserId == app.Bob)));
                return app.Ui.Run(() => picker.FriendsList.First(f => f.UserId == app.Bob));
            }
            // Picked in the group's picker, as its tap does.
            Bob(SelectionMode.Group).IsSelected = true;

            Assert.False(Bob(SelectionMode.Broadcast).IsSelected);
        }
    }
}
