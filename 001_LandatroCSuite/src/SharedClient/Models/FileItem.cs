/*
 * Realm-stored record for one file, folder or avatar, carrying its server id, paths, size,
 * timestamps and thumbnail. Enum values are stored in int columns (_status, _fileItemType,
 * _messageType, _client) and read through casting wrapper properties, and upload or download
 * progress is held only in memory.
 */
using System;
using Newtonsoft.Json;
using Realms;
using Landatro.CSuite.SharedClient.Messages;
using Landatro.CSuite.Core;
using Landatro.CSuite.Core.Requests;
using MessageType = Landatro.CSuite.Core.Requests.MessageType;

namespace Landatro.CSuite.SharedClient.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class FileItem : RealmObject, IComparable<FileItem>
    {
        [Realms.Preserve]
        public string Name { get; set; }
        
        //The object id on the server
        [Realms.Preserve]
        public string FileId { get; set; }

        [Realms.Preserve]
        public string FilePath { get; set; }

        [Realms.Preserve]
        public long FileSize { get; set; }

        [Realms.Preserve]
        public int _status { get; set; }

        /// <summary>
        /// Realm persists only automatic properties, so this wrapper is not stored; it casts to and
        /// from the _status column, and any int found there casts to FileStatus even if no member
        /// has that value.
        /// </summary>
        public FileStatus Status
        {
            get => (FileStatus)this._status;
            set
            {
                this._status = (int)(value);
            }
        }

        [Realms.Preserve]
        public DateTimeOffset CreatedTime { get; set; }
        [Realms.Preserve]
        public DateTimeOffset LastModifiedTime { get; set; }
        
        [Realms.Preserve]
        public string Extension { get; set; }
        [Realms.Preserve]
        public bool IsDirectory { get; set; }
        [Realms.Preserve]
        public string Parent { get; set; }

        [Realms.Preserve]
        public long CacheSize { get; set; }

        [Realms.Preserve]
        public string RelativePath { get; set; }
        
        [Realms.Preserve]
        public int _fileItemType { get; set; }

        /// <summary>
        /// Same int-backed pattern as Status, over the _fileItemType column.
        /// </summary>
        public FileItemType Type
        {
            get => (FileItemType)this._fileItemType;
            set
            {
                this._fileItemType = (int)(value);
            }
        }

        [Realms.Preserve]
        public string FileTrackId { get; set; }
        [Realms.Preserve]
        public string MessageToken { get; set; }

        [Realms.Preserve]
        public byte[] Thumbnail { get; set; }//generate an Image thumbnail/preview(if its Image)

        [Realms.Preserve]
        public int Duration { get; set; }

        [Realms.Preserve]
        public int _messageType { get; set; }

        public MessageType MessageType
        {
            get => (MessageType)this._messageType;
            set
            {
                this._messageType = (int)(value);
            }
        }
        //to track upload/download progress
        [Realms.Ignored]
        public double progress { get; set; }

        /// <summary>
        /// Second name for Status; both read and write the same _status column.
        /// </summary>
        public FileStatus FileStatus
        {
            get => Status;
            set => Status = value;
        }

        /// <summary>
        /// A group's avatar row has the group id as its file name.
        /// </summary>
        public string FileName => FilePath;

        [Realms.Preserve]
        public int IsAvatar { get; set; }

        [Realms.Preserve]
        public string AvatarPath { get; set; }

        [Realms.Preserve]
        public int _client { get; set; }

        public Client Client
        {
            get => (Client)this._client;
            set => this._client = (int)value;
        }
        
        /// <summary>
        /// Orders by the culture-sensitive string comparison of Name joined to FilePath; null parts
        /// join as empty, but other must not be null. Name "ab" with path "c" and Name "a" with
        /// path "bc" both give "abc" and compare equal.
        /// </summary>
        public int CompareTo(FileItem other)
        {
            return (Name + FilePath).CompareTo(other.Name + other.FilePath);
        }

        /// <summary>
        /// Realm needs a public parameterless constructor to create the objects it reads back, and
        /// Preserve keeps the linker from removing it.
        /// </summary>
        [Realms.Preserve]
        public FileItem()
        {
        }
    }
}
