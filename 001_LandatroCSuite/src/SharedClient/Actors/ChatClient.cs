/*
 * Opens a TCP connection through Akka.IO to the given address. Once connected, it registers for
 * the connection's events and switches to a behavior that prints received bytes as UTF-8 text and
 * writes to the connection when told to authenticate.
 */
using Akka.Actor;
using Akka.Event;
using Akka.IO;
using Landatro.CSuite.Core.Requests;
using System;
using System.Net;

namespace Landatro.CSuite.SharedClient.Actors
{
    
    public class ChatClient : UntypedActor
    {
         
        public ChatClient(string host, int port)
        {
            // IPAddress.Parse accepts only a literal IP address; a host name throws here, and
            // creating the actor fails.
            var remoteEndpoint = new IPEndPoint(IPAddress.Parse(host), port);
            Context.System.Tcp().Tell(new Tcp.Connect(remoteEndpoint));
        }

        protected override void OnReceive(object message)
        {
            if (message is Tcp.Connected)
            {
               var connected = message as Tcp.Connected;

               Console.WriteLine("Connected to {0}", connected.RemoteAddress);

               // The Sender of Connected is the connection actor, and registering Self routes
               // Received and PeerClosed to this actor; the Become that follows makes the
               // connected handler process them.
               Sender.Tell(new Tcp.Register(Self));
               Become(Connected(Sender));
                // The self-sent request is queued after Become, so the connected behavior handles
                // it and writes to the connection.
                Self.Tell(new AuthenticationRequest
                {
                    TenantId = 1,
                    UserId = "demo.user",
                    DeviceId = "1234",
                    Password = "PASSWORD_PLACEHOLDER"
                });
            }
            else if (message is Tcp.CommandFailed)
            {
                Console.WriteLine("Connection failed");
            }
            else
            {
                Unhandled(message);
            }
        }

        UntypedReceive Connected(IActorRef connection)
        {
            return message =>
            {
                if (message is Tcp.Received)
                {
                    var msg = message as Tcp.Received;

                    var data = msg.Data.ToArray();
                    Console.Write(System.Text.Encoding.UTF8.GetString(data));
                }
                else if (message is AuthenticationRequest)
                {
                    connection.Tell(Tcp.Write.Create(ByteString.FromBytes(new byte[500])));
                }
                else if (message is Tcp.PeerClosed)
                {
                    // The closure is only logged; the behavior stays as it is.
                    Console.WriteLine("Connection closed");
                }
                else
                {
                    Unhandled(message);
                }
            };
        }
      
    }
}
