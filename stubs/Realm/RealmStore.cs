// Stand-in for the storage engine of Realm .NET (not served on NuGet). One live store per file: the
// rows of each type in memory as objects of the store's own, written on every commit as JSON
// (encrypted with AES-GCM under a key hashed from the configuration's EncryptionKey when one is set).
// As Realm does, a query or Find hands out a fresh object for each row, with [Ignored] members at
// their defaults; it stays live: what is written to it reaches the row when the transaction commits
// (or runs a query), and it takes the row's values after each commit.
// What is stored of an object is what Realm stores: its automatic properties with a getter and a
// setter of any visibility, getter-only IList<T> properties and [WovenProperty] properties, less
// [Ignored] ones. A property holding a RealmObject or an IList of them is kept as ids of objects
// of the same file.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    internal sealed class RealmStore
    {
        static readonly Dictionary<string, RealmStore> open = new Dictionary<string, RealmStore>();
        static readonly ConcurrentDictionary<Type, Schema> schemas = new ConcurrentDictionary<Type, Schema>();
        static readonly JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });

        readonly string path;
        readonly byte[] key;
        readonly object sync = new object();
        readonly SemaphoreSlim writeGate = new SemaphoreSlim(1, 1);
        int writerThread;
        bool deleted;
        ulong schemaVersion;
        long nextId;
        Dictionary<Type, List<RealmObject>> live = new Dictionary<Type, List<RealmObject>>();
        // Types in the file that this program does not have; written back as they are.
        readonly Dictionary<string, JArray> unknown = new Dictionary<string, JArray>();
        // The state of the last commit, for change notifications and roll back.
        Dictionary<Type, List<RealmObject>> committedLists = new Dictionary<Type, List<RealmObject>>();
        Dictionary<RealmObject, JObject> committed = new Dictionary<RealmObject, JObject>(ReferenceEqualityComparer.Instance);

        /// <summary>Raised after each commit with the types whose objects were added, removed or changed.</summary>
        internal event Action<HashSet<Type>> Changed;

        /// <summary>Counts commits and roll backs, so a collection knows when to run its query again.</summary>
        internal int Version;

        RealmStore(string path, byte[] key)
        {
            this.path = path;
            this.key = key;
        }

        internal static RealmStore Open(RealmConfiguration config)
        {
            lock (open)
            {
                if (open.TryGetValue(config.DatabasePath, out var store))
                {
                    if (!(store.key ?? Array.Empty<byte>()).SequenceEqual(config.EncryptionKey ?? Array.Empty<byte>()))
                    {
                        throw new InvalidOperationException($"Unable to open a realm at path '{config.DatabasePath}': it is open with another encryption key.");
                    }
                }
                else
                {
                    store = new RealmStore(config.DatabasePath, config.EncryptionKey?.ToArray());
                    store.Load(config.SchemaVersion);
                    open[config.DatabasePath] = store;
                }
                store.Migrate(config);
                return store;
            }
        }

        internal static void Delete(RealmConfiguration config)
        {
            lock (open)
            {
                // An open store is dropped here and its later commits are no longer written,
                // whereas Realm.DeleteRealm throws RealmInUseException while an instance of the
                // realm is still open.
                if (open.Remove(config.DatabasePath, out var store))
                {
                    lock (store.sync)
                    {
                        store.deleted = true;
                    }
                }
                if (File.Exists(config.DatabasePath))
                {
                    File.Delete(config.DatabasePath);
                }
            }
        }

        void Load(ulong configuredVersion)
        {
            if (!File.Exists(path))
            {
                // Realm creates the file when it opens it; the app tests for it.
                schemaVersion = configuredVersion;
                Save();
                return;
            }

            JObject root;
            try
            {
                byte[] bytes = File.ReadAllBytes(path);
                if (key != null)
                {
                    bytes = Decrypt(bytes);
                }
                using (var reader = new JsonTextReader(new StringReader(Encoding.UTF8.GetString(bytes))) { DateParseHandling = DateParseHandling.None })
                {
                    root = JObject.Load(reader);
                }
            }
            catch (Exception exception) when (exception is CryptographicException || exception is JsonException)
            {
                throw new InvalidOperationException($"Unable to open a realm at path '{path}': Realm file decryption failed.", exception);
            }

            schemaVersion = (ulong)root["SchemaVersion"];
            nextId = (long)root["NextId"];
            var byId = new Dictionary<long, RealmObject>();
            var pending = new List<(RealmObject, JObject)>();
            foreach (var entry in (JObject)root["Objects"])
            {
                Type type = Type.GetType(entry.Key);
                if (type == null || !typeof(RealmObject).IsAssignableFrom(type))
                {
                    unknown[entry.Key] = (JArray)entry.Value;
                    continue;
                }
                var list = ListOf(type);
                foreach (JObject json in (JArray)entry.Value)
                {
                    var obj = (RealmObject)Activator.CreateInstance(type, true);
                    obj.Store = this;
                    obj.Row = obj;
                    obj.Id = (long)json["$id"];
                    byId[obj.Id] = obj;
                    list.Add(obj);
                    pending.Add((obj, json));
                }
            }
            foreach (var (obj, json) in pending)
            {
                Populate(obj, json, byId);
            }
            Snapshot();
        }

        void Migrate(RealmConfiguration config)
        {
            if (config.SchemaVersion < schemaVersion)
            {
                throw new InvalidOperationException($"Provided schema version {config.SchemaVersion} is less than last set version {schemaVersion}.");
            }
            // Only the version numbers are compared; the stored properties are never checked
            // against the model, whereas Realm throws RealmMigrationNeededException when the
            // schema changed without a higher SchemaVersion.
            if (config.SchemaVersion > schemaVersion)
            {
                config.MigrationCallback?.Invoke(new Migration(), schemaVersion);
                lock (sync)
                {
                    schemaVersion = config.SchemaVersion;
                    Save();
                }
            }
        }

        // ----- reads -----

        internal IQueryable<T> All<T>() where T : RealmObject
        {
            return new RealmQuery<T>(this, null);
        }

        /// <summary>The rows a query runs over, as they are now (with this thread's writes when it writes).</summary>
        internal IQueryable<T> Rows<T>()
        {
            lock (sync)
            {
                if (IsInTransaction)
                {
                    Gather();
                }
                // Queries run as LINQ to Objects over this array copy, so any operator works here,
                // whereas Realm translates queries itself and throws NotSupportedException for
                // operators it cannot translate.
                return ListOf(typeof(T)).Cast<T>().ToArray().AsQueryable();
            }
        }

        /// <summary>What a query gives: a row as a fresh object of its own, anything else as it is.</summary>
        internal object Hand(object result)
        {
            if (result is RealmObject row && row.Store == this && ReferenceEquals(row.Row, row))
            {
                lock (sync)
                {
                    return Show(row);
                }
            }
            return result;
        }

        RealmObject Show(RealmObject row)
        {
            var obj = (RealmObject)Activator.CreateInstance(row.GetType(), true);
            obj.Store = this;
            obj.Id = row.Id;
            obj.Row = row;
            Take(obj);
            (row.Shown ??= new List<WeakReference<RealmObject>>()).Add(new WeakReference<RealmObject>(obj));
            return obj;
        }

        /// <summary>The object takes its row's stored values; its links are fresh objects too.</summary>
        void Take(RealmObject obj)
        {
            foreach (var property in SchemaOf(obj.GetType()).Properties)
            {
                object value = property.Info.GetValue(obj.Row);
                if (property.IsLink)
                {
                    value = value == null ? null : Show(((RealmObject)value).Row);
                }
                else if (property.ItemIsLink)
                {
                    value = ((IEnumerable)value ?? Array.Empty<object>()).Cast<RealmObject>().Select(item => Show(item.Row)).ToList();
                }
                property.Set(obj, value);
            }
            obj.Seen = Values(obj.Row);
        }

        /// <summary>The stored values of an object, a link as its row.</summary>
        static object[] Values(RealmObject obj)
        {
            return SchemaOf(obj.GetType()).Properties.Select(property =>
            {
                object value = property.Info.GetValue(obj);
                if (property.IsLink)
                {
                    return ((RealmObject)value)?.Row ?? value;
                }
                if (property.ItemType != null)
                {
                    return ((IEnumerable)value ?? Array.Empty<object>()).Cast<object>().Select(item => property.ItemIsLink ? ((RealmObject)item).Row ?? item : item).ToArray();
                }
                return value;
            }).ToArray();
        }

        /// <summary>Values written to the objects handed out go to their rows, which the other objects of the row then take.</summary>
        void Gather()
        {
            // Values written to a handed-out object outside any transaction are also gathered here
            // at the next commit, whereas Realm throws as soon as a managed property is set
            // outside a write transaction.
            foreach (var row in live.Values.SelectMany(l => l))
            {
                if (row.Shown == null)
                {
                    continue;
                }
                row.Shown.RemoveAll(w => !w.TryGetTarget(out _));
                var properties = SchemaOf(row.GetType()).Properties;
                bool changed = false;
                foreach (var weak in row.Shown)
                {
                    if (!weak.TryGetTarget(out var obj))
                    {
                        continue;
                    }
                    var values = Values(obj);
                    for (int i = 0; i < values.Length; i++)
                    {
                        if (values[i] is object[] items ? !items.SequenceEqual((object[])obj.Seen[i]) : !Equals(values[i], obj.Seen[i]))
                        {
                            properties[i].Set(row, values[i]);
                            changed = true;
                        }
                    }
                }
                if (changed)
                {
                    Shown(row).ForEach(Take);
                }
            }
        }

        static List<RealmObject> Shown(RealmObject row)
        {
            var objects = new List<RealmObject>();
            foreach (var weak in row.Shown ?? new List<WeakReference<RealmObject>>())
            {
                if (weak.TryGetTarget(out var obj))
                {
                    objects.Add(obj);
                }
            }
            return objects;
        }

        internal T Find<T>(string primaryKey) where T : RealmObject
        {
            var schema = SchemaOf(typeof(T));
            if (schema.PrimaryKey == null)
            {
                throw new InvalidOperationException($"{typeof(T).Name} does not have a primary key.");
            }
            lock (sync)
            {
                if (IsInTransaction)
                {
                    Gather();
                }
                var row = FindByKey(typeof(T), schema, primaryKey);
                return row == null ? null : (T)Show(row);
            }
        }

        RealmObject FindByKey(Type type, Schema schema, object primaryKey)
        {
            return ListOf(type).FirstOrDefault(o => Equals(schema.PrimaryKey.GetValue(o), primaryKey));
        }

        // ----- writes -----

        internal bool IsInTransaction => writerThread == Environment.CurrentManagedThreadId;

        void EnsureInTransaction()
        {
            if (!IsInTransaction)
            {
                throw new InvalidOperationException("Cannot modify managed objects outside of a write transaction.");
            }
        }

        internal void BeginWrite()
        {
            if (IsInTransaction)
            {
                throw new InvalidOperationException("The Realm is already in a write transaction.");
            }
            writeGate.Wait();
            writerThread = Environment.CurrentManagedThreadId;
        }

        internal void EndWrite(bool commit)
        {
            var changedProperties = new List<(RealmObject, string)>();
            var changedTypes = new HashSet<Type>();
            try
            {
                lock (sync)
                {
                    if (commit)
                    {
                        Commit(changedProperties, changedTypes);
                    }
                    else
                    {
                        Rollback();
                    }
                    Version++;
                }
            }
            finally
            {
                writerThread = 0;
                writeGate.Release();
            }
            // PropertyChanged and the store's Changed handlers run synchronously on the committing
            // thread before EndWrite returns, whereas Realm delivers its change notifications
            // asynchronously after the commit.
            foreach (var (obj, property) in changedProperties)
            {
                obj.RaisePropertyChanged(property);
            }
            if (changedTypes.Count > 0)
            {
                Changed?.Invoke(changedTypes);
            }
        }

        internal RealmObject Add(RealmObject obj, bool update)
        {
            EnsureInTransaction();
            lock (sync)
            {
                return obj.Store == this ? obj : Manage(obj, update);
            }
        }

        internal void Remove(RealmObject obj)
        {
            EnsureInTransaction();
            lock (sync)
            {
                if (obj.Store != this)
                {
                    throw new InvalidOperationException("Cannot remove an object that is not managed by this realm.");
                }
                var row = obj.Row;
                ListOf(row.GetType()).Remove(row);
                Drop(row);
                Unlink(new HashSet<RealmObject>(ReferenceEqualityComparer.Instance) { row });
            }
        }

        internal void RemoveAll(Type type)
        {
            EnsureInTransaction();
            lock (sync)
            {
                var list = ListOf(type);
                var removed = new HashSet<RealmObject>(list, ReferenceEqualityComparer.Instance);
                list.Clear();
                foreach (var obj in removed)
                {
                    Drop(obj);
                }
                Unlink(removed);
            }
        }

        internal void RemoveRange(IEnumerable<RealmObject> range)
        {
            EnsureInTransaction();
            lock (sync)
            {
                foreach (var obj in range)
                {
                    Remove(obj);
                }
            }
        }

        /// <summary>A removed row's objects are no longer managed.</summary>
        static void Drop(RealmObject row)
        {
            // A removed object only loses its store here and its values stay readable, whereas
            // Realm marks a deleted object invalid and throws when its properties are read.
            row.Store = null;
            Shown(row).ForEach(obj => obj.Store = null);
        }

        RealmObject Manage(RealmObject obj, bool update)
        {
            if (obj.Store == this)
            {
                return obj.Row;
            }
            if (obj.Store != null)
            {
                throw new InvalidOperationException("Cannot add an object that is already managed by another realm.");
            }
            Type type = obj.GetType();
            var schema = SchemaOf(type);
            if (schema.PrimaryKey != null)
            {
                object primaryKey = schema.PrimaryKey.GetValue(obj);
                var existing = FindByKey(type, schema, primaryKey);
                // When a row with that key exists, the row takes the values and is returned, and
                // the object passed in stays unmanaged, whereas Realm's Add with update makes that
                // object itself managed; without update, Realm throws
                // RealmDuplicatePrimaryKeyValueException rather than InvalidOperationException.
                if (existing != null)
                {
                    if (!update)
                    {
                        throw new InvalidOperationException($"Attempting to create an object of type '{type.Name}' with an existing primary key value '{primaryKey}'.");
                    }
                    foreach (var property in schema.Properties)
                    {
                        property.Set(existing, property.Info.GetValue(obj));
                    }
                    ManageLinks(existing);
                    return existing;
                }
            }
            obj.Store = this;
            obj.Row = obj;
            obj.Id = ++nextId;
            ListOf(type).Add(obj);
            ManageLinks(obj);
            return obj;
        }

        /// <summary>Objects linked from a managed object are managed too (an existing one of the same key takes their values).</summary>
        void ManageLinks(RealmObject obj)
        {
            foreach (var property in SchemaOf(obj.GetType()).Properties)
            {
                if (property.IsLink)
                {
                    var target = (RealmObject)property.Info.GetValue(obj);
                    if (target != null && !ReferenceEquals(target.Row, target))
                    {
                        property.Set(obj, Manage(target, true));
                    }
                }
                else if (property.ItemType != null)
                {
                    var list = property.ListOf(obj);
                    if (property.ItemIsLink)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            var item = (RealmObject)list[i];
                            if (!ReferenceEquals(item.Row, item))
                            {
                                list[i] = Manage(item, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Links to removed objects are cleared, as Realm does.</summary>
        void Unlink(HashSet<RealmObject> removed)
        {
            foreach (var entry in live)
            {
                var links = SchemaOf(entry.Key).Properties.Where(p => p.IsLink || p.ItemIsLink).ToList();
                if (links.Count == 0)
                {
                    continue;
                }
                foreach (var obj in entry.Value)
                {
                    foreach (var property in links)
                    {
                        if (property.IsLink)
                        {
                            if (property.Info.GetValue(obj) is RealmObject target && removed.Contains(target))
                            {
                                property.Set(obj, null);
                            }
                        }
                        else
                        {
                            var list = property.ListOf(obj);
                            for (int i = list.Count - 1; i >= 0; i--)
                            {
                                if (removed.Contains((RealmObject)list[i]))
                                {
                                    list.RemoveAt(i);
                                }
                            }
                        }
                    }
                }
            }
        }

        void Commit(List<(RealmObject, string)> changedProperties, HashSet<Type> changedTypes)
        {
            Gather();
            // Values set on managed objects may link objects that are not managed yet.
            foreach (var obj in live.Values.SelectMany(l => l).ToList())
            {
                ManageLinks(obj);
            }
            var previous = committed;
            Snapshot();
            foreach (var entry in committed)
            {
                if (!previous.Remove(entry.Key, out var before))
                {
                    changedTypes.Add(entry.Key.GetType());
                    continue;
                }
                var shown = Shown(entry.Key);
                foreach (var property in entry.Value.Properties())
                {
                    if (!JToken.DeepEquals(property.Value, before[property.Name]))
                    {
                        changedProperties.Add((entry.Key, property.Name));
                        shown.ForEach(obj => changedProperties.Add((obj, property.Name)));
                        changedTypes.Add(entry.Key.GetType());
                    }
                }
                if (!JToken.DeepEquals(entry.Value, before))
                {
                    shown.ForEach(Take);
                }
            }
            foreach (var removed in previous.Keys)
            {
                changedTypes.Add(removed.GetType());
            }
            Save();
        }

        void Rollback()
        {
            foreach (var obj in live.Values.SelectMany(l => l))
            {
                if (!committed.ContainsKey(obj))
                {
                    obj.Store = null;
                }
            }
            live = committedLists.ToDictionary(e => e.Key, e => e.Value.ToList());
            var byId = committed.Keys.ToDictionary(o => o.Id);
            foreach (var entry in committed)
            {
                entry.Key.Store = this;
                Populate(entry.Key, entry.Value, byId);
            }
            foreach (var row in committed.Keys)
            {
                Shown(row).ForEach(Take);
            }
        }

        // ----- the file -----

        void Snapshot()
        {
            committed = new Dictionary<RealmObject, JObject>(ReferenceEqualityComparer.Instance);
            foreach (var list in live.Values)
            {
                foreach (var obj in list)
                {
                    committed[obj] = Serialize(obj);
                }
            }
            committedLists = live.ToDictionary(e => e.Key, e => e.Value.ToList());
        }

        void Save()
        {
            if (deleted)
            {
                return;
            }
            var objects = new JObject();
            foreach (var entry in live)
            {
                objects[$"{entry.Key.FullName}, {entry.Key.Assembly.GetName().Name}"] = new JArray(entry.Value.Select(o => committed[o]));
            }
            foreach (var entry in unknown)
            {
                objects[entry.Key] = entry.Value;
            }
            var root = new JObject
            {
                ["SchemaVersion"] = schemaVersion,
                ["NextId"] = nextId,
                ["Objects"] = objects
            };
            byte[] bytes = Encoding.UTF8.GetBytes(root.ToString(Formatting.None));
            if (key != null)
            {
                bytes = Encrypt(bytes);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temporary = path + ".writing";
            File.WriteAllBytes(temporary, bytes);
            File.Move(temporary, path, true);
        }

        // The file is nonce (12 bytes), tag (16 bytes), cipher text; the AES-256 key is the SHA-256 of the configured key.
        byte[] Encrypt(byte[] plain)
        {
            var result = new byte[12 + 16 + plain.Length];
            RandomNumberGenerator.Fill(result.AsSpan(0, 12));
            using (var aes = new AesGcm(SHA256.HashData(key), 16))
            {
                aes.Encrypt(result.AsSpan(0, 12), plain, result.AsSpan(28), result.AsSpan(12, 16));
            }
            return result;
        }

        byte[] Decrypt(byte[] file)
        {
            if (file.Length < 28)
            {
                throw new CryptographicException("The file is too short.");
            }
            var plain = new byte[file.Length - 28];
            using (var aes = new AesGcm(SHA256.HashData(key), 16))
            {
                aes.Decrypt(file.AsSpan(0, 12), file.AsSpan(28), file.AsSpan(12, 16), plain);
            }
            return plain;
        }

        static JObject Serialize(RealmObject obj)
        {
            var json = new JObject { ["$id"] = obj.Id };
            foreach (var property in SchemaOf(obj.GetType()).Properties)
            {
                object value = property.Info.GetValue(obj);
                if (property.IsLink)
                {
                    json[property.Info.Name] = value == null ? JValue.CreateNull() : new JValue(((RealmObject)value).Id);
                }
                else if (property.ItemType != null)
                {
                    json[property.Info.Name] = new JArray(((IEnumerable)value ?? Array.Empty<object>()).Cast<object>()
                        .Select(item => property.ItemIsLink ? new JValue(((RealmObject)item).Id) : ToToken(item)));
                }
                else
                {
                    json[property.Info.Name] = ToToken(value);
                }
            }
            return json;
        }

        static JToken ToToken(object value)
        {
            if (value == null)
            {
                return JValue.CreateNull();
            }
            if (value is string || value is byte[] || value is DateTimeOffset || value is DateTime || value is decimal || (value.GetType().IsPrimitive && !(value is IntPtr || value is UIntPtr)))
            {
                return new JValue(value);
            }
            return JToken.FromObject(value, serializer);
        }

        static void Populate(RealmObject obj, JObject json, Dictionary<long, RealmObject> byId)
        {
            foreach (var property in SchemaOf(obj.GetType()).Properties)
            {
                // A property added to the model after the file was written keeps its default.
                if (!json.TryGetValue(property.Info.Name, out var token))
                {
                    continue;
                }
                if (property.IsLink)
                {
                    property.Set(obj, token.Type == JTokenType.Null ? null : byId.GetValueOrDefault((long)token));
                }
                else if (property.ItemType != null)
                {
                    var list = property.ListOf(obj);
                    list.Clear();
                    foreach (var item in (JArray)token)
                    {
                        if (!property.ItemIsLink)
                        {
                            list.Add(item.ToObject(property.ItemType, serializer));
                        }
                        else if (byId.TryGetValue((long)item, out var target))
                        {
                            list.Add(target);
                        }
                    }
                }
                else
                {
                    property.Set(obj, token.ToObject(property.Info.PropertyType, serializer));
                }
            }
        }

        List<RealmObject> ListOf(Type type)
        {
            if (!live.TryGetValue(type, out var list))
            {
                live[type] = list = new List<RealmObject>();
            }
            return list;
        }

        static Schema SchemaOf(Type type)
        {
            return schemas.GetOrAdd(type, t => new Schema(t));
        }

        sealed class Schema
        {
            internal readonly PropertyInfo PrimaryKey;
            internal readonly List<StoredProperty> Properties = new List<StoredProperty>();

            internal Schema(Type type)
            {
                var names = new HashSet<string>();
                for (var t = type; t != typeof(RealmObject); t = t.BaseType)
                {
                    foreach (var info in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var backing = t.GetField($"<{info.Name}>k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic);
                        bool woven = info.IsDefined(typeof(WovenPropertyAttribute));
                        bool isList = info.PropertyType.IsGenericType && info.PropertyType.GetGenericTypeDefinition() == typeof(IList<>);
                        if (info.IsDefined(typeof(IgnoredAttribute)) || info.GetIndexParameters().Length > 0 || !info.CanRead
                            || (backing == null && !woven) || (!info.CanWrite && !(isList && backing != null)) || !names.Add(info.Name))
                        {
                            continue;
                        }
                        Properties.Add(new StoredProperty(info, backing, isList));
                        if (info.IsDefined(typeof(PrimaryKeyAttribute)))
                        {
                            PrimaryKey = info;
                        }
                    }
                }
            }
        }

        sealed class StoredProperty
        {
            internal readonly PropertyInfo Info;
            readonly FieldInfo backing;
            internal readonly bool IsLink;
            // For IList<T> properties: T, and whether T is a RealmObject.
            internal readonly Type ItemType;
            internal readonly bool ItemIsLink;

            internal StoredProperty(PropertyInfo info, FieldInfo backing, bool isList)
            {
                Info = info;
                this.backing = backing;
                IsLink = typeof(RealmObject).IsAssignableFrom(info.PropertyType);
                if (isList)
                {
                    ItemType = info.PropertyType.GetGenericArguments()[0];
                    ItemIsLink = typeof(RealmObject).IsAssignableFrom(ItemType);
                }
            }

            internal void Set(RealmObject obj, object value)
            {
                if (ItemType != null)
                {
                    // Lists are copied item by item, so each object keeps its own list.
                    var list = ListOf(obj);
                    if (!ReferenceEquals(list, value))
                    {
                        list.Clear();
                        foreach (var item in (IEnumerable)value ?? Array.Empty<object>())
                        {
                            list.Add(item);
                        }
                    }
                }
                else if (Info.CanWrite)
                {
                    Info.SetValue(obj, value);
                }
                else
                {
                    backing.SetValue(obj, value);
                }
            }

            /// <summary>The object's list, created when the model left it null (Realm gives managed objects a list).</summary>
            internal IList ListOf(RealmObject obj)
            {
                var list = (IList)Info.GetValue(obj);
                if (list == null)
                {
                    list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(ItemType));
                    if (Info.CanWrite)
                    {
                        Info.SetValue(obj, list);
                    }
                    else
                    {
                        backing.SetValue(obj, list);
                    }
                }
                return list;
            }
        }
    }

    /// <summary>
    /// A realm query: LINQ runs over the rows as they are when it runs, and each row it gives is
    /// handed out as a fresh object. AsRealmCollection finds the store from its root.
    /// </summary>
    internal sealed class RealmQuery<T> : IOrderedQueryable<T>, IQueryProvider
    {
        internal readonly RealmStore Store;

        internal RealmQuery(RealmStore store, Expression expression)
        {
            Store = store;
            Expression = expression ?? Expression.Constant(this);
        }

        public Type ElementType => typeof(T);

        public Expression Expression { get; }

        public IQueryProvider Provider => this;

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var item in new EnumerableQuery<T>(new RowsOf().Visit(Expression)))
            {
                yield return (T)Store.Hand(item);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new RealmQuery<TElement>(Store, expression);

        public IQueryable CreateQuery(Expression expression) => (IQueryable)Activator.CreateInstance(typeof(RealmQuery<>).MakeGenericType(expression.Type.GetGenericArguments()[0]), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { Store, expression }, null);

        public TResult Execute<TResult>(Expression expression) => (TResult)Store.Hand(((IQueryProvider)new EnumerableQuery<T>(Array.Empty<T>())).Execute<TResult>(new RowsOf().Visit(expression)));

        public object Execute(Expression expression) => Store.Hand(((IQueryProvider)new EnumerableQuery<T>(Array.Empty<T>())).Execute(new RowsOf().Visit(expression)));

        internal IQueryable<T> Rows() => Store.Rows<T>();

        /// <summary>Puts the rows of each query root in its place.</summary>
        sealed class RowsOf : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                var type = node.Value?.GetType();
                if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(RealmQuery<>) && node.Value is IQueryable root && root.Expression == node)
                {
                    var rows = type.GetMethod(nameof(Rows), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(node.Value, null);
                    return Expression.Constant(rows, typeof(IQueryable<>).MakeGenericType(root.ElementType));
                }
                return node;
            }
        }
    }
}
