using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// Encrypts message texts and files for their recipients: AES-256-CBC under a key derived
    /// (HKDF-SHA256) from a fresh 16-byte salt, which goes in front of the ciphertext. The calls name
    /// no sender or recipient, so every device derives the key the same way and a recipient reads
    /// what any sender wrote. MRNG_Initialize mixes the share and random hashes into the salts.
    /// The files report 1 when written and 0 on failure.
    /// </summary>
    public class EncryptionService : IEncryptionService
    {
        static readonly byte[] KeyMaterial = Encoding.UTF8.GetBytes("Landatro CSuite message key");
        byte[] seed = new byte[0];

        /// <summary>
        /// The folder of the shares is not read: the seed comes through MRNG_Initialize.
        /// </summary>
        public EncryptionService(string sharedFolder)
        {
        }

        public int MRNG_Initialize(byte[] sharehash, byte[] randhash)
        {
            seed = SHA512.HashData(sharehash.Concat(randhash).ToArray());
            return 0;
        }

        public string Encrypt_text(string message)
        {
            byte[] salt = NewSalt();
            return Convert.ToBase64String(salt.Concat(Cipher(salt).EncryptCbc(Encoding.UTF8.GetBytes(message), salt)).ToArray());
        }

        public string Decrypt_text(string recvMsg)
        {
            byte[] data = Convert.FromBase64String(recvMsg);
            byte[] salt = data.Take(16).ToArray();
            return Encoding.UTF8.GetString(Cipher(salt).DecryptCbc(data.Skip(16).ToArray(), salt));
        }

        public int EncryptFile(string source, string destination)
        {
            try
            {
                byte[] salt = NewSalt();
                using (var input = File.OpenRead(source))
                using (var output = File.Create(destination))
                {
                    output.Write(salt, 0, salt.Length);
                    using (var crypto = new CryptoStream(output, Cipher(salt).CreateEncryptor(), CryptoStreamMode.Write))
                        input.CopyTo(crypto);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int DecryptFile(string source, string destination)
        {
            try
            {
                using (var input = File.OpenRead(source))
                using (var output = File.Create(destination))
                {
                    byte[] salt = new byte[16];
                    input.ReadExactly(salt);
                    using (var crypto = new CryptoStream(input, Cipher(salt).CreateDecryptor(), CryptoStreamMode.Read))
                        crypto.CopyTo(output);
                }
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        byte[] NewSalt()
        {
            return SHA256.HashData(seed.Concat(RandomNumberGenerator.GetBytes(16)).ToArray()).Take(16).ToArray();
        }

        static Aes Cipher(byte[] salt)
        {
            var aes = Aes.Create();
            aes.Key = HKDF.DeriveKey(HashAlgorithmName.SHA256, KeyMaterial, 32, salt);
            aes.IV = salt;
            return aes;
        }
    }
}
