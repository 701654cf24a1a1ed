/*
 * Keeps one MQTT-framed TCP connection to a host and port parsed from a URL, retries with a
 * backoff after failures, and reports connection changes to a parent actor. ConnectAsync moves an
 * atomic state field into Connecting, builds a DotNetty pipeline, connects, stores the parent
 * actor on the channel and calls OnConnected, which moves to Open and asks the parent to
 * authenticate. SendRequest stamps the tenant id on each request and writes it when Open, or
 * starts a connect otherwise. A failed connect or write closes the transport and calls
 * ScheduleReconnect, whose one-shot timer calls ConnectAsync again after a delay picked from the
 * failure count.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using DotNetty.Handlers.Logging;
using DotNetty.Transport.Bootstrapping;
using DotNetty.Transport.Channels;
using Landatro.CSuite.SharedClient.Helpers;
using ESS.ChatServer.NetCore.Handler;
using Hyperion;
using DotNetty.Buffers;
using DotNetty.Codecs.Mqtt;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Common.Utilities;
using DotNetty.Handlers.Timeout;
using DotNetty.Transport.Channels.Sockets;
using Serilog;
using Microsoft.Azure.Devices.Client.Transport.Mqtt;
using System.Security.Cryptography.X509Certificates;
using DotNetty.Codecs;
using DotNetty.Handlers.Tls;
using System.Net.Security;
using Hyperion.Extensions;
using DotNetty.Common.Concurrency;
using System.Threading;
using Landatro.CSuite.SharedClient;
using Akka.Actor;
using System.Timers;
using Landatro.CSuite.Core.Messages;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Messages;

namespace Landatro.CSuite.SharedClient
{
    public class DotNettyClient : IDisposable
    {
        /// <summary>
        /// Passed to MqttDecoder as the largest frame it accepts: 262144 bytes, that is 256 KiB.
        /// </summary>
        const int MaxMessageSize = 262144;
        IChannel channel;
        Serializer serializer = new Serializer();
        MultithreadEventLoopGroup eventLoopGroup;
        Exception fatalException;
        readonly DotNetty.Common.Concurrency.TaskCompletionSource connectCompletion = new DotNetty.Common.Concurrency.TaskCompletionSource();
        /// <summary>
        /// Held as an int so Interlocked and Volatile can act on it; most transitions use
        /// compare-exchange, but the failure paths in ConnectAsync and SendRequest assign it
        /// directly.
        /// </summary>
        int state = (int)TransportState.NotInitialized;
        /// <summary>
        /// Raised by ScheduleReconnect before the delay is read and reset to zero by OnConnected.
        /// </summary>
        int FailureCount=0;
        System.Timers.Timer reconnectTimer = new System.Timers.Timer();
        private System.Timers.Timer pingTimer = new System.Timers.Timer();
        bool TickerRunning = false;
        static X509Certificate2 certificate;
        /// <summary>
        /// ScheduleReconnect increments FailureCount before reading this, so the first retry after
        /// a success reads 1 and waits 1 second. Retries 1 to 3 wait 1 second, the 4th waits 5, the
        /// 5th waits 10 and every later one waits 15. The 120-second case 0 is read only while the
        /// count is still zero.
        /// </summary>
        private TimeSpan reconnectInterval
        {
            get
            {
                switch (FailureCount)
                {
                    case 0:
                        return TimeSpan.FromSeconds(120);
                    case 1:
                    case 2:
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
        /// Volatile.Read makes a write from another thread, such as a timer or event loop callback,
        /// visible here.
        /// </summary>
        public TransportState State => (TransportState)Volatile.Read(ref this.state);

        int TenantId = 0;

        /// <summary>
        /// HasFlag is true when every bit of Open is set in the current value, so the result
        /// depends on the enum's bit layout.
        /// </summary>
        bool TransportIsOpen() => this.State.HasFlag(TransportState.Open);

        /// <summary>
        /// Swaps only if the state equals fromState at that instant; otherwise it returns false and
        /// leaves the state unchanged.
        /// </summary>
        bool TryStateTransition(TransportState fromState, TransportState toState) =>
               Interlocked.CompareExchange(ref this.state, (int)toState, (int)fromState) == (int)fromState;

        void EnsureValidState()
        {
            if (this.State == TransportState.Errored)
            {
                throw new Exception();
            }

            if (this.State == TransportState.Closed)
            {
                throw new ObjectDisposedException(this.GetType().Name);
            }
        }

        /// <summary>
        /// Returns the state seen before the move. If any bit of illegalStates is set, it returns
        /// without changing anything. If another thread changes the state between the read and the
        /// swap, it retries with the value it saw. Example: from Open with illegal Closed, the swap
        /// to Errored succeeds and Open is returned.
        /// </summary>
        TransportState MoveToStateIfPossible(TransportState destination, TransportState illegalStates)
        {
            TransportState initialState = this.State;
            while (true)
            {
                if ((initialState & illegalStates) > 0)
                {
                    return initialState;
                }

                TransportState resultState = (TransportState)Interlocked.CompareExchange(ref this.state, (int)destination, (int)initialState);
                if (resultState == initialState)
                {
                    return resultState;
                }

                initialState = resultState;
            }
        }
        void ScheduleCleanup(Func<Task> cleanupTask)
        {
        }

        bool isAccountExpired=false;

        public void ScheduleReconnect()
        {
            // While a retry is already pending, or the network is reported down, this does
            // nothing, so repeated failures during one wait neither stack timers nor raise the
            // count.
            if (!reconnectTimer.Enabled && ActorSystemRefs.NetworkAvailable)
            {
                FailureCount++;
                reconnectTimer.Interval = reconnectInterval.TotalMilliseconds;
                reconnectTimer.Start();
                Log.Information("Schedule Reconnect for {0} seconds", reconnectInterval.TotalSeconds);
            }
        }



        void ReconnectTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // AutoReset is false, so the timer is stopped before connecting and not after: a
            // failure inside ConnectAsync sees it stopped and schedules its own retry.
            reconnectTimer.Enabled = false;
            // The network state is refreshed before it is read. If it is down, nothing re-arms the
            // timer here, so the retry chain stops until something else calls ConnectAsync or
            // ScheduleReconnect.
            ActorSystemRefs.PlatformService.RefreshNetworkState();
            if (ActorSystemRefs.NetworkAvailable)
                ConnectAsync();
        }

        IActorRef Parent;
        string Url;
        IPAddress remoteAddress;
        string targetAddress;
        int Port;

        public DotNettyClient(string url, IActorRef parent, string tenantId)
        {
            // Convert.ToInt32 turns null into 0 and throws a FormatException for non-numeric text.
            TenantId = Convert.ToInt32(tenantId);
            if (!string.IsNullOrEmpty(url))
            {
                var hostInfo = url.GetHostAndPost();
                if (hostInfo != null)
                {
                    Url = hostInfo.HostName;
                    Port = hostInfo.Port;
                    // With AutoReset off, each Start fires once, so every retry has to be
                    // scheduled again.
                    reconnectTimer.AutoReset = false;
                    reconnectTimer.Elapsed += ReconnectTimer_Elapsed;
                    pingTimer.AutoReset = false;
                    pingTimer.Elapsed += PingTimer_Elapsed; ;
                }
                else
                {
                    Log.Error("Please give domain name with port.");
                    throw new Exception("Please give domain name with port.");
                }
            }
            else
            {
                Log.Error("Domain Url should not empty or null");
                throw new Exception("Domain Url should not empty or null");
            }

            Parent = parent;
        }

        private void PingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        void ResolveDNS()
        {
            try
            {
                // Only the first returned address is used. Because ConnectAsync resolves only
                // while remoteAddress is null, every later reconnect reuses this address. An empty
                // result throws here and is rethrown, like any lookup failure.
                remoteAddress = Dns.GetHostAddresses(Url)[0];
                targetAddress = remoteAddress.ToString();
            }
            catch (Exception ex)
            {
                Log.Information("Unable to resolve " + Url);
                throw ex;
            }
        }

        public void SetAccountExpired(bool isExpired)
        {
            isAccountExpired = isExpired;
        }

        public void OnConnected()
        {
            // Only the first caller leaving Connecting resets the backoff, cancels a pending retry
            // (closing the old channel schedules one) and asks the parent to authenticate; a
            // repeat call after Open is ignored.
            if (this.TryStateTransition(TransportState.Connecting, TransportState.Open))
            {
                FailureCount = 0;
                reconnectTimer.Stop();
                // The state is already Open at this point, so the authentication request the
                // parent sends passes SendRequest's open check.
                Parent.Tell(new SendAuthenticationRequestMessage());
                // connectCompletion is created once per client, so only the first connect outcome
                // settles it; later Try calls leave it as it is.
                this.connectCompletion.TryComplete();
            }
            
        }

        public void OnError(Exception exception)
        {
            // Every exception is logged and swallowed, including the one thrown for an unknown
            // state, so the caller never sees a throw.
            try
            {
                TransportState initialState = this.MoveToStateIfPossible(TransportState.Errored, TransportState.Closed);
                switch (initialState)
                {
                    case TransportState.NotInitialized:
                    case TransportState.Connecting:
                        this.fatalException = exception;
                        this.connectCompletion.TrySetException(exception);
                        break;

                    case TransportState.Open:
                        this.fatalException = exception;
                        // don't care if tcs was set because this exception did not happen during Open call.
                        break;

                    case TransportState.Closed:
                    case TransportState.Errored:
                        // don't care if state is already in closed or error state.
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Exception at DotNettyClient OnError");
            }
        }
        public static string ProcessDirectory
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// An open connection is closed first so the state becomes Closed. While another connect is
        /// still in Connecting, none of the three swaps matches and the call does nothing.
        /// </summary>
        public async Task ConnectAsync()
        {
            Log.Information("Transport State in Connect Async:{0}", State.ToString());
            if(State==TransportState.Open)
            {
                await CloseAsync();
            }
            
                if (this.TryStateTransition(TransportState.NotInitialized, TransportState.Connecting) ||
                    this.TryStateTransition(TransportState.Errored, TransportState.Connecting) ||
                    this.TryStateTransition(TransportState.Closed, TransportState.Connecting))
                {
                    // Each attempt creates its own event loop group, and CloseAsync shuts it down.
                    eventLoopGroup = new MultithreadEventLoopGroup();
                    try
                    {
                        var bootstrap = new Bootstrap()
                       .Group(eventLoopGroup)
                       .Channel<TcpSocketChannel>()
                       .Option(ChannelOption.TcpNodelay, true)
                       .Option(ChannelOption.ConnectTimeout, TimeSpan.FromSeconds(10))
                       .Handler(new ActionChannelInitializer<ISocketChannel>(channel =>
                       {
                           var pipeline = channel.Pipeline;
                           // TLS is added only for port 443, and other ports stay plain TCP. The
                           // certificate callback accepts only when SslPolicyErrors is None, and
                           // the TLS target host is the parsed host name.
                           if (Port == 443)
                           {
                               pipeline.AddLast(new TlsHandler(
                                   stream => new SslStream(stream, true, (sender, certificate, chain, errors) =>
                                   {
                                       return errors == SslPolicyErrors.None;
                                   }), new ClientTlsSettings(Url)));
                           }
                           pipeline.AddLast(new LoggingHandler());

                           // Raises reader-idle events after 60 seconds without input and
                           // writer-idle events after 30 seconds without output; the all-idle
                           // check is off. The events travel on to the later handlers.
                           pipeline.AddLast("idleStateHandler", new IdleStateHandler(60, 30, 0));

                           // Inbound data passes through these handlers from first to last.
                           // Outbound writes pass from last to first, so a request written to the
                           // channel reaches RequestToMqttEncoder before MqttEncoder.
                           pipeline.AddLast(MqttEncoder.Instance);
                           pipeline.AddLast(new MqttDecoder(isSecureSocketClient: false, maxMessageSize: MaxMessageSize));
                           pipeline.AddLast(new MqttToEssClientDecoder(this));
                           pipeline.AddLast(new RequestToMqttEncoder());
                           pipeline.AddLast(new PushedEventHandler());
                           pipeline.AddLast(new BaseResponseHandler());
                       }));
                        Log.Information("Connecting to server");
                        // The name is looked up only once, and a lookup failure lands in the catch
                        // below, which schedules a retry.
                        if (remoteAddress == null)
                        {
                            ResolveDNS();
                        }
                        // The 10-second ConnectTimeout bounds this await, and a timeout or refusal
                        // goes to the catch.
                        channel = await bootstrap.ConnectAsync(new IPEndPoint(remoteAddress, Port));
                        // Stores the parent actor on the channel under "parentactor", where
                        // pipeline handlers can read it from their channel.
                        channel.GetAttribute(AttributeKey<IActorRef>.ValueOf("parentactor")).
                            GetAndSet(Parent);
                        OnConnected();
                    }
                    catch (Exception ex)
                    {
                        // CloseAsync runs with no awaits inside, so by the time ScheduleReconnect
                        // runs, its else branch has moved the state to Closed, and the timer's
                        // ConnectAsync can enter Connecting.
                        state = (int)TransportState.Errored;
                        Log.Error(ex, "Exception in Connect Async");
                        CloseAsync();
                        ScheduleReconnect();
                    }
                }
          
        }

        /// <summary>
        /// Being async void, this cannot be awaited and its failures are handled inside. When the
        /// transport is not open, the request is not sent and a connect is started instead.
        /// </summary>
        public async void SendRequest(BaseRequest request)
        {
            if (TransportIsOpen())
            {
                try
                {
                    // The tenant id is written onto the passed request object itself.
                    request.TenantId = TenantId;
                    await channel.WriteAndFlushAsync(request);
                }
                catch (Exception ex)
                {
                    Parent.Tell(new SendConnectionResponse(false));
                    // Closes the channel and its event loop group and marks the transport Closed,
                    // so the next ConnectAsync may proceed; the parent is told the connection is
                    // down first.
                    await CloseAsync();
                    state = (int)TransportState.Closed; ;
                    ScheduleReconnect();
                    Log.Error(ex, "Exception in Send Request");
                }
            }
            else
            {
                Log.Error("Connection not Open in Send Request");
                ConnectAsync();
            }
        }

        public bool IsChannelActive
        {
            get
            {
                // Needs a channel from an earlier connect; the field is null until one succeeds,
                // and reading it then throws.
                return channel.Active;
            }
        }
        DateTimeOffset _pingTime;

        /// <summary>
        /// Example: a ping sent 61 seconds ago gives true, and one sent exactly 60 seconds ago
        /// gives false. Before any ping, _pingTime holds the default value, so this reads true.
        /// </summary>
        public bool PingTimeOut => (DateTimeOffset.Now.Subtract(_pingTime).TotalSeconds > 60);
        public void SendPingRequest()
        {
            // The ping is written without checking the state, and the time is recorded when the
            // write starts, not when it completes.
            channel.WriteAndFlushAsync(PingReqPacket.Instance);
            _pingTime = DateTimeOffset.Now;
        }


        public async Task CloseAsync()
        {
            Log.Information("Transport State in CloseAsync:{0}", State.ToString());
            // The parent is told the connection is down on every call, even when the transport is
            // already closed.
            Parent.Tell(new SendConnectionResponse(false));
            if (this.State==TransportState.Open)
            {
                channel.CloseAsync();
                // The close and the shutdown are started but not awaited, so this method finishes
                // synchronously. The group waits a 100 ms quiet period and gives up after 1
                // second.
                eventLoopGroup.ShutdownGracefullyAsync(TimeSpan.FromMilliseconds(100.0),TimeSpan.FromSeconds(1.0));
                this.TryStateTransition(TransportState.Open, TransportState.Closed);
                Log.Information("Transport State in changed to in CloseAsync:{0}", State.ToString());
            }
            else
            {
                // A connect that failed before any channel existed still has its event loop group.
                channel?.CloseAsync();
                eventLoopGroup?.ShutdownGracefullyAsync(TimeSpan.FromMilliseconds(100.0), TimeSpan.FromSeconds(1.0));
                // Reads the current state and swaps from it to Closed, so NotInitialized,
                // Connecting or Errored all end Closed unless another thread changes the state in
                // between.
                this.TryStateTransition(State, TransportState.Closed);
            }
        }
       
       

        bool TryStop()
        {
                // Returns false when the transport was already Closed or Errored; from Closed, the
                // swap writes Closed again. A stop before Open cancels the pending connect
                // completion.
                TransportState initialState = this.MoveToStateIfPossible(TransportState.Closed, TransportState.Errored);
                switch (initialState)
                {
                    case TransportState.NotInitialized:
                    case TransportState.Connecting:
                        this.connectCompletion.TrySetCanceled();
                        break;
                    case TransportState.Open:
                        break;
                    case TransportState.Closed:
                    case TransportState.Errored:
                        // don't care if state is already in closed or error state.
                        return false;
                }
            return true;
        }

        public void Dispose()
        {
            // Disposing the timers stops any pending retry from firing ConnectAsync after
            // disposal; the channel close and disconnect below are started but not awaited.
            reconnectTimer.Dispose();
            pingTimer.Dispose();
            if (channel != null)
            {
                channel.CloseAsync();
                channel.DisconnectAsync();
            }
        }
    }
}
