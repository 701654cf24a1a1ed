/*
 * Describes a file upload by callback id, source and destination paths, and item type, which
 * defaults to Chat. It implements Akka's IConsistentHashable, so a consistent-hashing router sends
 * messages with equal keys to the same routee.
 */
using System;
using Akka.Routing;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class UploadFile : IConsistentHashable
    {
        public string CallBackID { get; }

        public string DestinationFilePath { get; }

        public string SourceFilePath { get; set; }

        public Models.FileItemType Type { get; }

        /// <summary>
        /// The hash key is the callback id, so uploads sharing one callback id go to one routee;
        /// only SourceFilePath stays settable.
        /// </summary>
        public object ConsistentHashKey { get { return CallBackID; } }

        public UploadFile(string callbackid, string sourcepath, string destinationpath, Models.FileItemType type = Models.FileItemType.Chat)
        {
            this.CallBackID = callbackid;
            this.SourceFilePath = sourcepath;
            this.DestinationFilePath = destinationpath;
            Type = type;
        }
    }
}
