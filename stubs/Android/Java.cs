// Stand-in for the Java.* and Javax.* bindings of Mono.Android (Xamarin.Android), holding only what
// this app calls. The Android keystore is real RSA (System.Security.Cryptography) with its keys in
// the device's data folder, so text encrypted at one start decrypts at the next.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace Java.Lang
{
    /// <summary>
    /// Imitates the Java and Javax bindings with plain .NET types. Java objects wrap managed values
    /// and exceptions derive from System.Exception. KeyPairGenerator writes a PEM file under an
    /// alias, KeyStore.GetEntry reads it back, and Cipher uses the RsaKey that comes out.
    /// </summary>
    public class Object : Android.Runtime.IJavaObject, IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        /// <summary>
        /// Always IntPtr.Zero, and the constructor above ignores its handle and ownership
        /// arguments; in Xamarin.Android a live bound object holds a non-zero JNI reference here.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public Class Class => new Class(GetType());
        /// <summary>
        /// Releases nothing, since no JNI reference is held; the real Dispose frees the object's
        /// global reference.
        /// </summary>
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static explicit operator int(Object value) => ((Integer)value).IntValue();
        public static explicit operator string(Object value) => value?.ToString();
    }

    public interface ICharSequence
    {
        int Length();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public int Length() => value.Length;
        public override string ToString() => value;
    }

    public sealed class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public override string ToString() => value.ToString();
    }

    public class Class : Object
    {
        internal readonly Type Type;
        public Class(Type type) { Type = type; }
        public string Name => Type.FullName;
        // Java field names (PROXIMITY_SCREEN_OFF_WAKE_LOCK) match the binding's field names without underscores.
        public Reflect.Field GetField(string name)
        {
            var field = Type.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => string.Equals(f.Name, name.Replace("_", ""), StringComparison.OrdinalIgnoreCase));
            if (field == null) throw new NoSuchFieldException(name);
            return new Reflect.Field(field);
        }
    }

    public class Runnable : Object { }

    public static class JavaSystem
    {
        // The native libraries are not loaded here; the stand-ins for them are managed code.
        public static void LoadLibrary(string libname) { }
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException(string message) : base(message) { }
    }

    public class NoSuchFieldException : Exception
    {
        public NoSuchFieldException(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect
{
    public class Field : Java.Lang.Object
    {
        readonly FieldInfo field;
        internal Field(FieldInfo field) { this.field = field; }
        public int GetInt(Java.Lang.Object obj) => Convert.ToInt32(field.GetValue(obj));
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        readonly string path;
        public File(string pathname) { path = pathname; }
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public bool Exists() => System.IO.File.Exists(path) || Directory.Exists(path);
        public override string ToString() => path;
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileOutputStream(string name)
        {
            // Only a missing folder becomes FileNotFoundException. A denied path or a directory
            // throws the .NET exception instead, where Java throws FileNotFoundException for any
            // file it cannot open.
            try { stream = new FileStream(name, FileMode.Create, FileAccess.Write, FileShare.ReadWrite, 1); }
            catch (System.IO.DirectoryNotFoundException) { throw new FileNotFoundException(name); }
        }
        public void Write(byte[] buffer, int byteOffset, int byteCount) => stream.Write(buffer, byteOffset, byteCount);
        public void Flush() => stream.Flush();
        public void Close() => stream.Dispose();
    }
}

namespace Java.Util
{
    public enum CalendarField { Year = 1, Month = 2, DayOfMonth = 5, Hour = 10, Minute = 12, Second = 13, Millisecond = 14 }

    public class Date : Java.Lang.Object
    {
        public Date(long date) { Time = date; }
        public long Time { get; }
    }

    public class Calendar : Java.Lang.Object
    {
        DateTimeOffset value = DateTimeOffset.Now;
        public static Calendar Instance => new Calendar();
        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Year: value = value.AddYears(amount); break;
                case CalendarField.Month: value = value.AddMonths(amount); break;
                case CalendarField.DayOfMonth: value = value.AddDays(amount); break;
                case CalendarField.Hour: value = value.AddHours(amount); break;
                case CalendarField.Minute: value = value.AddMinutes(amount); break;
                case CalendarField.Second: value = value.AddSeconds(amount); break;
                default: value = value.AddMilliseconds(amount); break;
            }
        }
        public long TimeInMillis => value.ToUnixTimeMilliseconds();
        public Date Time => new Date(TimeInMillis);
    }
}

namespace Java.Util.Concurrent
{
    public enum TimeUnit { Milliseconds, Seconds, Minutes }
}

namespace Java.Math
{
    public class BigInteger : Java.Lang.Object
    {
        readonly System.Numerics.BigInteger value;
        BigInteger(System.Numerics.BigInteger value) { this.value = value; }
        public static BigInteger One => new BigInteger(System.Numerics.BigInteger.One);
        public override string ToString() => value.ToString();
    }
}

namespace Java.Security.Spec
{
    public interface IAlgorithmParameterSpec { }
}

namespace Java.Security.Cert
{
    public class Certificate : Java.Lang.Object
    {
        internal Certificate(IPublicKey publicKey) { PublicKey = publicKey; }
        public IPublicKey PublicKey { get; }
    }
}

namespace Java.Security
{
    public interface IKey { }
    public interface IPublicKey : IKey { }
    public interface IPrivateKey : IKey { }

