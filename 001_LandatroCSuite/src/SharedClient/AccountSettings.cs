/*
 * Keeps one account's settings in memory and mirrors each change into that account's Realm
 * database as string key-value records. The constructor opens the account's Realm once, reads the
 * KeyValue records and fills the backing fields through typed readers that turn a missing or
 * unreadable record into a default. Each public setter first updates its backing field through
 * MvvmLight's Set, which raises PropertyChanged when the value differs, and then writes the value
 * back through one of three writers, for strings, booleans and integers. Booleans are stored as
 * "1" or "0" and integers as their decimal text, so the readers and writers must agree on these
 * encodings. The writers fetch the Realm again on every call and swallow storage errors.
 */
using GalaSoft.MvvmLight;
using System.Runtime.CompilerServices;
using System;
using System.Linq;
using Landatro.CSuite.SharedClient.Helpers;
using Landatro.CSuite.SharedClient.Models;
using Realms;

namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// One instance serves one account id, and its fields are loaded only in the constructor. Two
    /// instances for the same id each keep their own cached copy, so a change made through one is
    /// written to the database but is not seen by the other until that other is rebuilt.
    /// </summary>
    public class AccountSettings : ViewModelBase 
    {
        /// <summary>
        /// Account id passed to RealmDatabase.GetInstance by the constructor and by every writer,
        /// so all reads and writes of this instance go to the same account's database.
        /// </summary>
        private string accountid;

        #region KeyValue Names
        /// <summary>
        /// Each constant is the Key text of one KeyValue record. Stored values are found only by
        /// exact match, so changing one of these strings leaves values saved under the old text
        /// unread, and that setting starts from its default.
        /// </summary>
        const string TenantIDKey = "tenantID_key";
        const string URLKey = "url_key";
        const string DeviceIdKey = "deviceId_key";
        const string AccessTokenKey = "accessTokenKey";
        const string RefreshTokenKey = "refreshTokenKey";
        const string TenantNameKey = "tenantNameKey";
        const string InternalStorageBasePathKey = "internalStorageBasePathKey";
        const string IsSharesGeneratedKey = "isSharesGeneratedKey";
        const string IsEnboxFilesLodedKey = "isEnboxFilesLodedKey";
        const string IsAccountCreatedKey = "isAccountCreatedKey";
        const string FileStoreKey = "filestore_key";
        const string DisplayNameKey = "DisplayName_Key";
        const string ChatFilesBasePathKey = "chatfiles_key";
        const string TempFilesBasePathKey = "tempfiles_key";
        const string EnboxFilesBasePathKey = "enboxfiles_key";
        const string ProfileBasePathKey = "profilefiles_key";
        const string ProfileThumbNailBasePathKey = "profilethumbnail_key";
        const string VoiceUserIdKey = "voiceuserId_Key";
        const string VoicePasswordKey = "voicepassword_Key";
        const string VoiceIPKey = "voiceIp_Key";
        const string SasTokenKey = "sastoken_key";
        const string EmailKey = "Email_Key";
        const string PasswordKey = "OldPassword_Key";
        const string PasscodeKey = "Passcode_Key";
        const string IsTouchIdEnableKey = "IsTouchIdEnable_Key";
        const string IsEraseDataEnableKey = "IsEraseDataEnable_Key";
        const string IsTurnPasscodeEnableKey = "IsTurnPasscodeEnable_Key";
        const string ShredEnabledKey = "ShredEnabled_Key";
        const string ShredFilesEnabledKey = "ShredFilesEnabled_Key";
        const string IsRetainFilesEnableKey = "IsRetainFilesEnable_Key";
        const string MessagesShredDaysKey = "MessagesShredDays_Key";
        const string FilesShredDaysKey = "FilesShredDays_Key";
        const string EvaporateTimeKey = "EvaporateTime_Key";
        const string ShredMessagesEnabledKey = "ShredMessagesEnabled_Key";
        const string VersionKey = "Version_Key";
        const string VersionChangedKey = "VersionChanged_Key";
        const string UserStatusKey = "UserStatus_Key";
        const string IsCallRatingEnabledKey = "isCallRatingEnabledKey";
        const string NotesBasePathKey = "notespath_key";
        const string IsLogoutOrReloginKey = "Islogoutorrelogin_Key";
        const string AppStateKey = "AppState_Key";
        const string TenantUrlKey = "TenantUrl_Key";
        const string ProtocolModeKey = "ProtocolMode_Key";
        const string DebugModeKey = "Debug_Key";
        const string IsAccountLicenseExpiredKey = "Expired_Key";
        #endregion KeyValue Names
        string _tenantID, _tenantUrl;
        int _selectedMode;
        string _email, _password, _sasToken;

        /// <summary>
        /// Fallbacks for the two shred-day counts, used by GetIntegralValue when the record is
        /// missing, empty or not a valid Int32. Both equal GetIntegralValue's own default of 1.
        /// </summary>
        readonly int MessagesShredDaysDefault = 1;
        readonly int FilesShredDaysDefault = 1;

        #region Global Parameters
        string _tenantName;
        string _url;
        string _deviceId;
        string _accessToken;
        string _refreshToken;
        bool _isSharesGenerated;
        bool _isEnboxFilesLoded;
        bool _isVersionChanged;
        string _internalStorageBasePath;
        string _enboxFilesBasePath;
        string _tempFilesBasePath;
        string _chatFilesBasePath;
        string _profileBasePath;
        /// <summary>
        /// The initializer does not survive construction: the constructor assigns this field from
        /// GetStringValues, which yields null when no record exists.
        /// </summary>
        private string _profileThumbNailBasePath = "";
        string _fileStore;
        string _version;
        bool _isDebugModeEnabled;
        #endregion Global Parameters

        #region Account Parameters
        bool _isAccountCreated;
        bool _isAccountLicenseExpired;
        string _displayName;
        string _voiceUserID;
        string _voicePassword;
        string _voiceIP;
        string _passCode;        
        string _userStatus;
        
        bool _isTouchIdEnable;
        bool _isEraseDataEnable;
        bool _isTurnPasscodeEnable;
        bool _isShredEnabled;
        bool _isShredFilesEnabled, _isRetainFilesEnable;
        bool _isShredMessagesEnabled;
        bool _isLogoutOrRelogin;
        int _messagesShredDays;
        int _filesShredDays;
        int _evaporateInterval;
        bool _isCallRatingEnabled;
        string _notesBasePath;
        int _appState;

        #endregion Account Parameters

        /// <summary>
        /// Reads the KeyValue collection once and hands the same query to every typed reader, each
        /// of which filters it by its own key. Strings fall back to null and booleans to false. The
        /// evaporate interval falls back to 0, AppState to 1 through GetIntegralValue's default,
        /// and the shred-day counts to their readonly defaults. A duplicate record for any boolean
        /// key makes SingleOrDefault throw, and because GetBooleanValue has no try block that
        /// exception escapes the constructor.
        /// </summary>
        public AccountSettings(string accountid)
        {
            this.accountid = accountid;
            // The account id must already map to a database RealmDatabase can open. Every reader
            // below runs its own Where filter against this one query, giving one lookup per key.
            var realm = RealmDatabase.GetInstance(accountid);
            var keyValueResults = realm.All<KeyValue>();
            // No default argument is passed to any string reader, so each of these fields is null
            // when its record is absent.
            _tenantID = GetStringValues(keyValueResults, TenantIDKey);
            _tenantName = GetStringValues(keyValueResults, TenantNameKey);
            _displayName = GetStringValues(keyValueResults, DisplayNameKey);
            _email = GetStringValues(keyValueResults, EmailKey);
            _password = GetStringValues(keyValueResults, PasswordKey);
            _passCode = GetStringValues(keyValueResults, PasscodeKey);
            _url = GetStringValues(keyValueResults, URLKey);
            _deviceId = GetStringValues(keyValueResults, DeviceIdKey);
            _accessToken = GetStringValues(keyValueResults, AccessTokenKey);
            _refreshToken = GetStringValues(keyValueResults, RefreshTokenKey);
            _version = GetStringValues(keyValueResults, VersionKey);
            _userStatus = GetStringValues(keyValueResults, UserStatusKey);
            _sasToken = GetStringValues(keyValueResults, SasTokenKey);
            _fileStore = GetStringValues(keyValueResults, FileStoreKey);
            _internalStorageBasePath = GetStringValues(keyValueResults, InternalStorageBasePathKey);
            _chatFilesBasePath = GetStringValues(keyValueResults, ChatFilesBasePathKey);
            _profileBasePath = GetStringValues(keyValueResults, ProfileBasePathKey);
            _tempFilesBasePath = GetStringValues(keyValueResults, TempFilesBasePathKey);
            _enboxFilesBasePath = GetStringValues(keyValueResults, EnboxFilesBasePathKey);
            _notesBasePath = GetStringValues(keyValueResults, NotesBasePathKey);
            _profileThumbNailBasePath = GetStringValues(keyValueResults, ProfileThumbNailBasePathKey);
            _voiceIP = GetStringValues(keyValueResults, VoiceIPKey);
            _voicePassword = GetStringValues(keyValueResults, VoicePasswordKey);
            _voiceUserID = GetStringValues(keyValueResults, VoiceUserIdKey); 
            _tenantUrl = GetStringValues(keyValueResults, TenantUrlKey);

            // Only a stored "1" yields true. A record holding "0", any other text, or no record at
            // all yields false, so a flag that was never saved reads as off.
            _isSharesGenerated = GetBooleanValue(keyValueResults, IsSharesGeneratedKey);
            _isEnboxFilesLoded = GetBooleanValue(keyValueResults, IsEnboxFilesLodedKey);
            _isAccountCreated = GetBooleanValue(keyValueResults, IsAccountCreatedKey);
            _isShredEnabled = GetBooleanValue(keyValueResults, ShredEnabledKey); 
            _isTouchIdEnable = GetBooleanValue(keyValueResults, IsTouchIdEnableKey);
            _isEraseDataEnable = GetBooleanValue(keyValueResults, IsEraseDataEnableKey);
            _isTurnPasscodeEnable = GetBooleanValue(keyValueResults, IsTurnPasscodeEnableKey); 
            _isShredFilesEnabled = GetBooleanValue(keyValueResults, ShredFilesEnabledKey);
            _isRetainFilesEnable = GetBooleanValue(keyValueResults, IsRetainFilesEnableKey);
            _isShredMessagesEnabled = GetBooleanValue(keyValueResults, ShredMessagesEnabledKey);
            _isCallRatingEnabled = GetBooleanValue(keyValueResults, IsCallRatingEnabledKey);
            _isLogoutOrRelogin = GetBooleanValue(keyValueResults, IsLogoutOrReloginKey);
            _isVersionChanged = GetBooleanValue(keyValueResults, VersionChangedKey);
            _isDebugModeEnabled = GetBooleanValue(keyValueResults, DebugModeKey);
            _isAccountLicenseExpired = GetBooleanValue(keyValueResults, IsAccountLicenseExpiredKey);
            
            // The separate reader is used here only for its default of 0. AppState, a few lines
            // below, passes no default and therefore gets 1 when its record is missing or
            // unreadable.
            _evaporateInterval = GetEvaporateIntegralValue(keyValueResults, EvaporateTimeKey); 
            _messagesShredDays = GetIntegralValue(keyValueResults, MessagesShredDaysKey, MessagesShredDaysDefault);
            _filesShredDays = GetIntegralValue(keyValueResults, FilesShredDaysKey, FilesShredDaysDefault);
            _appState = GetIntegralValue(keyValueResults, AppStateKey); 
            // ProtocolModeKey is not read here. Every new instance starts at DotNetty whatever
            // SelectedProtocolMode last stored, until the setter is called again.
            _selectedMode = (int)ProtocolMode.DotNetty;
                     
        }

        /// <summary>
        /// Every property follows this pattern. Set updates the field and raises PropertyChanged
        /// only when the value differs, but the writer then stores the value unconditionally, so
        /// assigning an unchanged value still costs a database write. The writer's boolean result
        /// is discarded, so a failed save leaves the field changed in memory but not on disk.
        /// </summary>
        public string TenantID
        {
            get => _tenantID;
            set { Set(() => TenantID, ref _tenantID, value); AddOrUpdateValue(TenantIDKey, value); }
        }

        public string TenantURL
        {
            get => _tenantUrl;
            set { Set(() => TenantURL, ref _tenantUrl, value); AddOrUpdateValue(TenantUrlKey, value); }
        }

        /// <summary>
        /// Stored as decimal text through AddOrUpdateIntegralValue. For example, an enum value of 2
        /// becomes the record value "2".
        /// </summary>
        public int SelectedProtocolMode
        {
            get => _selectedMode;
            set { Set(() => SelectedProtocolMode, ref _selectedMode, value); AddOrUpdateIntegralValue(ProtocolModeKey, value); }
        }
        
        public string Email
        {
            get => _email;
            set { Set(() => Email, ref _email, value); AddOrUpdateValue(EmailKey, value); }
        }
        public string Password
        {
            get => _password;
            set { Set(() => Password, ref _password, value); AddOrUpdateValue(PasswordKey, value); }
        }
        public string SasToken
        {
            get => _sasToken;
            set { Set(() => SasToken, ref _sasToken, value); AddOrUpdateValue(SasTokenKey, value); }
        }

        public string TenantName
        {
            get => _tenantName;
            set { Set(() => TenantName, ref _tenantName, value); AddOrUpdateValue(TenantNameKey, value); }
        }

        public string URL
        {
            get => _url;
            set { Set(() => URL, ref _url, value); AddOrUpdateValue(URLKey, value); }
        }

        public string DeviceId
        {
            get => _deviceId;
            set { Set(() => DeviceId, ref _deviceId, value); AddOrUpdateValue(DeviceIdKey, value); }
        }

        public string AccessToken
        {
            get => _accessToken;
            set { Set(() => AccessToken, ref _accessToken, value); AddOrUpdateValue(AccessTokenKey, value); }
        }

        public string RefreshToken
        {
            get => _refreshToken;
            set { Set(() => RefreshToken, ref _refreshToken, value); AddOrUpdateValue(RefreshTokenKey, value); }
        }

        public string InternalStorageBasePath
        {
            get => _internalStorageBasePath;
            set { Set(() => InternalStorageBasePath, ref _internalStorageBasePath, value); AddOrUpdateValue(InternalStorageBasePathKey, value); }
        }

        public string EnboxFilesBasePath
        {
            get => _enboxFilesBasePath;
            set { Set(() => EnboxFilesBasePath, ref _enboxFilesBasePath, value); AddOrUpdateValue(EnboxFilesBasePathKey, value); }
        }
        public string TempFilesBasePath
        {
            get => _tempFilesBasePath;
            set { Set(() => TempFilesBasePath, ref _tempFilesBasePath, value); AddOrUpdateValue(TempFilesBasePathKey, value); }
        }

        public string ChatFilesBasePath
        {
            get => _chatFilesBasePath;
            set { Set(() => ChatFilesBasePath, ref _chatFilesBasePath, value); AddOrUpdateValue(ChatFilesBasePathKey, value); }
        }

        public string ProfileBasePath
        {
            get => _profileBasePath;
            set { Set(() => ProfileBasePath, ref _profileBasePath, value); AddOrUpdateValue(ProfileBasePathKey, value); }
        }
        public string ProfileThumbNailBasePath {
            get => _profileThumbNailBasePath;
            set { Set(() => ProfileThumbNailBasePath, ref _profileThumbNailBasePath, value);
                AddOrUpdateValue(ProfileThumbNailBasePathKey, value);
            } }
        public string FileStore
        {
            get => _fileStore;
            set { Set(() => FileStore, ref _fileStore, value); AddOrUpdateValue(FileStoreKey, value); }
        }

        public string Version
        {
            get => _version;
            set { Set(() => Version, ref _version, value); AddOrUpdateValue(VersionKey, value); }
        }

        /// <summary>
        /// Boolean properties persist through AddOrUpdateBooleanValue as "1" or "0". On the next
        /// construction GetBooleanValue maps these back, so a true written here reloads as true.
        /// </summary>
        public bool IsSharesGenerated
        {
            get => _isSharesGenerated;
            set
            {
                Set(() => IsSharesGenerated, ref _isSharesGenerated, value);
                AddOrUpdateBooleanValue(IsSharesGeneratedKey, value);
            }
        }
        public bool IsEnboxFilesLoded
        {
            get => _isEnboxFilesLoded;
            set
            {
                Set(() => IsEnboxFilesLoded, ref _isEnboxFilesLoded, value);
                AddOrUpdateBooleanValue(IsEnboxFilesLodedKey, value);
            }
        }
        public bool IsVersionChanged
        {
            get => _isVersionChanged;
            set 
            {
                Set(() => IsVersionChanged, ref _isVersionChanged, value);
                AddOrUpdateBooleanValue(VersionChangedKey, value);
            }
        }

        public bool IsDebugModeEnabled
        {
            get => _isDebugModeEnabled;
            set { Set(() => IsDebugModeEnabled, ref _isDebugModeEnabled, value); AddOrUpdateBooleanValue(DebugModeKey, value); }
        }


        public bool IsAccountCreated
        {
            get => _isAccountCreated;
            set
            {
                Set(() => IsAccountCreated, ref _isAccountCreated, value);
                AddOrUpdateBooleanValue(IsAccountCreatedKey, value);
            }
        }

        public bool IsAccountLicenseExpired
        {
            get => _isAccountLicenseExpired;
            set 
            {
                Set(() => IsAccountLicenseExpired, ref _isAccountLicenseExpired, value);
                AddOrUpdateBooleanValue(IsAccountLicenseExpiredKey, value);
            }
        }

        public string DisplayName
        {
            get => _displayName;
            set { Set(() => DisplayName, ref _displayName, value); AddOrUpdateValue(DisplayNameKey, value); }
        }

        public string VoiceUserId
        {
            get => _voiceUserID;
            set { Set(() => VoiceUserId, ref _voiceUserID, value); AddOrUpdateValue(VoiceUserIdKey, value); }
        }

        public string VoicePassword
        {
            get => _voicePassword;
            set { Set(() => VoicePassword, ref _voicePassword, value); AddOrUpdateValue(VoicePasswordKey, value); }
        }

        public string VoiceIP
        {
            get => _voiceIP;
            set { Set(() => VoiceIP, ref _voiceIP, value); AddOrUpdateValue(VoiceIPKey, value); }
        }

        public string PassCode
        {
            get => _passCode;
            set { Set(() => PassCode, ref _passCode, value); AddOrUpdateValue(PasscodeKey, value); }
        }

        public string UserStatus
        {
            get => _userStatus;
            set { Set(() => UserStatus, ref _userStatus, value); AddOrUpdateValue(UserStatusKey, value); }
        }

        public bool IsTouchIdEnable
        {
            get => _isTouchIdEnable;
            set
            {
                Set(() => IsTouchIdEnable, ref _isTouchIdEnable, value);
                AddOrUpdateBooleanValue(IsTouchIdEnableKey, value);
            }
        }

        public bool IsEraseDataEnable
        {
            get => _isEraseDataEnable;
            set
            {
                Set(() => IsEraseDataEnable, ref _isEraseDataEnable, value);
                AddOrUpdateBooleanValue(IsEraseDataEnableKey, value);
            }
        }

        public bool IsTurnPasscodeEnable
        {
            get => _isTurnPasscodeEnable;
            set
            {
                Set(() => IsTurnPasscodeEnable, ref _isTurnPasscodeEnable, value);
                AddOrUpdateBooleanValue(IsTurnPasscodeEnableKey, value);
            }
        }

        public bool IsShredEnabled
        {
            get => _isShredEnabled;
            set
            {
                Set(() => IsShredEnabled, ref _isShredEnabled, value);
                AddOrUpdateBooleanValue(ShredEnabledKey, value);
            }
        }
        public bool IsShredFilesEnabled
        {
            get => _isShredFilesEnabled;
            set
            {
                Set(() => IsShredFilesEnabled, ref _isShredFilesEnabled, value);
                AddOrUpdateBooleanValue(ShredFilesEnabledKey, value);
            }
        }
        public bool IsRetainFilesEnable
        {
            get => _isRetainFilesEnable;
            set
            {
                Set(() =>IsRetainFilesEnable, ref _isRetainFilesEnable, value);
                AddOrUpdateBooleanValue(IsRetainFilesEnableKey, value);
            }
        }

        public bool IsShredMessagesEnabled
        {
            get => _isShredMessagesEnabled;
            set
            {
                Set(() => IsShredMessagesEnabled, ref _isShredMessagesEnabled, value);
                AddOrUpdateBooleanValue(ShredMessagesEnabledKey, value);
            }
        }

        public bool IsLogoutOrRelogin
        {
            get => _isLogoutOrRelogin;
            set { Set(() => IsLogoutOrRelogin, ref _isLogoutOrRelogin, value); AddOrUpdateBooleanValue(IsLogoutOrReloginKey, value); }
        }

        /// <summary>
        /// Integer properties persist as decimal text, and no range is enforced here. A zero or
        /// negative day count is stored and reloaded exactly as given.
        /// </summary>
        public int MessagesShredDays
        {
            get => _messagesShredDays;
            set { Set(() => MessagesShredDays, ref _messagesShredDays, value); AddOrUpdateIntegralValue(MessagesShredDaysKey, value); }
        }
        public int FilesShredDays
        {
            get => _filesShredDays;
            set { Set(() => FilesShredDays, ref _filesShredDays, value); AddOrUpdateIntegralValue(FilesShredDaysKey, value); }
        }
        /// <summary>
        /// A stored 0 and a missing record both reload as 0, so the two cases cannot be told apart
        /// after the object is rebuilt.
        /// </summary>
        public int EvaporateInterval
        {
            get => _evaporateInterval;
            set { Set(() => EvaporateInterval, ref _evaporateInterval, value); AddOrUpdateIntegralValue(EvaporateTimeKey, value); }
        }
        public bool IsCallRatingEnabled
        {
            get => _isCallRatingEnabled;
            set { Set(() => IsCallRatingEnabled, ref _isCallRatingEnabled, value); AddOrUpdateBooleanValue(IsCallRatingEnabledKey, value); }
        }
        public string NotesBasePath
        {
            get => _notesBasePath;
            set { Set(() => NotesBasePath, ref _notesBasePath, value); AddOrUpdateValue(NotesBasePathKey, value); }
        }
        /// <summary>
        /// A missing or unparseable AppState reloads as 1 rather than 0, because the constructor
        /// relies on GetIntegralValue's default parameter.
        /// </summary>
        public int AppState
        {
            get => _appState;
            set { Set(() => AppState, ref _appState, value); AddOrUpdateIntegralValue(AppStateKey, value); }
        }

        /// <summary>
        /// Upserts one string record. It first looks up an existing record by key. When none exists
        /// it adds a new object with update false; when one exists it adds a replacement with
        /// update true, which lets Realm overwrite the stored object that has the same primary key
        /// instead of inserting another. It returns true whenever the outer block completes, even
        /// if the inner insert failed and was swallowed. It returns false only if fetching the
        /// Realm, querying or the update write throws.
        /// </summary>
        private bool AddOrUpdateValue(string key, string value)
        {
            try
            {
                // The Realm is fetched on each call instead of being kept from the constructor, so
                // each setter works on whatever instance RealmDatabase returns at that moment.
                var realm = RealmDatabase.GetInstance(accountid);
                var keyValueResults = realm.All<KeyValue>();
                var result = keyValueResults.Where(x => x.Key == key).FirstOrDefault();
                if (result == null)
                {
                    try
                    {
                        // Realm requires every Add to run inside a Write transaction. Any
                        // exception from this insert is caught locally, so the caller still
                        // receives true.
                        realm.Write(() =>
                        {
                            realm.Add(new KeyValue {Key = key, Value = value}, update: false);
                        });
                    }
                    catch(Exception)
                    {
                    }
                }
                else
                {
                    // An exception from this write is not caught locally. It reaches the outer
                    // catch, and the method returns false.
                    realm.Write(() => {
                        realm.Add(new KeyValue {Key = key, Value = value}, update: true);
                    });
                } 
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the Value of the first record whose Key matches, so duplicate keys resolve to
        /// whichever record the query yields first. With no match it returns defaultValue, which
        /// every caller here leaves as null.
        /// </summary>
        private string GetStringValues(IQueryable<KeyValue> KeyValueResults, string key, string defaultValue = null)
        {
            var result = KeyValueResults.Where(x => x.Key == key).FirstOrDefault();
            if (result != null)
            {
                return result.Value;
            }
            return defaultValue;
        }

  
        /// <summary>
        /// Same upsert as AddOrUpdateValue, with the value encoded inside the transaction as "1"
        /// for true and "0" for false. It uses SingleOrDefault, so two records with the same key
        /// make the lookup throw and the method return false without writing. A failed first insert
        /// is swallowed, and the method still returns true.
        /// </summary>
        private bool AddOrUpdateBooleanValue(string key, bool value)
        {
            try
            {
                var realm = RealmDatabase.GetInstance(accountid);
                var keyValueResults = realm.All<KeyValue>();
                var result = keyValueResults.Where(x => x.Key == key).SingleOrDefault();
                if (result == null)
                {
                    try
                    {
                        realm.Write(() =>
                        {
                            var val = "0";
                            if (value)
                            {
                                val = "1";
                            }
                            realm.Add(new KeyValue { Key = key, Value = val}, update: false);
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    realm.Write(() => {
                        var val = "0";
                        if (value)
                        {
                            val = "1";
                        }
                        realm.Add(new KeyValue { Key = key, Value = val }, update: true);
                    });
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only the exact text "1" reads as true. Values such as "0", "true" or "True", a null
        /// Value, or a missing record all read as false. SingleOrDefault throws when the key occurs
        /// more than once, and nothing here catches that exception.
        /// </summary>
        private bool GetBooleanValue(IQueryable<KeyValue> KeyValueResults, string key)
        {
            var result = KeyValueResults.Where(x => x.Key == key).SingleOrDefault();
            if (result != null)
            {
                if (result.Value == "1")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Stores the int as text from ToString, so 30 is saved as "30" and read back by
        /// GetIntegralValue through Convert.ToInt32. The lookup uses FirstOrDefault like the string
        /// writer, and the same swallowed-insert and false-on-failure rules apply.
        /// </summary>
        private bool AddOrUpdateIntegralValue(string key, int value)
        {
            try
            {
                var realm = RealmDatabase.GetInstance(accountid);
                var keyValueResults = realm.All<KeyValue>();
                var result = keyValueResults.Where(x => x.Key == key).FirstOrDefault();
                if (result == null)
                {
                    try
                    {
                        realm.Write(() =>
                        {
                            realm.Add(new KeyValue { Key = key, Value = value.ToString() },update:false);
                        });
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    realm.Write(() => {
                        realm.Add(new KeyValue { Key = key, Value = value.ToString() }, update: true);
                    });
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses the first matching record with Convert.ToInt32. A missing record, or an empty or
        /// null Value, returns defalutValue without parsing. Text such as "abc" or "5.5" raises
        /// FormatException, and a number beyond Int32 range such as "3000000000" raises
        /// OverflowException. Both are caught and also yield defalutValue, while "5" yields 5.
        /// </summary>
        private int GetIntegralValue(IQueryable<KeyValue> KeyValueResults, string key, int defalutValue = 1)
        {
            try
            {
                var keyValueResult = KeyValueResults.Where(x => x.Key == key).FirstOrDefault();
                if (keyValueResult != null && !string.IsNullOrEmpty(keyValueResult.Value))
                {
                    return Convert.ToInt32(keyValueResult.Value);
                }
                return defalutValue;
            }
            catch (Exception)
            {
                return defalutValue;
            }
        }
        /// <summary>
        /// Same lookup, parsing and fallbacks as GetIntegralValue. It differs only in defaulting to
        /// 0, so a missing or unreadable evaporate setting loads as 0 where the generic reader
        /// would give 1.
        /// </summary>
        private int GetEvaporateIntegralValue(IQueryable<KeyValue> KeyValueResults, string key, int defalutValue = 0)
        {
            try
            {
                var keyValueResult = KeyValueResults.Where(x => x.Key == key).FirstOrDefault();
                if (keyValueResult != null && !string.IsNullOrEmpty(keyValueResult.Value))
                {
                    return Convert.ToInt32(keyValueResult.Value);
                }
                return defalutValue;
            }
            catch (Exception)
            {
                return defalutValue;
            }
        }
    }
}
