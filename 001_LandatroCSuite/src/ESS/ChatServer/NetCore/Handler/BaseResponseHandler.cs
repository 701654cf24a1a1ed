/*
 * Forwards each decoded BaseResponse to the actor stored in the channel's "parentactor" attribute,
 * so that attribute must be set before any response arrives.
 */
using Akka.Actor;
using DotNetty.Common.Utilities;
using DotNetty.Transport.Channels;
using Landatro.CSuite.Core.Requests;
using ESS.ServerClient.Core.Encryption;

namespace ESS.ChatServer.NetCore.Handler
{
    public class BaseResponseHandler : SimpleChannelInboundHandler<BaseResponse>
    {
        protected override void ChannelRead0(IChannelHandlerContext ctx, BaseResponse msg)
        {
            IActorRef parentActor = ctx.Channel.GetAttribute(AttributeKey<IActorRef>.ValueOf("parentactor")).Get();
            parentActor.Tell(msg);
        }
    }
}
