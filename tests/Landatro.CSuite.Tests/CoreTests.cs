/*
 * Exercises three core pieces in isolation: FileResolution's parsing and formatting,
 * AesEncryption's round trip and its handling of ciphertext it did not produce, and the flag
 * layout of MessageType that client code checks with HasFlag. Each test builds its own inputs and
 * shares no state, so the tests can run in any order.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ESS.ServerClient.Core.Encryption;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Requests;
using Xunit;

namespace Landatro.CSuite.Tests
{
    public class CoreTests
    {
        [Fact]
        public void FileResolutionReadsBackWhatItWrites()
        {
            // The input has a third field, and only the first two are read as width and height.
            var resolution = new FileResolution("640,480,extra");
            Assert.Equal(640, resolution.Width);
            Assert.Equal(480, resolution.Height);
            // Formatting writes only the two numbers, so parsing that output and formatting again
            // gives "640,480".
            Assert.Equal("640,480", new FileResolution(resolution.ToString()).ToString());
            // One field is not enough and the constructor throws. ThrowsAny accepts any derived
            // exception type, so the test does not fix which one.
            Assert.ThrowsAny<System.Exception>(() => new FileResolution("640"));
        }

        /// <summary>
        /// Decrypt has to round-trip what Encrypt produced and must never give the plain text back
        /// from altered bytes or from bytes made under another key.
        /// </summary>
        [Fact]
        public void ChatLinkEncryptionGivesBackOnlyWhatItEncrypted()
        {
            // The text is longer than 16 bytes, so the ciphertext spans more than one AES block.
            var plain = Encoding.UTF8.GetBytes("hello from the chat link, more than one AES block long");
            var cipher = AesEncryption.Encrypt(plain);
            Assert.False(cipher.SequenceEqual(plain));
            Assert.Equal(plain, AesEncryption.Decrypt(cipher));

            var tampered = (byte[])cipher.Clone();
            // Flips one bit in the fourth byte of a copy, so the original ciphertext stays intact.
            tampered[3] ^= 0x40;
            byte[] otherKeyCipher;
            using (var aes = Aes.Create())
            {
                // Aes.Create makes a new instance with its own random key, so this ciphertext was
                // not made with the key AesEncryption uses.
                otherKeyCipher = aes.EncryptCbc(plain, new byte[16]);
            }
            foreach (var bad in new[] { tampered, otherKeyCipher })
            {
                byte[] result = null;
                // Bad input may either throw CryptographicException or return other bytes. Both
                // are accepted, and the only failure is getting the original plain text back.
                try { result = AesEncryption.Decrypt(bad); } catch (CryptographicException) { }
                Assert.False(result != null && result.SequenceEqual(plain));
            }
        }

        /// <summary>
        /// Checks that combined kinds include the single flags that client code tests with HasFlag.
        /// </summary>
        [Fact]
        public void MessageKindsCarryTheFlagsTheClientTestsWithHasFlag()
        {
            // Group kinds are filed under their group (HasFlag(Group)) and shown by their media flag.
            foreach (var type in new[] { MessageType.GroupText, MessageType.GroupImage, MessageType.GroupPrivateAudio,
                MessageType.PublicGroupMessage, MessageType.SystemGroupFile, MessageType.GroupEvent })
            {
                Assert.True(type.HasFlag(MessageType.Group));
            }
            Assert.True(MessageType.GroupImage.HasFlag(MessageType.Image));
            // The broadcast image kind has the image flag but not the group flag, so it is not
            // filed under groups.
            Assert.False(MessageType.ImageForBroadcast.HasFlag(MessageType.Group));

            // Evaporating kinds start the vapor countdown (HasFlag(Vaporize)); the others do not.
            Assert.True(MessageType.PrivateMessage.HasFlag(MessageType.Vaporize));
            Assert.True(MessageType.EncryptedSecretImage.HasFlag(MessageType.Vaporize));
            Assert.False(MessageType.GroupText.HasFlag(MessageType.Vaporize));
        }
    }
}
