using System.Collections.Generic;
using System.Linq;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// App-wide settings, kept as KeyValue rows in the shared "landatrocs" store next to the
    /// Account rows (AccountSettings keeps the per-account ones). Every get reads the store and
    /// every set writes it, so all instances see the same values. Without a readable store (no
    /// database key yet) gets return the defaults and sets are dropped.
    /// </summary>
    public class AppSettings
    {
        const string RealmName = "landatrocs";

        #region KeyValue Names
        const string LastActiveAccountKey = "lastactiveaccount_key";
        const string LogUrlKey = "logurl_key";
        const string InternalStorageBasePathKey = "app_internalStorageBasePathKey";
        const string ExternalStorageBasePathKey = "app_externalStorageBasePathKey";
        const string AudioTypeKey = "audiotype_key";
        const string SelectedCodecKey = "selectedcodec_key";
        #endregion KeyValue Names

        public static AppSettings Instance { get; } = new AppSettings();

        public string LastActiveAccount
        {
            get => GetValue(LastActiveAccountKey);
            set => AddOrUpdateValue(LastActiveAccountKey, value);
        }

        /// <summary>
        /// Address of the log server; empty means the default one.
        /// </summary>
        public string LogUrl
        {
            get => GetValue(LogUrlKey);
            set => AddOrUpdateValue(LogUrlKey, value);
        }

        public string InternalStorageBasePath
        {
            get => GetValue(InternalStorageBasePathKey);
            set => AddOrUpdateValue(InternalStorageBasePathKey, value);
        }

        public string ExternalStorageBasePath
        {
            get => GetValue(ExternalStorageBasePathKey);
            set => AddOrUpdateValue(ExternalStorageBasePathKey, value);
        }

        /// <summary>
        /// Audio device kind the IAX engine uses; atAUDIO_INTERNAL when never set.
        /// </summary>
        public AudioType AudioType
        {
            get => int.TryParse(GetValue(AudioTypeKey), out var value) ? (AudioType)value : AudioType.atAUDIO_INTERNAL;
            set => AddOrUpdateValue(AudioTypeKey, ((int)value).ToString());
        }

        /// <summary>
        /// IAX audio format bit of the codec in use; 0 when never set.
        /// </summary>
        public int SelectedCodec
        {
            get => int.TryParse(GetValue(SelectedCodecKey), out var value) ? value : 0;
            set => AddOrUpdateValue(SelectedCodecKey, value.ToString());
        }

        /// <summary>
        /// The ids of the stored accounts, in store order; empty when there are none.
        /// </summary>
        public List<string> GetAccounts()
        {
            var realm = RealmDatabase.GetInstance(RealmName);
            return realm == null ? new List<string>() : realm.All<Account>().ToList().Select(a => a.Id).ToList();
        }

        /// <summary>
        /// The stored account with this id, or null.
        /// </summary>
        public Account GetAccount(string accountId)
        {
            return RealmDatabase.GetInstance(RealmName)?.All<Account>().Where(a => a.Id == accountId).FirstOrDefault();
        }

        private string GetValue(string key)
        {
            var realm = RealmDatabase.GetInstance(RealmName);
            return realm?.All<KeyValue>().Where(x => x.Key == key).FirstOrDefault()?.Value;
        }

        private void AddOrUpdateValue(string key, string value)
        {
            var realm = RealmDatabase.GetInstance(RealmName);
            realm?.Write(() => realm.Add(new KeyValue { Key = key, Value = value }, update: true));
        }
    }
}
