/*
 * Turns inbound MQTT packets into application messages and ties connection events back to a
 * DotNettyClient. Publish packets are dispatched by topic. Plain topics are deserialized with
 * Hyperion directly, and encrypted topics are first decrypted with AesEncryption. The resulting
 * BaseResponse or PushedEvent is emitted for the typed handlers BaseResponseHandler and
 * PushedEventHandler. Ping requests are answered in place, while channel loss, unexpected errors
 * and idle timeouts become reconnect, close or ping calls on the client.
 */
using DotNetty.Codecs;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Channels;
using ESS.ServerClient.Core.Encryption;
using System;
using System.Collections.Generic;
using System.IO;
using Hyperion;
using Serilog;
using Landatro.CSuite.Core.Events;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;

namespace ESS.ChatServer.NetCore.Handler
{
    public class MqttToEssClientDecoder : MessageToMessageDecoder<Packet>
    {
        private DotNettyClient Client;

        Serializer serializer = new Serializer();
        public MqttToEssClientDecoder(DotNettyClient client)
        {
            Client = client;
        }
        /// <summary>
        /// Packets other than publish and ping request yield no output, so they are dropped here; a
        /// publish on an unknown topic likewise produces nothing.
        /// </summary>
        protected override void Decode(IChannelHandlerContext context, Packet message, List<object> output)
        {
            if (message is PublishPacket)
            {
                try
                {
                    var p = message as PublishPacket;
                    if (p.TopicName == "response")
                    {
                        // Reads only the readable bytes of the buffer's backing array, starting at
                        // its array offset.
                        var res = Deserialize<BaseResponse>(p.Payload.Array, p.Payload.ArrayOffset, p.Payload.ReadableBytes);
                        output.Add((BaseResponse)res);
                    }
                    else if (p.TopicName == "pushedevent")
                    {
                        output.Add((PushedEvent)Deserialize<PushedEvent>(p.Payload.Array, p.Payload.ArrayOffset, p.Payload.ReadableBytes));
                    }
                    else if (p.TopicName == "encresponseV1")
                    {
                        var bsFile = new byte[p.Payload.Capacity];
                        Buffer.BlockCopy(p.Payload.Array, p.Payload.ArrayOffset, bsFile, 0, p.Payload.Capacity);
                        // Decryption works on the raw payload copy, and deserialization then
                        // starts at index 0 of the decrypted bytes.
                        var data = AesEncryption.Decrypt(bsFile);
                        var res = Deserialize<BaseResponse>(data, 0, data.Length);
                        output.Add((BaseResponse)res);
                    }
                    else if (p.TopicName == "encpushedeventV1")
                    {
                        var bsFile = new byte[p.Payload.Capacity];
                        Buffer.BlockCopy(p.Payload.Array, p.Payload.ArrayOffset, bsFile, 0, p.Payload.Capacity);
                        var data = AesEncryption.Decrypt(bsFile);
                        output.Add((PushedEvent)Deserialize<PushedEvent>(data, 0, data.Length));
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while decoding is logged and the packet is discarded, so one bad
                    // message does not close the channel.
                    Log.Error("Exception at Decode : ", ex.Message);
                }
            }
            if (message is PingReqPacket)
            {
                // Answered directly without awaiting the write; the ping request is never passed
                // to later handlers.
                context.WriteAndFlushAsync(PingRespPacket.Instance);
            }
        }
        public override void ChannelInactive(IChannelHandlerContext context)
        {
            // Reconnect is scheduled before the inactive event continues down the pipeline.
            Client.ScheduleReconnect();
            base.ChannelInactive(context);
        }
        public override void ExceptionCaught(IChannelHandlerContext context, Exception exception)
        {
            // Decoder errors are swallowed and the channel stays open. Any other exception closes
            // the client. In neither case is the exception passed on.
            if (exception.GetType() == typeof(DecoderException))
            {
                return;
            }
            Client.CloseAsync();
        }
        public override void UserEventTriggered(IChannelHandlerContext context, object evt)
        {
            // Idle events come from an idle-state handler earlier in the pipeline. A reader-idle
            // timeout closes the client, and a writer-idle timeout sends a ping to keep the link
            // alive.
            if (evt is DotNetty.Handlers.Timeout.IdleStateEvent)
            {
                var stateEvent = evt as DotNetty.Handlers.Timeout.IdleStateEvent;
                if (stateEvent.State == DotNetty.Handlers.Timeout.IdleState.ReaderIdle)
                {
                    Client.CloseAsync();
                }
                else if (stateEvent.State == DotNetty.Handlers.Timeout.IdleState.WriterIdle)
                {
                    Client.SendPingRequest();
                }
            }
            base.UserEventTriggered(context, evt);
        }
        private object Deserialize<T>(byte[] data)
        {
            return serializer.Deserialize<T>(new MemoryStream(data));
        }
        private object Deserialize<T>(byte[] data, int index, int count)
        {
            return serializer.Deserialize<T>(new MemoryStream(data, index, count));
        }
    }
}
