/*
 * Keeps one SignalR hub connection for a user and device, relays binary server messages to an Akka
 * parent actor, and reconnects on its own after failures. ResponseReceived and EventReceived
 * deserialize Hyperion payloads and Tell them to the parent. OnConnected reports that the link is
 * up and asks the parent to authenticate. Failed starts, failed sends and unrequested closes all
 * go through ScheduleReconnect, whose one-shot timer calls Start again.
 */
using Serilog;
using System;
using Akka.Actor;
using System.Threading.Tasks;
using System.Timers;
using Hyperion;
using System.IO;
using Landatro.CSuite.Core.Requests;
using Microsoft.AspNetCore.Http.Connections;
using System.Threading;
using Landatro.CSuite.SharedClient.Messages;
using Microsoft.AspNetCore.SignalR.Client;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Messages;

namespace Landatro.CSuite.SharedClient
{
    public class SignalRClient : IDisposable
    {
        HubConnection hubConnection;
        IActorRef Parent;
        string URL;
        string UserID;
        string DeviceId;
        int TenantId;
        /// <summary>
        /// Set true only by the server's OnConnected callback, not when StartAsync completes, and
        /// cleared on stop or close.
        /// </summary>
        bool IsConnected = false;
        /// <summary>
        /// Separates a deliberate Stop from a dropped link: HubConnection_Closed schedules a
        /// reconnect only while this is false. Start clears it again.
        /// </summary>
        bool StopRequested = false;
        /// <summary>
        /// Incremented just before each reconnect is armed, so the first delay comes from case 1 of
        /// reconnectInterval.
        /// </summary>
        int FailureCount = 0;
        /// <summary>
        /// Runs once per start (AutoReset is false). Its Enabled flag also stops ScheduleReconnect
        /// from arming a second reconnect while one is already pending.
        /// </summary>
        System.Timers.Timer reconnectTimer = new System.Timers.Timer();
        private readonly Serializer serializer = new Serializer();
        /// <summary>
        /// Convert.ToInt32 throws on a non-numeric tenantId and turns null into 0. The timer is
        /// wired before ConnectToServer because a failed first start already calls
        /// ScheduleReconnect. ConnectToServer is not awaited, so the constructor returns while the
        /// first attempt is still running.
        /// </summary>
        public SignalRClient(string url, string userid, IActorRef parent, string device, string tenantId)
        {
            this.URL = url;
            this.UserID = userid;
            this.DeviceId = device;
            TenantId = Convert.ToInt32(tenantId);
            reconnectTimer.AutoReset = false;
            reconnectTimer.Elapsed += ReconnectTimer_Elapsed;
            ConnectToServer(url, userid, parent, device);
        }
        /// <summary>
        /// StopRequested is set before StopAsync so that the Closed event it raises does not
        /// schedule a reconnect. StopAsync is not awaited, so the parent hears of the disconnect
        /// before closing has finished.
        /// </summary>
        public void Stop()
        {
            try
            {
                StopRequested = true;
                hubConnection.StopAsync();
                IsConnected = false;
                Parent.Tell(new SendConnectionResponse(false));
            }
            catch (Exception ex)
            {
                IsConnected = false;
                Log.Error("Exception at SignalRClient Connection Close in Stop Method .UserId:{0} and DeviceId:{1} and Exception:{2}", this.UserID, this.DeviceId, ex.Message);
            }
        }
        /// <summary>
        /// Restarts the HubConnection built in ConnectToServer rather than building a new one. A
        /// failed start stops the connection and schedules the next attempt, which moves the
        /// backoff forward.
        /// </summary>
        public async void Start()
        {
            try
            {
                StopRequested = false;
                await hubConnection.StartAsync();
                Log.Information("Hub Connection Start Event.UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
            }
            catch (Exception ex)
            {
                hubConnection.StopAsync();
                ScheduleReconnect();
                Log.Error("Exception at SignalRClient Connection Open Start Method.UserId:{0} and DeviceId:{1} and Exception is {2}", this.UserID, this.DeviceId, ex.Message);
            }
        }
        /// <summary>
        /// Parent is set first because the handlers registered here Tell it. The headers identify
        /// the device and user on the handshake. Only WebSockets is allowed, so no fallback
        /// transport is tried.
        /// </summary>
        async Task ConnectToServer(string url, string userid, IActorRef parent, string device)
        {
            Parent = parent;
            try
            {
                hubConnection = new HubConnectionBuilder()
                  .WithUrl(url, options =>
                  {
                      options.Transports = HttpTransportType.WebSockets;
                      options.Headers.Add("protocolmode", "2");
                      options.Headers.Add("deviceId", device);
                      options.Headers.Add("userId", userid);
                  }).Build();

                // Handlers are registered before StartAsync so that calls arriving right after the
                // handshake are handled.
                hubConnection.Closed += new Func<Exception, Task>(HubConnection_Closed);
                hubConnection.On<byte[]>("ResponseReceived", ResponseReceived);
                hubConnection.On<byte[]>("EventReceived", EventReceived);
                hubConnection.On("OnConnected", OnConnected);
                await hubConnection.StartAsync();
                Log.Information("SignalRClient Connection Initialize ConnectToServer Method.UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
            }
            catch (Exception ex)
            {
                hubConnection.StopAsync();
                ScheduleReconnect();
                Log.Error("Exception at SignalRClient Connection Initialize ConnectToServer Method.UserId:{0} and DeviceId:{1} and Exception:{2}", this.UserID, this.DeviceId, ex.Message);
            }
        }
        void OnConnected()
        {
            Log.Information("SignalRClient Connection OnConnected Method.UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
            IsConnected = true;
            Parent.Tell(new SendConnectionResponse(true));
            // The parent hears that the link is up before it is asked to authenticate.
            Parent.Tell(new SendAuthenticationRequestMessage());
        }
        void ResponseReceived(byte[] baseResponse)
        {
            try
            {

                // A payload that fails to deserialize is logged and dropped, and the connection
                // stays open.
                var Message = Deserialize<BaseResponse>(baseResponse);
                if (Parent != null)
                {
                    Parent.Tell(Message);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Serialize Exception in ResponseReceived:{0} and DeviceId:{1} and exception:{2}", this.UserID, this.DeviceId, ex.Message);
            }
        }
        void EventReceived(byte[] eventReceived)
        {
            try
            {

                // Follows the same path as ResponseReceived, but reads the bytes as a PushedEvent.
                var Message = Deserialize<PushedEvent>(eventReceived);
                if (Parent != null)
                {
                    Parent.Tell(Message);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Serialize Exception in EventReceived:{0}and DeviceId:{1} and exception:{2}", this.UserID, this.DeviceId, ex.Message);
            }
        }

        async Task HubConnection_Closed(Exception arg)
        {
            try
            {
                IsConnected = false;
                Log.Information("Hub Connection Closed Event.UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
                Parent.Tell(new SendConnectionResponse(false));
                if (!StopRequested)
                {
                    ScheduleReconnect();
                }
            }
            catch (Exception)
            {
                Log.Error("Hub Connection Closed Event Exception.UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
            }
        }

        /// <summary>
        /// Overwrites the caller's TenantId with the one parsed in the constructor, then sends the
        /// request as a Hyperion byte array. A failed send is treated as a lost link: the parent is
        /// told it is disconnected and a reconnect is scheduled.
        /// </summary>
        async public void SendRequest(BaseRequest request)
        {
            try
            {
                request.TenantId = this.TenantId;
                MemoryStream memoryStream = new MemoryStream();
                this.serializer.Serialize(request, memoryStream);
                await hubConnection.SendAsync("SendRequest", memoryStream.ToArray());
            }
            catch (Exception ex)
            {
                Parent.Tell(new SendConnectionResponse(false));
                ScheduleReconnect();
                Log.Error(ex, "Exception in Send Request SignalR UserId:{0}and DeviceId:{1} and exception :{2}", this.UserID, this.DeviceId, ex.Message);
            }
        }

        /// <summary>
        /// Example: the first three armed reconnects wait 1 s each, the fourth waits 5 s, the fifth
        /// 10 s, and the sixth and later 15 s.
        /// </summary>
        TimeSpan reconnectInterval
        {
            get
            {
                switch (FailureCount)
                {
                    case 0:
                        return TimeSpan.FromSeconds(120);
                    case 1:
                        return TimeSpan.FromSeconds(1);
                    case 2:
                        return TimeSpan.FromSeconds(1);
                    case 3:
                        return TimeSpan.FromSeconds(1);
                    case 4:
                        return TimeSpan.FromSeconds(5);
                    case 5:
                        return TimeSpan.FromSeconds(10);
                    case 6:
                    default:
                        return TimeSpan.FromSeconds(15);
                }
            }
        }

        /// <summary>
        /// Does nothing while a reconnect is pending or while ActorSystemRefs reports no network.
        /// This means several failures within one interval advance FailureCount only once.
        /// </summary>
        public void ScheduleReconnect()
        {
            Log.Information("reconnectTimer Enable Status:{0} and UserId: {1} and DeviceId{2}", reconnectTimer.Enabled, this.UserID, this.DeviceId);
            Log.Information("Network Status :{0} and UserId: {1} and DeviceId{2}", ActorSystemRefs.NetworkAvailable, this.UserID, this.DeviceId);
            if (!reconnectTimer.Enabled && ActorSystemRefs.NetworkAvailable)
            {
                FailureCount++;
                reconnectTimer.Interval = reconnectInterval.TotalMilliseconds;
                reconnectTimer.Start();
                Log.Information("reconnectTimer Started and UserId: {0} and DeviceId{1}", this.UserID, this.DeviceId);
                Log.Information("Schedule Reconnect for {0} seconds for UserId:{1} and DeviceId:{2}", reconnectInterval.TotalSeconds, this.UserID, this.DeviceId);
            }
        }

        void ReconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            reconnectTimer.Enabled = false;
            // The network state is refreshed first so the check below reads a current value. If
            // the network is down, no start is attempted and no further reconnect is armed from
            // here.
            ActorSystemRefs.PlatformService.RefreshNetworkState();
            if (ActorSystemRefs.NetworkAvailable)
            {
                Start();
            }
            Log.Information("ReconnectTimer_Elapsed for UserId:{0} and DeviceId:{1}", this.UserID, this.DeviceId);
            reconnectTimer.Stop();
        }
        public void Dispose()
        {
            // The timer is disposed first so that no reconnect fires while the connection is being
            // torn down. StopAsync and DisposeAsync are started without being awaited.
            reconnectTimer.Dispose();
            if (hubConnection != null)
            {
                hubConnection.StopAsync();
                hubConnection.DisposeAsync();
            }
        }
        /// <summary>
        /// Returns object, so callers Tell the parent whatever runtime type Hyperion produced.
        /// </summary>
        private object Deserialize<T>(byte[] data)
        {
            var message = new MemoryStream(data);
            var obj = this.serializer.Deserialize<T>(message);

            return obj;
        }
        private object Deserialize<T>(byte[] data, int index, int count)
        {
            var message = new MemoryStream(data, index, count);
            var obj = this.serializer.Deserialize<T>(message);

            return obj;
        }
    }
}
