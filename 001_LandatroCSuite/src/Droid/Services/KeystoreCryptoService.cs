/*
 * Wraps the Android Keystore to manage RSA key pairs under string aliases and to encrypt and
 * decrypt text with them, and also produces cryptographically random alphanumeric strings. The
 * constructor opens and loads the keystore once, and every other method works through that single
 * instance. A key pair must be generated for an alias before Encrypt or Decrypt can succeed with
 * it. Encrypt uses the certificate's public key and returns Base64, and Decrypt uses the private
 * key to turn that Base64 back into UTF-8 text. Failures surface as an empty string or, for key
 * creation and deletion, as no effect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Security;
using Android.Security.Keystore;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Math;
using Java.Security;
using Java.Security.Spec;
using Java.Util;
using Javax.Crypto;
using Javax.Security.Auth.X500;
using Serilog;

namespace Landatro.CSuite.Droid.Services
{
    public class KeystoreCryptoService : IKeystoreCryptoService
    {
        private readonly KeyStore _keyStore;
        private Context _context;
        /// <summary>
        /// One generator is shared by every NextIndex call, so each random index draws from the
        /// same source.
        /// </summary>
        readonly System.Security.Cryptography.RandomNumberGenerator random = System.Security.Cryptography.RandomNumberGenerator.Create();

        public KeystoreCryptoService(Context context)
        {
            _context = context;
            _keyStore = KeyStore.GetInstance("AndroidKeyStore");
            // Loading with null is how the AndroidKeyStore provider is opened, and an unloaded
            // KeyStore would throw on ContainsAlias, GetEntry and DeleteEntry.
            _keyStore.Load(null);
        }

        public string RandomString(int length)
        {
            // The 62-character alphabet is repeated length times and one character is picked from
            // each copy, so length 0 yields an empty string.
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789abcdefghijklmnopqrstuvwxyz", length).Select(s => s[NextIndex(s.Length)]).ToArray());
        }

        /// <summary>
        /// Rejection sampling returns an index in [0, max) with every index equally likely, e.g.
        /// for max 62: uint.MaxValue % 62 is 3, limit is 4294967292, and the four raw values from
        /// there up to uint.MaxValue are redrawn.
        /// </summary>
        private int NextIndex(int max)
        {
            var buffer = new byte[4];
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
            uint value;
            do
            {
                random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);
            return (int)(value % (uint)max);
        }

        public bool IsKeyExists(string alias)
        {
            if (_keyStore.ContainsAlias(alias))
            {
                return true;
            }
            return false;
        }

        public void GenerateNewKeys(string alias)
        {
            try
            {
                // An existing alias is left untouched, so repeated calls never replace a key that
                // earlier ciphertext depends on.
                if (!_keyStore.ContainsAlias(alias))
                {
                    Calendar start = Calendar.Instance;
                    Calendar end = Calendar.Instance;
                    // Keys are valid from now until 35 years later.
                    end.Add(CalendarField.Year, 35);

                    KeyPairGenerator generator = KeyPairGenerator.GetInstance("RSA", "AndroidKeyStore");
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 23)
                    {
                        // The key is limited to encrypt/decrypt with PKCS#1 padding, which matches
                        // the cipher transformation used by Encrypt and Decrypt.
                        KeyGenParameterSpec spec = new KeyGenParameterSpec.Builder(alias, KeyStorePurpose.Encrypt | KeyStorePurpose.Decrypt)
                        .SetKeyValidityStart(start.Time)
                        .SetKeyValidityEnd(end.Time)
                        .SetDigests(KeyProperties.DigestSha256, KeyProperties.DigestSha512)
                        .SetEncryptionPaddings(KeyProperties.EncryptionPaddingRsaPkcs1)
                        .Build();
                        generator.Initialize(spec);
                    }
                    else
                    {
                        // Below API 23 the older spec needs a self-signed certificate subject,
                        // serial number and dates instead of purposes.
                        KeyPairGeneratorSpec spec = new KeyPairGeneratorSpec.Builder(_context)
                        .SetAlias(alias)
                        .SetSubject(new X500Principal("CN=Sample Name, O=Android Authority"))
                        .SetSerialNumber(BigInteger.One)
                        .SetStartDate(start.Time)
                        .SetEndDate(end.Time)
                        .Build();
                        generator.Initialize(spec);
                    }
                    // The generator stores the pair in the keystore under the alias, so the
                    // returned object is not needed.
                    var keyPair = generator.GenerateKeyPair();
                }

            }
            catch (Exception)
            {
            }
        }

        public void DeleteKey(string alias)
        {
            try
            {
                _keyStore.DeleteEntry(alias);
            }
            catch (Exception)
            {
            }
        }

        public string Encrypt(string alias, string text)
        {
            try
            {
                // A missing alias or a non-private-key entry makes this cast or the next access
                // throw, which ends in the empty-string return.
                var key = (KeyStore.PrivateKeyEntry)_keyStore.GetEntry(alias, null);

                var publicKey = key.Certificate.PublicKey;

                var cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding");

                cipher.Init(CipherMode.EncryptMode, publicKey);
                var inputStream = new MemoryStream();

                CipherOutputStream cipherOutputStream = new CipherOutputStream(
                      inputStream, cipher);
                cipherOutputStream.Write(Encoding.UTF8.GetBytes(text));
                // Closing finishes the cipher and writes the encrypted block, so the stream must
                // be closed before ToArray reads it.
                cipherOutputStream.Close();

                byte[] vals = inputStream.ToArray();
                return Convert.ToBase64String(vals);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        public string Decrypt(string alias, string text)
        {
            try
            {
                var key = (KeyStore.PrivateKeyEntry)_keyStore.GetEntry(alias, null);
                var privateKey = key.PrivateKey;

                var cipher = Cipher.GetInstance("RSA/ECB/PKCS1Padding");

                cipher.Init(CipherMode.DecryptMode, privateKey);
                CipherInputStream cipherInputStream = new CipherInputStream(
                    new MemoryStream(Convert.FromBase64String(text)), cipher);
                List<byte> values = new List<byte>();

                int nextByte;
                // Read returns one decrypted byte at a time and -1 at the end of the stream.
                while ((nextByte = cipherInputStream.Read()) != -1)
                {
                    values.Add((byte)nextByte);
                }

                byte[] bytes = new byte[values.Count];
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = values[i];
                }

                string decodeString = Encoding.UTF8.GetString(bytes);

                return decodeString;
            }
            catch (Java.Security.InvalidKeyException invalidkeyException)
            {
                Serilog.Log.Information("Exception at Decrypting the Password using Keystore:{0}", invalidkeyException.Message);
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public void Refreshkeys()
        {

        }
    }
}
