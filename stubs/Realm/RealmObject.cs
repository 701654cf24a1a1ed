// Stand-in for RealmObject of Realm .NET (not served on NuGet). It holds only what the project
// calls: PropertyChanged, raised after a commit for each stored property whose value changed, and
// equality: two managed objects are equal when they show the same row.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Realms
{
    public class RealmObject : INotifyPropertyChanged
    {
        // The store that manages this object (null while unmanaged or once removed) and its id in the file.
        [NonSerialized]
        internal RealmStore Store;

        [NonSerialized]
        internal long Id;

        // The store's own object of the row this one shows (itself for that object), the row's
        // stored values this one last took, and (on the store's own object) the objects handed out.
        [NonSerialized]
        internal RealmObject Row;

        [NonSerialized]
        internal object[] Seen;

        [NonSerialized]
        internal List<WeakReference<RealmObject>> Shown;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public override bool Equals(object obj)
        {
            return ReferenceEquals(this, obj) || (Row != null && obj is RealmObject other && ReferenceEquals(Row, other.Row));
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(Row ?? this);
        }
    }
}
