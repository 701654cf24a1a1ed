// Stand-in for RealmConfiguration and migrations of Realm .NET (not served on NuGet). It holds only
// what the project calls.
using System;
using System.IO;

namespace Realms
{
    public delegate void MigrationCallbackDelegate(Migration migration, ulong oldSchemaVersion);

    /// <summary>Handed to the MigrationCallback when a file's stored schema version is below the configured one.</summary>
    public sealed class Migration
    {
        internal Migration()
        {
        }
    }

    public class RealmConfiguration
    {
        /// <summary>A relative path is taken from the Personal folder, as Realm does; an absolute path is used as it is.</summary>
        public RealmConfiguration(string optionalPath)
        {
            DatabasePath = Path.GetFullPath(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), optionalPath));
        }

        internal string DatabasePath { get; }

        /// <summary>When set, the file is encrypted with it and opening it with another key (or none) throws.</summary>
        public byte[] EncryptionKey { get; set; }

        /// <summary>Opening a file whose stored version is higher throws; a lower one runs MigrationCallback and is raised.</summary>
        public ulong SchemaVersion { get; set; }

        public MigrationCallbackDelegate MigrationCallback { get; set; }
    }
}
