/*
 * Forwards each PushedEvent reaching this handler to the actor held in the channel's "parentactor"
 * attribute, so events leave the network thread as actor messages; that attribute must already be
 * set.
 */
using Akka.Actor;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels;
using ESS.ServerClient.Core.Encryption;

namespace ESS.ChatServer.NetCore.Handler
{
    public class PushedEventHandler : SimpleChannelInboundHandler<Landatro.CSuite.Core.Events.PushedEvent>
    {
        protected override void ChannelRead0(IChannelHandlerContext ctx, Landatro.CSuite.Core.Events.PushedEvent msg)
        {
            IActorRef parentActor = ctx.Channel.GetAttribute(AttributeKey<IActorRef>.ValueOf("parentactor")).Get();
            parentActor.Tell(msg);
        }
    }
}
