// Stand-in for DotNetty.Codecs.Mqtt.MqttEncoder (not served on NuGet), written from the MQTT 3.1.1
// framing. It holds only what the project calls: PUBLISH, PINGREQ and PINGRESP.
using System;
using System.Collections.Generic;
using System.Text;
using DotNetty.Buffers;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Channels;

namespace DotNetty.Codecs.Mqtt
{
    public sealed class MqttEncoder : MessageToMessageEncoder<Packet>
    {
        public static readonly MqttEncoder Instance = new MqttEncoder();

        public override bool IsSharable => true;

        protected override void Encode(IChannelHandlerContext context, Packet message, List<object> output)
        {
            var publish = message as PublishPacket;
            if (publish == null)
            {
                // PINGREQ and PINGRESP are a fixed header with a zero remaining length.
                IByteBuffer ping = context.Allocator.Buffer(2);
                ping.WriteByte((int)message.PacketType << 4);
                ping.WriteByte(0);
                output.Add(ping);
                return;
            }

            byte[] topic = Encoding.UTF8.GetBytes(publish.TopicName ?? string.Empty);
            bool hasPacketId = publish.QualityOfService > QualityOfService.AtMostOnce;
            IByteBuffer payload = publish.Payload;
            int payloadLength = payload?.ReadableBytes ?? 0;
            int remaining = 2 + topic.Length + (hasPacketId ? 2 : 0) + payloadLength;

            IByteBuffer header = context.Allocator.Buffer(5 + 2 + topic.Length + 2);
            header.WriteByte(((int)PacketType.PUBLISH << 4)
                | (publish.Duplicate ? 0x08 : 0)
                | ((int)publish.QualityOfService << 1)
                | (publish.RetainRequested ? 0x01 : 0));
            // Remaining length: 7 bits a byte, low group first, high bit set while more follow.
            do
            {
                int digit = remaining & 0x7F;
                remaining >>= 7;
                header.WriteByte(remaining > 0 ? digit | 0x80 : digit);
            }
            while (remaining > 0);
            header.WriteShort(topic.Length);
            header.WriteBytes(topic);
            if (hasPacketId)
            {
                header.WriteShort(publish.PacketId);
            }
            output.Add(header);

            if (payloadLength > 0)
            {
                // Handed on as it is; the transport releases it once written.
                output.Add(payload);
            }
            else
            {
                payload?.Release();
            }
        }
    }
}