    internal sealed class RsaKey : Java.Lang.Object, IPublicKey, IPrivateKey
    {
        internal readonly RSA Rsa;
        internal RsaKey(RSA rsa) { Rsa = rsa; }
    }

    public class GeneralSecurityException : Java.Lang.Exception
    {
        public GeneralSecurityException(string message) : base(message) { }
    }

    public class KeyException : GeneralSecurityException
    {
        public KeyException(string message) : base(message) { }
    }

    public class InvalidKeyException : KeyException
    {
        public InvalidKeyException(string message) : base(message) { }
    }

    public sealed class KeyPair : Java.Lang.Object
    {
        public KeyPair(IPublicKey publicKey, IPrivateKey privateKey) { Public = publicKey; Private = privateKey; }
        public IPublicKey Public { get; }
        public IPrivateKey Private { get; }
    }

    // "AndroidKeyStore": one RSA key pair per alias, kept as PEM in <data folder>/keystore.
    public class KeyStore : Java.Lang.Object
    {
        public interface IEntry { }
        public interface IProtectionParameter { }
        public interface ILoadStoreParameter { }

        public sealed class PrivateKeyEntry : Java.Lang.Object, IEntry
        {
            internal PrivateKeyEntry(RsaKey key) { PrivateKey = key; Certificate = new Cert.Certificate(key); }
            public IPrivateKey PrivateKey { get; }
            public Cert.Certificate Certificate { get; }
        }

        KeyStore() { }
        public static KeyStore GetInstance(string type) => new KeyStore();
        /// <summary>
        /// Does nothing, so the store works without it; Android's keystore throws KeyStoreException
        /// when it is used before Load.
        /// </summary>
        public void Load(ILoadStoreParameter param) { }
        internal static string KeyFile(string alias) => Path.Combine(Android.Runtime.AndroidDevice.DataFolder, "keystore", alias + ".pem");
        public bool ContainsAlias(string alias) => System.IO.File.Exists(KeyFile(alias));
        public void DeleteEntry(string alias) => System.IO.File.Delete(KeyFile(alias));
        public IEntry GetEntry(string alias, IProtectionParameter protParam)
        {
            if (!ContainsAlias(alias)) return null;
            var rsa = RSA.Create();
            rsa.ImportFromPem(System.IO.File.ReadAllText(KeyFile(alias)));
            return new PrivateKeyEntry(new RsaKey(rsa));
        }
    }

    public class KeyPairGenerator : Java.Lang.Object
    {
        string alias;
        KeyPairGenerator() { }
        public static KeyPairGenerator GetInstance(string algorithm, string provider) => new KeyPairGenerator();
        /// <summary>
        /// Takes only the alias; the subject, serial number, validity and key size in the spec are
        /// ignored. GenerateKeyPair always makes 2048-bit RSA, whatever algorithm or provider
        /// GetInstance was given.
        /// </summary>
        public void Initialize(Spec.IAlgorithmParameterSpec @params) { alias = ((Android.Security.IKeystoreSpec)@params).Alias; }
        public KeyPair GenerateKeyPair()
        {
            var rsa = RSA.Create(2048);
            var file = KeyStore.KeyFile(alias);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            System.IO.File.WriteAllText(file, rsa.ExportRSAPrivateKeyPem());
            var key = new RsaKey(rsa);
            return new KeyPair(key, key);
        }
    }
}

namespace Javax.Security.Auth.X500
{
    public sealed class X500Principal : Java.Lang.Object
    {
        public X500Principal(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Javax.Crypto
{
    public enum CipherMode { EncryptMode = 1, DecryptMode = 2 }

    // Only RSA/ECB/PKCS1Padding, the one transformation the app asks for.
    public class Cipher : Java.Lang.Object
    {
        CipherMode mode;
        RSA rsa;
        Cipher() { }
        public static Cipher GetInstance(string transformation) => new Cipher();
        public void Init(CipherMode opmode, Java.Security.IKey key) { mode = opmode; rsa = ((Java.Security.RsaKey)key).Rsa; }
        public byte[] DoFinal(byte[] input) => mode == CipherMode.EncryptMode
            ? rsa.Encrypt(input, RSAEncryptionPadding.Pkcs1)
            : rsa.Decrypt(input, RSAEncryptionPadding.Pkcs1);
    }

    public class CipherOutputStream : Java.Lang.Object
    {
        readonly Stream os;
        readonly Cipher cipher;
        readonly MemoryStream buffer = new MemoryStream();
        public CipherOutputStream(Stream os, Cipher c) { this.os = os; cipher = c; }
        public void Write(byte[] b) => buffer.Write(b, 0, b.Length);
        public void Close()
        {
            // Encrypts the whole buffer in one RSA call and leaves os open and unflushed, where
            // Java's close also flushes and closes the underlying stream.
            var output = cipher.DoFinal(buffer.ToArray());
            os.Write(output, 0, output.Length);
        }
    }

    public class CipherInputStream : Java.Lang.Object
    {
        readonly Stream input;
        readonly Cipher cipher;
        byte[] plain;
        int position;
        public CipherInputStream(Stream @is, Cipher c) { input = @is; cipher = c; }
        public int Read()
        {
            if (plain == null)
            {
                var all = new MemoryStream();
                input.CopyTo(all);
                plain = cipher.DoFinal(all.ToArray());
            }
            return position < plain.Length ? plain[position++] : -1;
        }
    }
}
