// Stand-in for the back end of Landatro CSuite: the chat server. MQTT PUBLISH packets over TCP
// with the client's own pieces (the Mqtt stand-in, Hyperion, AesEncryption and the Core wire
// types): requests come in on encrequestV1, answers go out on encresponseV1 and events on
// encpushedeventV1. Events wait for their device until it acknowledges them, and go to its next
// session in OfflineMissedEventV1. With a state folder, what it holds is written there as it changes
// and read at its start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DotNetty.Buffers;
using DotNetty.Codecs.Mqtt;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using DotNetty.Transport.Channels.Sockets;
using ESS.ServerClient.Core.Encryption;
using ESS.ServerClient.Core.Events;
using Hyperion;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Newtonsoft.Json;

namespace Landatro.CSuite.Server
{
    public partial class ChatServer
    {
        readonly Store store;
        readonly int blobPort;
        readonly Serializer serializer = new Serializer();
        readonly Dictionary<string, IChannel> online = new Dictionary<string, IChannel>();
        readonly Dictionary<IChannel, DeviceInfo> sessions = new Dictionary<IChannel, DeviceInfo>();
        readonly Dictionary<string, List<(MissedEventType Type, PushedEvent Event)>> missed = new Dictionary<string, List<(MissedEventType, PushedEvent)>>();

        // The file that keeps the back end's state between starts (none: in memory only).
        readonly string statePath;
        static readonly JsonSerializerSettings StateSettings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };

        public ChatServer(Store store, int blobPort, string stateFolder = null)
        {
            this.store = store;
            this.blobPort = blobPort;
            if (stateFolder != null)
            {
                Directory.CreateDirectory(stateFolder);
                statePath = Path.Combine(stateFolder, "server.json");
                if (File.Exists(statePath))
                {
                    JsonConvert.PopulateObject(File.ReadAllText(statePath), State(), StateSettings);
                }
            }
        }

        /// <summary>
        /// What the back end keeps between starts, beside users.json: the devices, the removed
        /// devices, the groups, the events waiting for their devices, and who sent each message,
        /// each tracked file and when each user was last seen.
        /// </summary>
        class Kept
        {
            public List<DeviceInfo> Devices { get; set; }
            public HashSet<string> RemovedDevices { get; set; }
            public Dictionary<string, Group> Groups { get; set; }
            public Dictionary<string, List<(MissedEventType Type, PushedEvent Event)>> Missed { get; set; }
            public Dictionary<string, string> Senders { get; set; }
            public Dictionary<string, string> Trackers { get; set; }
            public Dictionary<string, long> LastSeen { get; set; }
        }

        Kept State()
        {
            return new Kept { Devices = store.Devices, RemovedDevices = store.RemovedDevices, Groups = store.Groups, Missed = missed, Senders = senders, Trackers = trackers, LastSeen = lastSeen };
        }

        /// <summary>
        /// Writes the state to its file, when there is one, after a change (the store locked).
        /// </summary>
        void Save()
        {
            if (statePath != null)
            {
                File.WriteAllText(statePath + ".new", JsonConvert.SerializeObject(State(), StateSettings));
                File.Move(statePath + ".new", statePath, true);
            }
        }

        public Task StartAsync(int port)
        {
            return new ServerBootstrap()
                .Group(new MultithreadEventLoopGroup(1), new MultithreadEventLoopGroup())
                .Channel<TcpServerSocketChannel>()
                .ChildOption(ChannelOption.TcpNodelay, true)
                .ChildHandler(new ActionChannelInitializer<ISocketChannel>(channel =>
                {
                    channel.Pipeline.AddLast(MqttEncoder.Instance);
                    channel.Pipeline.AddLast(new MqttDecoder(false, 262144));
                    channel.Pipeline.AddLast(new Link(this));
                }))
                .BindAsync(IPAddress.Loopback, port);
        }

        class Link : ChannelHandlerAdapter
        {
            readonly ChatServer server;

            public Link(ChatServer server)
            {
                this.server = server;
            }

            public override void ChannelRead(IChannelHandlerContext context, object message)
            {
                if (message is PingReqPacket)
                {
                    context.WriteAndFlushAsync(PingRespPacket.Instance);
                }
                else if (message is PublishPacket packet && packet.TopicName == "encrequestV1")
                {
                    var bytes = new byte[packet.Payload.ReadableBytes];
                    packet.Payload.ReadBytes(bytes);
                    var request = server.serializer.Deserialize<BaseRequest>(new MemoryStream(AesEncryption.Decrypt(bytes)));
                    lock (server.store)
                    {
                        server.Handle(context.Channel, request);
                        server.Save();
                    }
                }
            }

