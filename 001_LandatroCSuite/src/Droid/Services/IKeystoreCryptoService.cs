namespace Landatro.CSuite.Droid.Services
{
    /// <summary>
    /// Holds key pairs by alias and uses them to encrypt and decrypt text.
    /// </summary>
    public interface IKeystoreCryptoService
    {
        /// <summary>
        /// Returns a random string of the given length.
        /// </summary>
        string RandomString(int length);

        /// <summary>
        /// Generates the new keys.
        /// </summary>
        /// <param name="alias">Key pair alias to be generated</param>
        void GenerateNewKeys(string alias);

        /// <summary>
        /// Refreshes the keys.
        /// </summary>
        void Refreshkeys();

        /// <summary>
        /// Deletes the key.
        /// </summary>
        /// <param name="alias">Key pair alias of the key to be deleted</param>
        void DeleteKey(string alias);

        /// <summary>
        /// Determines whether a key pair exists with the specified alias.
        /// </summary>
        /// <param name="alias">Key pair alias to be checked</param>
        /// <returns><c>true</c> if a key pair exists with the specified alias, otherwise <c>false</c>.</returns>
        bool IsKeyExists(string alias);

        /// <summary>
        /// Encrypts a text with the key pair of the given alias.
        /// </summary>
        /// <param name="alias">Key pair alias to be used in encryption</param>
        /// <param name="text">Text to be encrypted</param>
        /// <returns>Encrypted text</returns>
        string Encrypt(string alias, string text);

        /// <summary>
        /// Decrypts the encrypted text with the key pair of the given alias.
        /// </summary>
        /// <param name="alias">Key pair alias to be used in decryption</param>
        /// <param name="text">Encrypted text to be decrypted</param>
        /// <returns>Decrypted text</returns>
        string Decrypt(string alias, string text);
    }

}
