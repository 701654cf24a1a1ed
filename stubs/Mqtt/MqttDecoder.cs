// Stand-in for DotNetty.Codecs.Mqtt.MqttDecoder (not served on NuGet), written from the MQTT 3.1.1
// framing. It holds only what the project calls: PUBLISH, PINGREQ and PINGRESP.
using System.Collections.Generic;
using System.Text;
using DotNetty.Buffers;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Channels;

namespace DotNetty.Codecs.Mqtt
{
    public sealed class MqttDecoder : ByteToMessageDecoder
    {
        readonly int maxMessageSize;
        // Bytes still to skip of a frame that was over maxMessageSize.
        long bytesToDiscard;

        /// <summary>
        /// The parameter names are the ones SharedClient/DotNettyClient.cs passes. Both ends decode
        /// the same three packets, so isSecureSocketClient changes nothing.
        /// </summary>
        public MqttDecoder(bool isSecureSocketClient, int maxMessageSize)
        {
            this.maxMessageSize = maxMessageSize;
        }

        protected override void Decode(IChannelHandlerContext context, IByteBuffer input, List<object> output)
        {
            if (bytesToDiscard > 0)
            {
                int skip = (int)System.Math.Min(bytesToDiscard, input.ReadableBytes);
                input.SkipBytes(skip);
                bytesToDiscard -= skip;
                if (bytesToDiscard > 0)
                {
                    return;
                }
            }

            while (input.ReadableBytes >= 2)
            {
                input.MarkReaderIndex();
                int first = input.ReadByte();

                int remaining = 0;
                int shift = 0;
                int digit;
                do
                {
                    if (!input.IsReadable())
                    {
                        input.ResetReaderIndex();
                        return;
                    }
                    if (shift == 28)
                    {
                        throw new DecoderException("MQTT remaining length is longer than four bytes.");
                    }
                    digit = input.ReadByte();
                    remaining |= (digit & 0x7F) << shift;
                    shift += 7;
                }
                while ((digit & 0x80) != 0);

                if (remaining > maxMessageSize)
                {
                    int skip = System.Math.Min(remaining, input.ReadableBytes);
                    input.SkipBytes(skip);
                    bytesToDiscard = remaining - skip;
                    throw new DecoderException($"MQTT message of {remaining} bytes is over the limit of {maxMessageSize}.");
                }
                if (input.ReadableBytes < remaining)
                {
                    input.ResetReaderIndex();
                    return;
                }

                int end = input.ReaderIndex + remaining;
                switch ((PacketType)(first >> 4))
                {
                    case PacketType.PUBLISH:
                        var qos = (QualityOfService)((first >> 1) & 0x03);
                        var packet = new PublishPacket(qos, (first & 0x08) != 0, (first & 0x01) != 0);
                        var topic = new byte[input.ReadUnsignedShort()];
                        input.ReadBytes(topic);
                        packet.TopicName = Encoding.UTF8.GetString(topic);
                        if (qos > QualityOfService.AtMostOnce)
                        {
                            packet.PacketId = input.ReadUnsignedShort();
                        }
                        var payload = new byte[end - input.ReaderIndex];
                        input.ReadBytes(payload);
                        packet.Payload = Unpooled.WrappedBuffer(payload);
                        output.Add(packet);
                        break;
                    case PacketType.PINGREQ:
                        output.Add(PingReqPacket.Instance);
                        break;
                    case PacketType.PINGRESP:
                        output.Add(PingRespPacket.Instance);
                        break;
                    // Any other packet type is skipped past and rejected with a DecoderException
                    // in this stub, unlike DotNetty's MqttDecoder, which decodes every MQTT 3.1.1
                    // packet type, including CONNECT, SUBSCRIBE, the PUBLISH acknowledgements and
                    // DISCONNECT.
                    default:
                        input.SetReaderIndex(end);
                        throw new DecoderException($"MQTT packet type {first >> 4} is not handled.");
                }
                input.SetReaderIndex(end);
            }
        }
    }
}
