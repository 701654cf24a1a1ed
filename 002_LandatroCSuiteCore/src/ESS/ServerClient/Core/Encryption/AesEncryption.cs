using System;
using System.Security.Cryptography;

namespace ESS.ServerClient.Core.Encryption
{
    /// <summary>
    /// Encryption of the chat link's payloads: AES-256 in CBC mode with PKCS7 padding, under one
    /// key and IV that the client and the chat server both hold. Bytes that Encrypt did not make
    /// (altered, or made under another key) make Decrypt throw CryptographicException or give other
    /// bytes.
    /// </summary>
    public static class AesEncryption
    {
        private static readonly byte[] Key = Convert.FromBase64String("4YwLbWUhxTBBAzrSJEwMkskVa3ETS7AUME6A4W98ntI=");
        private static readonly byte[] IV = Convert.FromBase64String("Z5kbqvNLnRaAcSZnxodbuQ==");

        public static byte[] Encrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.EncryptCbc(data, IV);
            }
        }

        public static byte[] Decrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.DecryptCbc(data, IV);
            }
        }
    }
}
