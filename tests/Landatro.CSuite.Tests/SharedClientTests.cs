/*
 * Tests the shared client's pieces one at a time: settings kept on disk, the Realm queries behind
 * the screens, the MQTT framing and encryption of the chat link, the reconnect backoff of
 * DotNettyClient and the account manager's routing. The static constructor points HOME at a fresh
 * temporary folder and sets the database key before any store is opened, so every file the tests
 * make lands there. Each test makes fresh account names with NewAccount so their stores never
 * meet. Tests that change ActorSystemRefs statics or start timers undo that in finally blocks,
 * because later tests read the same statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Akka.Actor;
using DotNetty.Buffers;
using DotNetty.Codecs.Mqtt;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Channels.Embedded;
using ESS.ChatServer.NetCore.Handler;
using ESS.ServerClient.Core.Encryption;
using Hyperion;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;
using Landatro.CSuite.SharedClient.Actors;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.SharedClient.Models;
using Realms;
using Xunit;
using Message = Landatro.CSuite.SharedClient.Models.Message;

namespace Landatro.CSuite.Tests
{
    /// <summary>
    /// The shared client's rules. Its stores live under a temporary home folder, opened with a test
    /// key; the tests of this class run one after another, as they share the client's statics.
    /// </summary>
    public class SharedClientTests
    {
        /// <summary>
        /// Runs once before any member of the class is used, which puts the home folder and
        /// database key in place before the first store is opened.
        /// </summary>
        static SharedClientTests()
        {
            // A new folder for each run, so files from earlier runs are never read back.
            var home = Path.Combine(Path.GetTempPath(), "landatro-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            // Every store opened by these tests uses this key.
            SharedUtils.DBPwd = "test-database-key";
        }

        /// <summary>
        /// "acc-" followed by a Guid in 32 hex digits, with no dashes.
        /// </summary>
        static string NewAccount() => "acc-" + Guid.NewGuid().ToString("N");

        // What a restart of the app does to the stores: every file is read again from disk.
        static void RestartStores() => ((IDictionary)typeof(Realm).Assembly.GetType("Realms.RealmStore")
            .GetField("open", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();

        [Fact]
        public void AccountAndAppSettingsAreKeptAcrossARestartOfTheStore()
        {
            var account = NewAccount();
            // Only the property setters run here; the object is dropped, so the values have to be
            // kept by the setters themselves.
            new AccountSettings(account) { DisplayName = "Ann", EvaporateInterval = 30, IsShredEnabled = true, SelectedProtocolMode = 2 };
            AppSettings.Instance.LastActiveAccount = account;
            AppSettings.Instance.SelectedCodec = 512;

            RestartStores();

            var settings = new AccountSettings(account);
            Assert.Equal("Ann", settings.DisplayName);
            Assert.Equal(30, settings.EvaporateInterval);
            Assert.True(settings.IsShredEnabled);
            // Never set above, so false is the stored default.
            Assert.False(settings.IsSharesGenerated);
            // Never set above, so one day is the default shred period.
            Assert.Equal(1, settings.MessagesShredDays);
            // The protocol mode is not read back: every instance starts on DotNetty.
            Assert.Equal((int)ProtocolMode.DotNetty, settings.SelectedProtocolMode);
            // Fresh AppSettings instances after the restart, so the values come from disk and not
            // from Instance.
            Assert.Equal(account, new AppSettings().LastActiveAccount);
            Assert.Equal(512, new AppSettings().SelectedCodec);
            // A value that was never set reads back as null.
            Assert.Null(new AppSettings().LogUrl);
        }

        [Fact]
        public void RealmDatabaseGivesTheScreensTheirChatsAndRecents()
        {
            var account = NewAccount();
            var t0 = DateTimeOffset.UtcNow;
            var realm = RealmDatabase.GetInstance(account);
            realm.Write(() =>
            {
                realm.Add(new Message { MessageToken = "m2", Sender = "bob", Recipient = account, CreatedAt = t0.AddMinutes(2) });
                realm.Add(new Message { MessageToken = "m1", Sender = account, Recipient = "bob", CreatedAt = t0.AddMinutes(1) });
                realm.Add(new Message { MessageToken = "g1", Sender = "bob", Recipient = "team", GroupId = "team", CreatedAt = t0 });
                // The account's own recent entry is the newest and dirty, yet is left out of the
                // recents and their unread count.
                realm.Add(new RecentActivity { UserName = account, ItemLastmodifiedTime = t0.AddDays(1), IsDirty = true });
                realm.Add(new RecentActivity { UserName = "bob", ItemLastmodifiedTime = t0, IsDirty = true });
                realm.Add(new RecentActivity { UserName = "team", ItemLastmodifiedTime = t0.AddHours(1) });
                realm.Add(new Device { DeviceId = "bob-phone", UserId = "bob" });
                // The second add with update: true replaces the first, so only one device row for
                // that id remains.
                realm.Add(new Device { DeviceId = "bob-phone", UserId = "bob" }, update: true);
                // Two delivery rows for the same message, one per device and each with its own
                // status.
                realm.Add(new SaveDeviceMessage("bob-phone", "m1", MessageStatus.Saved).DeviceMessage, true);
                realm.Add(new SaveDeviceMessage("bob-tablet", "m1", MessageStatus.Sent).DeviceMessage, true);
            });

            // A one-to-one chat leaves out the friend's group messages; both are oldest first.
            Assert.Equal(new[] { "m1", "m2" }, RealmDatabase.GetMessages("bob", account).Select(m => m.MessageToken));
            // Passing true reads the group chat, which holds only the message whose GroupId
            // matches.
            Assert.Equal(new[] { "g1" }, RealmDatabase.GetMessages("team", account, true).Select(m => m.MessageToken));
            // Recents leave out the account's own entry and put the newest first.
            Assert.Equal(new[] { "team", "bob" }, RealmDatabase.GetRecenActivityItems(account).Select(r => r.UserName));
            // One, not two: the account's own dirty entry is left out, leaving the friend's dirty
            // entry as the only unread one.
            Assert.Equal(1, RealmDatabase.GetRecenUnreadMessageCount(account));
            // The replaced device row is returned once.
            Assert.Equal(new[] { "bob-phone" }, RealmDatabase.FetchDevices("bob", account).Select(d => d.DeviceId));
            // One delivery row per device; only the saved one is still to be sent.
            Assert.Equal(new[] { "bob-phone" }, RealmDatabase.GetUnsentMessages(account).Select(d => d.DeviceId));
        }

        /// <summary>
        /// Drains every frame written out by the channel until it has none left.
        /// </summary>
        static object[] Outbound(EmbeddedChannel channel)
        {
            var frames = new List<object>();
            for (var frame = channel.ReadOutbound<object>(); frame != null; frame = channel.ReadOutbound<object>())
                frames.Add(frame);
            return frames.ToArray();
        }

        [Fact]
        public void TheChatLinkFramesAndEncryptsRequestsAndDecodesResponses()
        {
            // The same Hyperion serializer is used to read the request and to write the response.
            var serializer = new Serializer();

            // Out: a request becomes an MQTT PUBLISH (QoS 1) on "encrequestV1" whose payload is
            // the AES-encrypted Hyperion form of the request.
            var clientOut = new EmbeddedChannel(MqttEncoder.Instance, new RequestToMqttEncoder());
            // The request carries a user, a device and a tenant, which must survive the round
            // trip.
            clientOut.WriteOutbound(new GetMyAccountInfoRequest { SenderUserId = "u1", SenderDeviceId = "d1", TenantId = 7 });
            var frame = Outbound(clientOut);
            // The first byte of an MQTT fixed header holds the packet type in its high four bits
            // and the QoS in bits one and two, which for a QoS 1 PUBLISH gives 0x32.
            Assert.Equal(0x32, ((IByteBuffer)frame[0]).GetByte(0));
            // A decoder on the receiving side accepts packets of up to 262144 bytes.
            var server = new EmbeddedChannel(new MqttDecoder(false, 262144));
            server.WriteInbound(frame);
            var publish = server.ReadInbound<PublishPacket>();
            Assert.Equal("encrequestV1", publish.TopicName);
            Assert.Equal(QualityOfService.AtLeastOnce, publish.QualityOfService);
            var payload = new byte[publish.Payload.ReadableBytes];
            publish.Payload.ReadBytes(payload);
            // The payload bytes are first AES-decrypted, then read as the Hyperion form of the
            // request.
            var request = serializer.Deserialize<GetMyAccountInfoRequest>(new MemoryStream(AesEncryption.Decrypt(payload)));
            Assert.Equal(("u1", "d1", 7), (request.SenderUserId, request.SenderDeviceId, request.TenantId));

            // In: an encrypted response is decoded into the response object; a ping is answered.
            var stream = new MemoryStream();
            serializer.Serialize(new SendMessageResponseV1 { MessageToken = "m1", ReceiverDeviceId = "d2" }, stream);
            // A QoS 1 PUBLISH must carry a packet id; 3 is used here.
            var reply = new PublishPacket(QualityOfService.AtLeastOnce, false, false)
            {
                TopicName = "encresponseV1",
                PacketId = 3,
                Payload = Unpooled.WrappedBuffer(AesEncryption.Encrypt(stream.ToArray()))
            };
            var serverOut = new EmbeddedChannel(MqttEncoder.Instance);
            // The reply and a ping are encoded together, so the client sees both in one inbound
            // write.
            serverOut.WriteOutbound(reply, PingReqPacket.Instance);
            // The client's decoder gets a DotNettyClient that is never connected; it only decodes
            // what is written in.
            var client = new EmbeddedChannel(new MqttDecoder(false, 262144),
                new MqttToEssClientDecoder(new DotNettyClient("127.0.0.1:1", ActorRefs.Nobody, "7")));
            client.WriteInbound(Outbound(serverOut));
            // The first inbound object is already the decoded response object.
            var response = Assert.IsType<SendMessageResponseV1>(client.ReadInbound<object>());
            Assert.Equal(("m1", "d2"), (response.MessageToken, response.ReceiverDeviceId));
            // The ping is answered on the client's outbound side.
            Assert.IsType<PingRespPacket>(client.ReadOutbound<object>());
        }

        [Fact]
        public void DotNettyClientWaitsLongerAfterEachFailedReconnect()
        {
            // The client is given an address on port 1 and is never connected; only its timer is
            // examined.
            var client = new DotNettyClient("127.0.0.1:1", ActorRefs.Nobody, "7");
            // The private reconnect timer is read through reflection to see the wait it was set
            // to.
            var timer = (System.Timers.Timer)typeof(DotNettyClient)
                .GetField("reconnectTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            var waits = new List<double>();
            try
            {
                ActorSystemRefs.NetworkAvailable = true;
                // Seven failures in a row, each followed by a repeat call while the retry is
                // pending.
                for (int i = 0; i < 7; i++)
                {
                    client.ScheduleReconnect();
                    // A failure while a retry is pending does not count again.
                    client.ScheduleReconnect();
                    // The interval is in milliseconds, so dividing by 1000 records seconds.
                    waits.Add(timer.Interval / 1000);
                    // Stopping the timer makes the next call count as a new failure.
                    timer.Stop();
                }
                ActorSystemRefs.NetworkAvailable = false;
                // With no network, a failure schedules no retry.
                client.ScheduleReconnect();
                Assert.False(timer.Enabled);
            }
            finally
            {
                // Resets the shared static and the timer even when an assertion fails.
                ActorSystemRefs.NetworkAvailable = false;
                timer.Stop();
            }
            // Seven failures give waits of 1, 1, 1, 5, 10, 15 and 15 seconds: three short retries,
            // then longer ones that stop growing at 15.
            Assert.Equal(new double[] { 1, 1, 1, 5, 10, 15, 15 }, waits);
        }

        [Fact]
        public void DotNettyClientRetriesAfterAReconnectThatFailsAtOnce()
        {
            // The host name doesn't resolve, so each connect fails before it awaits anything.
            var client = new DotNettyClient("nothing.invalid:5081", ActorRefs.Nobody, "7");
            // The statics about to be replaced are saved to be put back in finally.
            var (platform, network) = (ActorSystemRefs.PlatformService, ActorSystemRefs.NetworkAvailable);
            // Calls.Of hands back an IPlatformService whose calls are recorded in calls.Log.
            ActorSystemRefs.PlatformService = Calls.Of<SharedClient.Services.IPlatformService>(out var calls);
            ActorSystemRefs.NetworkAvailable = true;
            try
            {
                // ConnectAsync is not awaited; the test only watches the calls that follow.
                client.ConnectAsync();
                // At least two RefreshNetworkState calls show that a retry came after the first
                // failed connect.
                Backend.Eventually(() => calls.Log.Count(c => c.Method == "RefreshNetworkState") >= 2);
            }
            finally
            {
                ((System.Timers.Timer)typeof(DotNettyClient).GetField("reconnectTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client)).Stop();
                (ActorSystemRefs.PlatformService, ActorSystemRefs.NetworkAvailable) = (platform, network);
            }
        }

        [Fact]
        public async Task AccountManagerRoutesToTheActiveAccount()
        {
            // A separate actor system, so the manager and storage actors here do not meet those of
            // other tests.
            var system = ActorSystem.Create("shared-client-tests");
            try
            {
                var appStorage = system.ActorOf(Props.Create(() => new AppStorageActor()));
                string first = NewAccount(), second = NewAccount();
                foreach (var account in new[] { first, second })
                {
                    // Settings are written for each account before it is added, with its own
                    // device id.
                    new AccountSettings(account) { IsSharesGenerated = true, URL = "127.0.0.1:1", TenantID = "7", DeviceId = "phone-" + account };
                    // The storage actor answers AddAccount with Added for an account it did not
                    // have.
                    var added = await appStorage.Ask<AccountUpdateResponse>(new AddAccount(account, "Team", "phone-" + account));
                    Assert.Equal(AccountsUpdateStatus.Added, added.Status);
                    var realm = RealmDatabase.GetInstance(account);
                    // Each account's store holds only its own device.
                    realm.Write(() => realm.Add(new Device { DeviceId = "phone-" + account, UserId = account }));
                }
                Assert.Contains(second, AppSettings.Instance.GetAccounts());
                Assert.Equal("Team", AppSettings.Instance.GetAccount(second).Name);
                // The second account is made active before the manager is created.
                AppSettings.Instance.LastActiveAccount = second;

                var manager = system.ActorOf(Props.Create(() => new AccountManagerActor()));

                // A message with no route of its own goes to the active account, which answers for
                // its own user only.
                var devices = await manager.Ask<List<string>>(new FetchDevices(second), TimeSpan.FromSeconds(20));
                Assert.Equal(new[] { "phone-" + second }, devices);
                // A request for the other user also goes to the active account, which does not
                // answer it, so the Ask times out after one second.
                await Assert.ThrowsAsync<AskTimeoutException>(() => manager.Ask<List<string>>(new FetchDevices(first), TimeSpan.FromSeconds(1)));
            }
            finally
            {
                // The separate actor system is shut down even when an assertion fails.
                await system.Terminate();
            }
        }
    }
}
