/*
 * Encodes each outgoing BaseRequest as an encrypted MQTT publish. The request is serialized with
 * Hyperion, encrypted with AesEncryption, and sent on the "encrequestV1" topic at QoS 1 with a
 * fresh packet id.
 */
using DotNetty.Buffers;
using DotNetty.Codecs;
using DotNetty.Codecs.Mqtt.Packets;
using DotNetty.Transport.Channels;
using ESS.ServerClient.Core.Encryption;
using System;
using System.Collections.Generic;
using System.IO;
using Hyperion;
using Serilog;
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient;

namespace ESS.ChatServer.NetCore.Handler
{
    public class RequestToMqttEncoder : MessageToMessageEncoder<BaseRequest>
    {
        Serializer serializer = new Serializer();

        public RequestToMqttEncoder()
        {
        }

        protected override void Encode(IChannelHandlerContext context, BaseRequest message, List<object> output)
        {
            try
            {
                var jsonString = Serialize(message);
                PublishPacket p = new PublishPacket(QualityOfService.AtLeastOnce, false, false);
                var result = AesEncryption.Encrypt(jsonString);
                // The buffer's initial and maximum capacity both equal the ciphertext length. The
                // copy is waited on synchronously so the payload is complete before the packet is
                // emitted.
                IByteBuffer buff = context.Channel.Allocator.Buffer(result.Length, result.Length);
                buff.WriteBytesAsync(new MemoryStream(result), result.Length).Wait();
                p.Payload = buff;
                p.TopicName = "encrequestV1";
                p.PacketId = PacketIdGenerator.Next();
                output.Add(p);
            }
            catch (Exception ex)
            {
                // On failure nothing is added to output, so the request is logged and dropped.
                Log.Error("Exception at Encode: ", ex.Message);
            }
        }

        private byte[] Serialize(Object data)
        {
            MemoryStream stream = new MemoryStream();
            serializer.Serialize(data, stream);
            return stream.ToArray();
        }
        private object Deserialize<T>(byte[] data)
        {
            return serializer.Deserialize<T>(new MemoryStream(data));
        }
        private object Deserialize<T>(byte[] data, int index, int count)
        {
            return serializer.Deserialize<T>(new MemoryStream(data, index, count));
        }
        private static class PacketIdGenerator
        {
            /// <summary>
            /// Starts at a random value from 1 to 65534, because the upper bound of Next is
            /// exclusive; the seed is the current UTC file time truncated to int.
            /// </summary>
            private static ushort current = (ushort)new Random((int)DateTime.UtcNow.ToFileTimeUtc()).Next(1, 65535);

            public static int Next()
            {
                // Increments with ushort wrap-around and skips 0, which MQTT does not allow as a
                // packet id. From 65535 the value wraps to 0, and 1 is returned instead.
                if ((current = (ushort)(current + 1)) != 0)
                {
                    return current;
                }

                return current = (ushort)(current + 1);
            }


        }
    }
}
