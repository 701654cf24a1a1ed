using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Akka.Actor;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;
using Landatro.CSuite.SharedClient.ViewModels;
using Xunit;
using static Landatro.CSuite.Tests.Backend;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// A call needs two phones (the voice actor and the call state are one per phone): Erin on this
    /// one, Fred on the phone host (stubs/AndroidHost) in a process of its own, both against the
    /// back end stand-in of this process.
    /// </summary>
    [Collection("Backend")]
    public class CallTests
    {
        readonly Backend app;

        public CallTests(Backend app) => this.app = app;

        [Fact]
        public void ACallAndAConferenceAnsweredOnTheOtherPhoneConnectBothAndAreLogged()
        {
            lock (app.Store)
            {
                app.Store.Tenants.Add(new Server.Tenant { Id = 3, Name = "Initech" });
                app.Store.Users.Add(new Server.User { UserId = "erin", Email = "erin@initech.example", Password = "erin-pass", DisplayName = "Erin Evans", TenantId = 3, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e3001", VoicePassword = "v-erin" });
                app.Store.Users.Add(new Server.User { UserId = "fred", Email = "fred@initech.example", Password = "fred-pass", DisplayName = "Fred Ford", TenantId = 3, Licence = "valid", DeviceLimit = 3, VoiceNumber = "e3002", VoicePassword = "v-fred" });
            }
            var erin = app.SignIn("erin@initech.example", "erin-pass", "3");
            Eventually(() => RealmDatabase.GetFriend("fred", erin) != null);
            var dashboard = app.Ui.Run(() => new DashboardViewModel());
            // Erin calls Fred from the dashboard's contact picker: the dialing screen and the call's id.
            (DialingViewModel, string) Call(SelectionMode mode)
            {
                var seen = app.Navigation.Log.Count;
                var screen = app.Ui.Run(() => { var vm = new DialingViewModel(); vm.OnAppearing(); return vm; });
                dashboard.Actor.Tell(new SelectedFriends(new List<SelectedFriendInfo> { new SelectedFriendInfo("fred", FriendType.Friend) }, mode));
                Eventually(() => app.NavigatedTo("DialingPage", seen));
                return (screen, (string)((object[])app.Args("DialingPage", seen)[1])[2]);
            }
            // Fred's phone isn't on yet: the call is turned away at once and its screen closes.
            var (unreachable, _) = Call(SelectionMode.OneToOneCall);
            Eventually(() => app.Ui.Run(() => unreachable.IsCallScreenClose), 30);
            Eventually(() => SharedUtils.CurrentCallState == CallState.Idle);

            using var fred = new HostPhone();
            fred.SignIn("fred@initech.example", "fred-pass", app.RestUrl);
            // Connected, and the contacts stored: the new chat's picker lists Erin.
            fred.Do("radial New Chat");
            fred.Shows("TextView \"Erin Evans\"", 30);
            fred.Do("back");
            Eventually(() => app.Store.DevicesOf("fred").Any(), 30);
            // His devices screen shows his phone's platform and the version it registered with.
            fred.Do("menu #1", "tap tv_devices");
            fred.Shows("\"Android 1.", 30);
            fred.Do("back", "back");

            app.Switch(erin);
            var (dialing, sid) = Call(SelectionMode.OneToOneCall);

            fred.Until("IncomingCallActivity", 30);
            fred.Do("tap accept_call");
            Eventually(() => app.Ui.Run(() => dialing.IsCallAnswered), 30);
            Assert.Equal((CallState.InCall, CallStatus.Answered), (SharedUtils.CurrentCallState, SharedUtils.CurrentCallStatus));
            fred.Shows("Connected 00:0", 30);

            app.Ui.Run(() => dialing.EndCallCommand.Execute(new HangUpCall(sid, true, CallDisconnectedReason.CancelCall, erin)));
            Eventually(() => SharedUtils.CurrentCallState == CallState.Idle);
            Eventually(() => RealmDatabase.GetCallRecord(erin, sid)?.CallType == CallType.OutGoingCall);
            Assert.Equal("Fred Ford", RealmDatabase.GetCallRecord(erin, sid).DisplayName);
            fred.Until("DashbaordActivity", 30, from: "accept_call");
            fred.Shows("Erin Evans, Incoming", 30);

            // A conference: Fred joins Erin's room.
            var (conferenceDialing, conference) = Call(SelectionMode.P2GroupCall);
            fred.Until("IncomingCallActivity", 30, from: "Erin Evans, Incoming");
            fred.Do("tap accept_call");
            Eventually(() => app.Ui.Run(() => conferenceDialing.IsCallAnswered), 30);
            fred.Shows("Connected 00:0", 30, from: "Erin Evans, Incoming");
            app.Ui.Run(() => conferenceDialing.EndCallCommand.Execute(new HangUpCall(conference, true, CallDisconnectedReason.CancelCall, erin)));
            fred.Shows("Erin Evans( Initiator ), JoinedCall", 30);
        }

        /// <summary>
        /// The app on the phone host, in its own process with its own data folder; what the user
        /// does goes to its standard input, what it shows comes back from its standard output.
        /// </summary>
        internal sealed class HostPhone : IDisposable
        {
            readonly Process process;
            readonly ConcurrentQueue<string> output = new ConcurrentQueue<string>();
            /// <summary>The phone's data folder, for a later start on the same phone.</summary>
            public readonly string Data;

            public HostPhone(string data = null, params string[] arguments)
            {
                Data = data ?? Path.Combine(Path.GetTempPath(), "landatro-phone-" + Guid.NewGuid().ToString("N"));
                var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
                // With this assembly's dependencies, which are the ones copied beside the host.
                foreach (var argument in new[] { "exec", "--depsfile", "Landatro.CSuite.Tests.deps.json", "--runtimeconfig", "Landatro.CSuite.Tests.runtimeconfig.json", "Landatro.CSuite.AndroidHost.dll" })
                    start.ArgumentList.Add(argument.EndsWith(".json") || argument.EndsWith(".dll") ? Path.Combine(AppContext.BaseDirectory, argument) : argument);
                start.ArgumentList.Add(Data);
                foreach (var argument in arguments)
                    start.ArgumentList.Add(argument);
                process = Process.Start(start);
                process.OutputDataReceived += (_, e) => output.Enqueue(e.Data ?? "");
                process.BeginOutputReadLine();
            }

            public void Do(params string[] commands)
            {
                foreach (var command in commands)
                    process.StandardInput.WriteLine(command);
            }

            /// <summary>
            /// Signs in through the screens, as a new user does, on the server at the URL: from the
            /// welcome screen, or from the server choice for an <paramref name="added"/> account;
            /// <paramref name="team"/> is the row of the team choice, for an e-mail with more than one team.
            /// </summary>
            public void SignIn(string email, string password, string url, int? team = null, bool added = false)
            {
                if (!added)
                    Do("tap btnstarted");
                Do("tap btnenterprise", $"type edemail {email}", $"type edurl {url}", "tap btn_continue");
                if (team != null)
                    Do($"tap teamselectionlist {team}");
                Do($"type edpassword {password}", "tap btn_signin", "tap takePhotoBtn", "button positive", "tap cameracapture", "wait Dashbaord");
                Until("DashbaordActivity", 90);
            }

            /// <summary>Waits until a line the phone printed (after the line holding <paramref name="from"/>) holds the text.</summary>
            public void Until(string text, int seconds, string from = null)
            {
                Eventually(() => Printed(text, from), seconds);
            }

            /// <summary>Shows the screen every second until it holds the text (as a whole line, with <paramref name="whole"/>).</summary>
            public void Shows(string text, int seconds, string from = null, bool whole = false)
            {
                for (var end = DateTime.UtcNow.AddSeconds(seconds); !Printed(text, from, whole); Thread.Sleep(1000))
                {
                    Assert.True(DateTime.UtcNow < end, "Timed out waiting for the phone, which shows:\n" + string.Join("\n", output.TakeLast(40)));
                    Do("show");
                }
            }

            internal bool Printed(string text, string from, bool whole = false) => output.SkipWhile(line => from != null && !line.Contains(from)).Any(line => whole ? line.Trim() == text : line.Contains(text));

            public void Dispose()
            {
                process.Kill(true);
                process.WaitForExit();
            }
        }
    }
}
