/*
 * Describes a file download by a callback id, source and destination paths, a size, an item type
 * and whether to decrypt; all properties are get-only.
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class DownloadFile
    {     
        public string callBackID { get; }
         
        public string destinationFilePath { get; }

        public string sourceFilePath { get; }

        public int Size { get; }

        public bool Decrypt { get; }

        public Models.FileItemType Type { get; }

        /// <summary>
        /// Type defaults to Chat and Decrypt to true when omitted; destination comes before source
        /// here, the reverse of UploadFile's constructor.
        /// </summary>
        public DownloadFile(string callbackid, string destinationpath, string sourcepath,int size,Models.FileItemType type = Models.FileItemType.Chat, bool decrypt = true)
        {
            this.callBackID = callbackid;
            this.destinationFilePath = destinationpath;
            this.sourceFilePath = sourcepath;
            this.Size = size;            
            this.Type = type;
            this.Decrypt = decrypt;
        }
    }
}
