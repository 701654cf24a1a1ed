/*
 * Platform store for secrets held by string key: write, read, find and delete records, list the
 * accounts under a key and wipe the store, plus setters for the SAS token, the database and login
 * passwords, and the web socket host and port.
 */
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient.Helpers
{
    public interface ILandatroSecureElement
    {
        string RandomString(int length);
        void StoreKeysInKeychain(string key, string value);
        string GetRecordsFromKeychain(string key);
        List<string> FindAccountsForSelectedKey(string key);
        void DeleteKeyChain(string key);
        string FindSelectedKeyRecord(string key);
        void ResetKeyChainStore();
        void SaveSasToken(string sasToken);
        void SaveDbPassword(string password);
        void SaveLoginPassword(string loginPassword);
        void SaveWsPort(string port);
        void SaveWsHost(string host);
    }
}
