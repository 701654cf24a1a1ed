/*
 * A public key as raw bytes, tied to one user's device.
 */
using System;

namespace Landatro.CSuite.Core.Entities
{
    public class PublicKeyInfo
    {
        public String DeviceId { get; set; }

        public byte[] PublicKey { get; set; }

        public String UserId { get; set; }

    }
}
