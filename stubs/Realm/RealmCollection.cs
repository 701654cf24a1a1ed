// Stand-in for IRealmCollection<T> and AsRealmCollection of Realm .NET (not served on NuGet). It
// holds only what the project calls: a live list of a query's results that raises CollectionChanged
// (and PropertyChanged for Count) after a commit changes objects of its type.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;

namespace Realms
{
    /// <summary>
    /// No members are declared beyond the base interfaces here, unlike Realm's
    /// IRealmCollection&lt;T&gt;, which adds members such as IsValid, Realm and
    /// SubscribeForNotifications.
    /// </summary>
    public interface IRealmCollection<out T> : IReadOnlyList<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
    }

    public static class CollectionExtensions
    {
        /// <summary>The query must come from Realm.All.</summary>
        public static IRealmCollection<T> AsRealmCollection<T>(this IQueryable<T> query) where T : RealmObject
        {
            var finder = new RootFinder();
            finder.Visit(query.Expression);
            if (finder.Store == null)
            {
                throw new ArgumentException("The query does not come from a realm.", nameof(query));
            }
            return new RealmResults<T>(finder.Store, query);
        }

        sealed class RootFinder : ExpressionVisitor
        {
            internal RealmStore Store;

            protected override Expression VisitConstant(ConstantExpression node)
            {
                var type = node.Value?.GetType();
                if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(RealmQuery<>))
                {
                    Store = (RealmStore)type.GetField(nameof(RealmQuery<RealmObject>.Store), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(node.Value);
                }
                return node;
            }
        }
    }

    internal sealed class RealmResults<T> : IRealmCollection<T> where T : RealmObject
    {
        readonly RealmStore store;
        readonly IQueryable<T> query;
        List<T> items;
        int version = -1;
        NotifyCollectionChangedEventHandler collectionChanged;
        PropertyChangedEventHandler propertyChanged;
        // Handlers run on the synchronization context of the thread that subscribed, when it has one.
        SynchronizationContext context;

        internal RealmResults(RealmStore store, IQueryable<T> query)
        {
            this.store = store;
            this.query = query;
        }

        List<T> Items
        {
            get
            {
                if (version != store.Version)
                {
                    version = store.Version;
                    items = query.ToList();
                }
                return items;
            }
        }

        public int Count => Items.Count;

        public T this[int index] => Items[index];

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();

        public event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { Subscribe(() => collectionChanged += value); }
            remove { Unsubscribe(() => collectionChanged -= value); }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { Subscribe(() => propertyChanged += value); }
            remove { Unsubscribe(() => propertyChanged -= value); }
        }

        void Subscribe(Action add)
        {
            lock (this)
            {
                if (collectionChanged == null && propertyChanged == null)
                {
                    context = SynchronizationContext.Current;
                    var unused = Items;
                    store.Changed += OnStoreChanged;
                }
                add();
            }
        }

        void Unsubscribe(Action remove)
        {
            lock (this)
            {
                remove();
                if (collectionChanged == null && propertyChanged == null)
                {
                    store.Changed -= OnStoreChanged;
                }
            }
        }

        void OnStoreChanged(HashSet<Type> changedTypes)
        {
            if (!changedTypes.Contains(typeof(T)))
            {
                return;
            }
            if (context != null)
            {
                context.Post(_ => Refresh(), null);
            }
            else
            {
                Refresh();
            }
        }

        void Refresh()
        {
            var before = items ?? new List<T>();
            version = store.Version;
            items = query.ToList();
            NotifyCollectionChangedEventArgs args;
            // Only rows appended after the old ones are reported as Add here, and every other
            // change is a Reset, whereas Realm raises Remove, Replace and Move events built from
            // its change sets.
            if (items.Count > before.Count && before.SequenceEqual(items.Take(before.Count)))
            {
                args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, items.Skip(before.Count).ToList(), before.Count);
            }
            else
            {
                args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            }
            collectionChanged?.Invoke(this, args);
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
