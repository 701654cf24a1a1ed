using System.IO;
using System.Linq;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The chat's rows as the phone shows them: Gina on the phone host (as in CallTests), Hank on
    /// this phone.
    /// </summary>
    [Collection("Backend")]
    public class ChatRowTests
    {
        readonly Backend app;

        public ChatRowTests(Backend app) => this.app = app;

        [Fact]
        public void ATaggedRowShowsItsMarkAndARecordedAudioMessagePlaysFromItsRow()
        {
            lock (app.Store)
            {
                app.Store.Tenants.Add(new Server.Tenant { Id = 4, Name = "Hooli" });
                app.Store.Users.Add(new Server.User { UserId = "gina", Email = "gina@hooli.example", Password = "gina-pass", DisplayName = "Gina Green", TenantId = 4, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e4001", VoicePassword = "v-gina" });
                app.Store.Users.Add(new Server.User { UserId = "hank", Email = "hank@hooli.example", Password = "hank-pass", DisplayName = "Hank Hill", TenantId = 4, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e4002", VoicePassword = "v-hank" });
            }
            var hank = app.SignIn("hank@hooli.example", "hank-pass", "4");
            using var gina = new CallTests.HostPhone();
            gina.Do("tap btnstarted", "tap btnenterprise", "type edemail gina@hooli.example", $"type edurl {app.RestUrl}", "tap btn_continue",
                "type edpassword gina-pass", "tap btn_signin", "tap takePhotoBtn", "button positive", "tap cameracapture", "wait Dashbaord");
            gina.Until("DashbaordActivity", 90);
            gina.Do("radial New Chat");
            gina.Shows("TextView \"Hank Hill\"", 30);
            gina.Do("tap rvguest_users 0");
            app.Send(hank, "gina", "tag me", MessageType.Text);
            gina.Shows("TextView \"tag me\"", 30);

            gina.Do("long conversation_recycler_view 0", "menu menu_item_Tag");
            gina.Shows("ivtag ImageView", 30, from: "menu_item_Tag", whole: true);
            gina.Do("long conversation_recycler_view 0", "menu menu_item_UnTag");
            gina.Shows("ivtag ImageView gone", 30, from: "menu_item_UnTag", whole: true);

            // A voice message recorded in the chat reaches Hank; its row plays it and pauses it.
            gina.Do("radial Audio", "tap iv_start_voice_record", "wait 10", "tap iv_start_voice_record", "wait 1", "tap iv_send_recorded_voice");
            Eventually(() => RealmDatabase.GetMessages("gina", hank).ToList().Any(m => m.Type.HasFlag(MessageType.Audio) && File.Exists(SharedUtils.GetFileAbsolutePath(m, hank))), 60);
            gina.Do("tap conversation_recycler_view 1");
            gina.Shows("tb_play_pause ToggleButton checked", 30, from: "tap conversation_recycler_view 1", whole: true);
            gina.Do("tap conversation_recycler_view 1 tb_play_pause");
            gina.Shows("tb_play_pause ToggleButton unchecked", 30, from: "1 tb_play_pause", whole: true);
        }
    }
}
