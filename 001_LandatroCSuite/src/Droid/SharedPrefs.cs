using Android.Content;

namespace Landatro.CSuite.Droid
{
    /// <summary>
    /// Settings that must be readable before the database is open: the database password, kept
    /// only as the keystore's ciphertext, and whether the keystore holds it.
    /// </summary>
    public static class SharedPrefs
    {
        private const string PreferencesName = "landatro_prefs";
        private const string DbPasswordKey = "dbpassword";
        private const string IsKeyStoreEnabledKey = "iskeystoreenabled";

        /// <summary>
        /// The application, set first thing at start.
        /// </summary>
        public static Context context;

        private static ISharedPreferences Preferences => context.GetSharedPreferences(PreferencesName, FileCreationMode.Private);

        public static string DbPassword
        {
            get { return Preferences.GetString(DbPasswordKey, null); }
            set { Preferences.Edit().PutString(DbPasswordKey, value).Commit(); }
        }

        public static bool IsKeyStoreEnabled
        {
            get { return Preferences.GetBoolean(IsKeyStoreEnabledKey, false); }
            set { Preferences.Edit().PutBoolean(IsKeyStoreEnabledKey, value).Commit(); }
        }
    }
}
