/*
 * Contract for a chat message: sender and recipient, text, file details, status, type, timestamps
 * and evaporation settings.
 */
using Landatro.CSuite.Core.Requests;
using System;

namespace Landatro.CSuite.SharedClient.Models
{
    public interface IMessage
    {
        string Sender { get; set; }
        string Text { get; set; }
        byte[] Thumbnail { get; set; }
        long EvaporateTime { get; set; }
        MessageStatus Status { get; set; }
        MessageType Type { get; set; }
        /// <summary>
        /// IsDelivered and ConversationId have only getters, so implementations derive them rather
        /// than having callers set them.
        /// </summary>
        bool IsDelivered { get; }
        DateTimeOffset CreatedAt { get; set; }
        DateTimeOffset DeliveredAt { get; set; }
        DateTimeOffset SeenAt { get; set; }

        string Recipient { get; set; }
        string MessageToken { get; set; }
        string ConversationId { get; }
        string RecipientName { get; set; }
        DateTimeOffset VapourDate { get; set; }
        bool IsTagged { get; set; }
        string SenderPhoto { get; set; }

       
        string SenderName { get; set; }
        string GroupId { get; set; }

        string FileName { get; set; }
        string Extension { get; set; }

        int Duration { get; set; }
        /// <summary>
        /// FileSize is an int, so it cannot hold sizes above int.MaxValue, about 2 GiB.
        /// </summary>
        int FileSize { get; set; }




    }
}
