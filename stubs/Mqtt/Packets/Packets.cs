// Stand-in for the MQTT packet types of DotNetty.Codecs.Mqtt (not served on NuGet).
// It holds only what the project calls: PUBLISH, PINGREQ and PINGRESP.
using DotNetty.Buffers;

namespace DotNetty.Codecs.Mqtt.Packets
{
    /// <summary>MQTT 3.1.1 control packet types (the value is the high nibble of the fixed header).</summary>
    public enum PacketType
    {
        PUBLISH = 3,
        PINGREQ = 12,
        PINGRESP = 13
    }

    public enum QualityOfService
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }

    public abstract class Packet
    {
        public abstract PacketType PacketType { get; }
    }

    public sealed class PublishPacket : Packet
    {
        public PublishPacket(QualityOfService qos, bool duplicate, bool retain)
        {
            QualityOfService = qos;
            Duplicate = duplicate;
            RetainRequested = retain;
        }

        public override PacketType PacketType => PacketType.PUBLISH;

        public QualityOfService QualityOfService { get; }

        public bool Duplicate { get; }

        public bool RetainRequested { get; }

        public string TopicName { get; set; }

        /// <summary>Sent only when the QoS is above AtMostOnce.</summary>
        public int PacketId { get; set; }

        /// <summary>
        /// Decoded payloads are an unpooled heap buffer of exactly the payload's size (ArrayOffset 0,
        /// Capacity == ReadableBytes). The encoder writes the payload on and the transport releases it.
        /// </summary>
        public IByteBuffer Payload { get; set; }
    }

    public sealed class PingReqPacket : Packet
    {
        public static readonly PingReqPacket Instance = new PingReqPacket();

        PingReqPacket()
        {
        }

        public override PacketType PacketType => PacketType.PINGREQ;
    }

    public sealed class PingRespPacket : Packet
    {
        public static readonly PingRespPacket Instance = new PingRespPacket();

        PingRespPacket()
        {
        }

        public override PacketType PacketType => PacketType.PINGRESP;
    }
}
