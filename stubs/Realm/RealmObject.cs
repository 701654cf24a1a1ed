// Stand-in for RealmObject of Realm .NET (not served on NuGet). It holds only what the project
// calls: PropertyChanged, raised after a commit for each stored property whose value changed.
using System;
using System.ComponentModel;

namespace Realms
{
    public class RealmObject : INotifyPropertyChanged
    {
        // The store that manages this object (null while unmanaged or once removed) and its id in the file.
        [NonSerialized]
        internal RealmStore Store;

        [NonSerialized]
        internal long Id;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        internal void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
