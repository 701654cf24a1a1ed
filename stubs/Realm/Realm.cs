// Stand-in for Realm .NET (not served on NuGet): a small embedded object store with only the members
// the project calls. Every Realm of one file shares one live store (RealmStore.cs), so a write
// committed through one object is seen through every object of its row; a write transaction belongs
// to the store and the thread that began it, as with Realm's per-thread instances.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Realms
{
    public class Realm
    {
        readonly RealmStore store;

        Realm(RealmStore store)
        {
            this.store = store;
        }

        /// <summary>Opens (or creates) the file of the configuration. Throws when the key does not open it.</summary>
        public static Realm GetInstance(RealmConfiguration config)
        {
            return new Realm(RealmStore.Open(config));
        }

        /// <summary>Deletes the file; Realms still open on it keep their objects in memory but write nothing more.</summary>
        public static void DeleteRealm(RealmConfiguration configuration)
        {
            RealmStore.Delete(configuration);
        }

        /// <summary>True while this thread holds a write transaction on this file.</summary>
        public bool IsInTransaction => store.IsInTransaction;

        /// <summary>A live query: each run sees the objects of T as they are then, each a fresh object.</summary>
        public IQueryable<T> All<T>() where T : RealmObject
        {
            return store.All<T>();
        }

        /// <summary>The object whose [PrimaryKey] equals primaryKey, or null. Throws when T has no primary key.</summary>
        public T Find<T>(string primaryKey) where T : RealmObject
        {
            return store.Find<T>(primaryKey);
        }

        /// <summary>
        /// Manages obj and returns the managed object. When an object of the same primary key exists, it
        /// throws unless update is true; with update the existing object takes obj's values and is
        /// returned (obj itself stays unmanaged). Linked objects are managed along with it.
        /// </summary>
        public T Add<T>(T obj, bool update = false) where T : RealmObject
        {
            return (T)store.Add(obj, update);
        }

        public void Remove(RealmObject obj)
        {
            store.Remove(obj);
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            store.RemoveAll(typeof(T));
        }

        public void RemoveRange<T>(IQueryable<T> range) where T : RealmObject
        {
            store.RemoveRange(range.ToList());
        }

        /// <summary>Runs action in a write transaction; it commits when action returns and rolls back when it throws.</summary>
        public void Write(Action action)
        {
            using (var transaction = BeginWrite())
            {
                action();
                transaction.Commit();
            }
        }

        /// <summary>As Realm does on a thread without a synchronization context: runs the write here and now, passing this Realm.</summary>
        public Task WriteAsync(Action<Realm> action)
        {
            Write(() => action(this));
            return Task.CompletedTask;
        }

        /// <summary>Waits for other threads' writes to end. Throws when this thread already writes to the file.</summary>
        public Transaction BeginWrite()
        {
            return new Transaction(store);
        }
    }

    public class Transaction : IDisposable
    {
        RealmStore store;

        internal Transaction(RealmStore store)
        {
            store.BeginWrite();
            this.store = store;
        }

        /// <summary>Saves the file and then raises PropertyChanged and CollectionChanged for what changed.</summary>
        public void Commit()
        {
            var ending = store;
            store = null;
            ending.EndWrite(true);
        }

        /// <summary>Without a Commit, puts back the objects and values of the last commit.</summary>
        public void Dispose()
        {
            var ending = store;
            store = null;
            ending?.EndWrite(false);
        }
    }
}
