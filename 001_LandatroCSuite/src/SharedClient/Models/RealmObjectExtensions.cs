/*
 * Builds detached copies of Realm model objects by setting selected properties on new instances
 * that have not been added to a realm. Each Clone overload copies a fixed list of properties, so a
 * copy can be changed or passed on without writing to the stored record. Any property left out of
 * an overload's list keeps its type's default in the copy, so a property added to a model must
 * also be added here to carry over.
 */
using System;
using Landatro.CSuite.SharedClient.Helpers;

namespace Landatro.CSuite.SharedClient.Models
{
    public static class RealmObjectExtensions
    {
        /// <summary>
        /// Copies only Id and Name into the new Account.
        /// </summary>
        public static Account Clone(this Account account)
        {
            return new Account
            {
                Id = account.Id,
                Name = account.Name
            };
        }

        /// <summary>
        /// Copies thirteen properties, including the paths, sizes, Status and IsDirectory; any
        /// FileItem property not named here stays at its default in the copy.
        /// </summary>
        public static FileItem Clone(this FileItem file)
        {
            return new FileItem
            {
                CacheSize = file.CacheSize,
                CreatedTime = file.CreatedTime,
                Extension = file.Extension,
                Duration = file.Duration,
                FileId = file.FileId,
                FilePath = file.FilePath,
                FileSize = file.FileSize,
                FileTrackId = file.FileTrackId,
                Name = file.Name,
                Parent = file.Parent,
                Status = file.Status,
                RelativePath = file.RelativePath,
                IsDirectory = file.IsDirectory
            };
        }

        /// <summary>
        /// Copies twenty-one properties, covering sender and recipient, delivery and seen times,
        /// file details and the evaporate and vapour times; unlisted Message properties stay at
        /// their defaults.
        /// </summary>
        public static Message Clone(this Message msg)
        {
            return new Message
            {
                CreatedAt = msg.CreatedAt,
                DeliveredAt = msg.DeliveredAt,
                Duration = msg.Duration,
                EvaporateTime = msg.EvaporateTime,
                Extension = msg.Extension,
                FileName = msg.FileName,
                FileSize = msg.FileSize,
                GroupId = msg.GroupId,
                IsTagged = msg.IsTagged,
                MessageToken = msg.MessageToken,
                Recipient = msg.Recipient,
                RecipientName = msg.RecipientName,
                SeenAt = msg.SeenAt,
                Sender = msg.Sender,
                SenderName = msg.SenderName,
                Status = msg.Status,
                Text = msg.Text,
                Thumbnail = msg.Thumbnail,
                Type = msg.Type,
                TrackId = msg.TrackId,
                VapourDate = msg.VapourDate
            };
        }

        /// <summary>
        /// Copies nine properties, with MessageType and RecentItemType passing through their int
        /// backing properties; Name, AvatarFileName and UpdatedAt are not copied, so the copy has
        /// null Name and AvatarFileName and a default UpdatedAt.
        /// </summary>
        public static RecentActivity Clone(this RecentActivity recentActivity)
        {
            return new RecentActivity
            {
                UserName = recentActivity.UserName,
                DisplayName = recentActivity.DisplayName,
                RecentItemType = recentActivity.RecentItemType,
                Message = recentActivity.Message,
                IsIncomingMessage = recentActivity.IsIncomingMessage,
                IsDirty = recentActivity.IsDirty,
                Count = recentActivity.Count,
                ItemLastmodifiedTime = recentActivity.ItemLastmodifiedTime,
                MessageType = recentActivity.MessageType
            };
        }

        /// <summary>
        /// Copies all nine properties including Size, so a Size set in memory, which Realm never
        /// stores, carries over to the copy.
        /// </summary>
        public static NoteItem Clone(this NoteItem item)
        {
            return new NoteItem
            {
                NoteId = item.NoteId,
                Name = item.Name,
                Notes = item.Notes,
                CreatedDate = item.CreatedDate,
                ModifiedDate = item.ModifiedDate,
                FilePath = item.FilePath,
                Size = item.Size,
                ImageIndexPosition = item.ImageIndexPosition,
                Pin = item.Pin
            };
        }

        /// <summary>
        /// Copies fifteen properties: the caller and receiver ids, the call sid and conference
        /// number, the flags, call types, rating, count and the three call times.
        /// </summary>
        public static VoiceCallLog Clone(this VoiceCallLog item)
        {
            return new VoiceCallLog
            {
                SenderId = item.SenderId,
                ReciverId = item.ReciverId,
                DisplayName = item.DisplayName,
                VoiceCallSid = item.VoiceCallSid,
                ConferenceNumber = item.ConferenceNumber,
                IsCallActive = item.IsCallActive,
                IsGroupCall = item.IsGroupCall,
                CallType = item.CallType,
                VoiceCallType = item.VoiceCallType,
                CallRating = item.CallRating,
                Count = item.Count,
                IsDirty = item.IsDirty,
                CallStartTime = item.CallStartTime,
                CallEndTime = item.CallEndTime,
                CallCreatedTime = item.CallCreatedTime
            };
        }
    }
}