            public override void ChannelInactive(IChannelHandlerContext context)
            {
                lock (server.store)
                {
                    server.Closed(context.Channel);
                    server.Save();
                }
                base.ChannelInactive(context);
            }

            public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
            {
                Console.WriteLine($"Chat link {context.Channel.RemoteAddress}: {exception}");
            }
        }

        void Send(IChannel channel, object message, string topic)
        {
            var stream = new MemoryStream();
            serializer.Serialize(message, stream);
            channel.WriteAndFlushAsync(new PublishPacket(QualityOfService.AtMostOnce, false, false)
            {
                TopicName = topic,
                Payload = Unpooled.WrappedBuffer(AesEncryption.Encrypt(stream.ToArray()))
            });
        }

        void Answer(IChannel channel, BaseResponse response)
        {
            Send(channel, response, "encresponseV1");
        }

        /// <summary>
        /// Sends the event to the device when it is online. An event that waits is kept for the
        /// device's next session, even when sent, until the device acknowledges it: a link the phone
        /// closes at once (as at its start) drops what it was sent.
        /// </summary>
        void Push(string deviceId, PushedEvent evt, MissedEventType type, bool waits = true)
        {
            evt.CreatedAt = evt.CreatedAt == 0 ? DateTimeOffset.UtcNow.UtcTicks : evt.CreatedAt;
            if (online.TryGetValue(deviceId, out var channel))
            {
                Send(channel, evt, "encpushedeventV1");
            }
            if (waits)
            {
                if (!missed.ContainsKey(deviceId))
                {
                    missed[deviceId] = new List<(MissedEventType, PushedEvent)>();
                }
                missed[deviceId].Add((type, evt));
            }
        }

        /// <summary>
        /// Pushes an event, made for each device, to every device of the users but one.
        /// </summary>
        void PushToUsers(IEnumerable<string> userIds, string exceptDeviceId, MissedEventType type, Func<DeviceInfo, PushedEvent> make, bool waits = true)
        {
            foreach (var device in store.Devices.Where(d => userIds.Contains(d.UserId) && d.DeviceId != exceptDeviceId).ToList())
            {
                Push(device.DeviceId, make(device), type, waits);
            }
        }

        IEnumerable<string> TenantUserIds(string userId)
        {
            var tenantId = store.FindUser(userId)?.TenantId;
            return store.Users.Where(u => u.TenantId == tenantId).Select(u => u.UserId).ToList();
        }

        IncomingServerEvent ServerEvent(ServerEventType type, object data)
        {
            return new IncomingServerEvent { EventId = NewId(), Type = type, Data = data as string ?? JsonConvert.SerializeObject(data) };
        }

        static string NewId()
        {
            return Guid.NewGuid().ToString();
        }

        void Closed(IChannel channel)
        {
            if (sessions.TryGetValue(channel, out var device))
            {
                sessions.Remove(channel);
                if (online.TryGetValue(device.DeviceId, out var current) && current == channel)
                {
                    online.Remove(device.DeviceId);
                    lastSeen[device.UserId] = DateTimeOffset.UtcNow.UtcTicks;
                    TellPresence(device.UserId);
                }
            }
        }

        /// <summary>
        /// Removes a device of a user: its other devices and the tenant hear of it (but the device
        /// that asked, which has its answer), and the device itself is closed and, on its next
        /// sign-in, told it was removed.
        /// </summary>
        public bool RemoveDevice(string userId, string deviceId, string askingDeviceId = null)
        {
            lock (store)
            {
                var device = store.Devices.FirstOrDefault(d => d.UserId == userId && d.DeviceId == deviceId);
                if (device == null)
                {
                    return false;
                }
                store.Devices.Remove(device);
                store.RemovedDevices.Add(deviceId);
                missed.Remove(deviceId);
                if (online.TryGetValue(deviceId, out var channel))
                {
                    online.Remove(deviceId);
                    channel.CloseAsync();
                }
                PushToUsers(TenantUserIds(userId), askingDeviceId, MissedEventType.ServerEvent, d => ServerEvent(ServerEventType.UserDeviceRemoved, device));
                Save();
                return true;
            }
        }
    }
}
