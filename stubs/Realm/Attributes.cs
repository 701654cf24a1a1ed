// Stand-in for the attributes of Realm .NET (not served on NuGet). It holds only what the project
// uses; the store (RealmStore.cs) reads PrimaryKey, Ignored and WovenProperty.
using System;

namespace Realms
{
    /// <summary>Marks the property Find and Add(obj, update) match objects by.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute
    {
    }

    /// <summary>The property is not stored.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IgnoredAttribute : Attribute
    {
    }

    /// <summary>Left by the weaver on stored properties; such a property is stored even when it is not automatic.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WovenPropertyAttribute : Attribute
    {
    }

    /// <summary>A linker hint; it changes nothing here.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
