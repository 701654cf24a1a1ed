using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.Core;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// A group's screens on the other phone (the phone host in a process of its own, as in
    /// <see cref="CallTests"/>): Hana on this one creates the group, Ivan on the host sees it.
    /// </summary>
    [Collection("Backend")]
    public class GroupScreenTests
    {
        readonly Backend app;

        public GroupScreenTests(Backend app) => this.app = app;

        [Fact]
        public void TheOtherPhoneShowsTheGroupsEventsAndSavesOnlyANonEmptyName()
        {
            lock (app.Store)
            {
                app.Store.Tenants.Add(new Server.Tenant { Id = 4, Name = "Hooli" });
                app.Store.Users.Add(new Server.User { UserId = "hana", Email = "hana@hooli.example", Password = "hana-pass", DisplayName = "Hana Hill", TenantId = 4, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e4001", VoicePassword = "v-hana" });
                app.Store.Users.Add(new Server.User { UserId = "ivan", Email = "ivan@hooli.example", Password = "ivan-pass", DisplayName = "Ivan Ives", TenantId = 4, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e4002", VoicePassword = "v-ivan" });
            }
            var hana = app.SignIn("hana@hooli.example", "hana-pass", "4");
            using var ivan = new CallTests.HostPhone();
            ivan.SignIn("ivan@hooli.example", "ivan-pass", app.RestUrl);
            // Connected, and the contacts stored: the new chat's picker lists Hana.
            ivan.Do("radial New Chat");
            ivan.Shows("TextView \"Hana Hill\"", 30);
            ivan.Do("back");
            Eventually(() => app.Store.DevicesOf("ivan").Any(), 30);

            app.Switch(hana);
            app.Ui.Run(() => new DashboardViewModel().CreateTitleCommand.Execute(
                new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo("ivan", FriendType.Friend) }, SelectionMode.Group, "Quartet")));
            Eventually(() => RealmDatabase.GetInstance(hana).All<Friend>().Any(f => f.DisplayName == "Quartet"));
            var group = RealmDatabase.GetInstance(hana).All<Friend>().First(f => f.DisplayName == "Quartet").UserId;
            // The group's event rows show their text in Ivan's chat.
            ivan.Shows("Quartet: Hana Hill added You", 30);
            ivan.Do("tap recentsListView 0");
            ivan.Shows("conversation_item_message TextView \"Hana Hill created group Quartet\"", 30);

            // Group info: Save is off for an empty name, on for a new one, off again once it is saved.
            ivan.Do("tap action_bar_info_layout", "type edit_groupname ");
            ivan.Shows("btn_save Button disabled", 30, from: "> type edit_groupname ");
            ivan.Do("type edit_groupname Quintet", "tap btn_save");
            Eventually(() => RealmDatabase.GetFriend(group, hana).DisplayName == "Quintet", 30);
            ivan.Shows("btn_save Button disabled", 30, from: "> tap btn_save");
        }
    }
}
