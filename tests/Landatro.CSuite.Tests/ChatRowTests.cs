/*
 * Puts a new tenant with two users into the test back end and signs them in, Otto in this process
 * and Nina on the host phone. It then drives Nina's chat screen and checks three things: a message
 * row can be tagged and untagged, a recorded voice message reaches Otto, and the voice message
 * plays and pauses from its own row. Each phone step waits for what the screen shows before the
 * next step runs.
 */
using System.IO;
using System.Linq;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Helpers;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The chat's rows as the phone shows them: Nina on the phone host (as in CallTests), Otto on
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
            // The server's REST handlers read the store under this same lock, so the tenant and
            // the users are added while no request is reading those lists.
            lock (app.Store)
            {
                app.Store.Tenants.Add(new Server.Tenant { Id = 5, Name = "Stark" });
                app.Store.Users.Add(new Server.User { UserId = "nina", Email = "nina@stark.example", Password = "nina-pass", DisplayName = "Nina North", TenantId = 5, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e5001", VoicePassword = "v-nina" });
                app.Store.Users.Add(new Server.User { UserId = "otto", Email = "otto@stark.example", Password = "otto-pass", DisplayName = "Otto Oak", TenantId = 5, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e5002", VoicePassword = "v-otto" });
            }
            // Otto's team is given as "5", the tenant's id as text, which the REST routes accept
            // as well as the name "Stark".
            var otto = app.SignIn("otto@stark.example", "otto-pass", "5");
            using var nina = new CallTests.HostPhone();
            nina.SignIn("nina@stark.example", "nina-pass", app.RestUrl);
            nina.Do("radial New Chat");
            nina.Shows("TextView \"Otto Oak\"", 30);
            nina.Do("tap rvguest_users 0");
            // Otto's message goes to the phones his contacts list for Nina.
            Eventually(() => RealmDatabase.GetDevices("nina", otto).Any(), 30);
            app.Send(otto, "nina", "tag me", MessageType.Text);
            nina.Shows("TextView \"tag me\"", 30);

            nina.Do("long conversation_recycler_view 0", "menu menu_item_Tag");
            nina.Shows("ivtag ImageView", 30, from: "menu_item_Tag", whole: true);
            nina.Do("long conversation_recycler_view 0", "menu menu_item_UnTag");
            nina.Shows("ivtag ImageView gone", 30, from: "menu_item_UnTag", whole: true);

            // A voice message recorded in the chat reaches Otto; its row plays it and pauses it.
            nina.Do("radial Audio", "tap iv_start_voice_record", "wait 10", "tap iv_start_voice_record", "wait 1", "tap iv_send_recorded_voice");
            // Otto's copy counts only once its file exists at its local path, so this waits for
            // the audio to be downloaded and not only for the message to arrive.
            Eventually(() => RealmDatabase.GetMessages("nina", otto).ToList().Any(m => m.Type.HasFlag(MessageType.Audio) && File.Exists(SharedUtils.GetFileAbsolutePath(m, otto))), 60);
            // Row 1 is the voice message, below the text row 0. Tapping the row starts playback
            // and its toggle shows checked; tapping the toggle pauses it and the toggle shows
            // unchecked.
            nina.Do("tap conversation_recycler_view 1");
            nina.Shows("tb_play_pause ToggleButton checked", 30, from: "tap conversation_recycler_view 1", whole: true);
            nina.Do("tap conversation_recycler_view 1 tb_play_pause");
            nina.Shows("tb_play_pause ToggleButton unchecked", 30, from: "1 tb_play_pause", whole: true);
        }
    }
}
