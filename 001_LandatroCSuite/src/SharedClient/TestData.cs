/*
 * Builds a fixed sample conversation from the single message in
 * ConversationViewActor.dummyMessage, so views can show each message type without a server. Each
 * type (image, video, voice, image attachment, location) appears twice. The first copy is sent as
 * the template's sender; the second is a reply with sender, recipient and their display names
 * swapped. The list is rebuilt on every read, and CreatedAt is taken from the clock at that
 * moment.
 */
using Landatro.CSuite.Core.Requests;
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.UIViewActors;
using System;
using System.Collections.Generic;

namespace Landatro.CSuite.SharedClient
{
    public static class TestData
    {
        /// <summary>
        /// Returns an empty list when dummyMessage is null. Otherwise it returns ten messages in a
        /// fixed order, with each outgoing sample followed directly by its reply.
        /// </summary>
        public static List<Message> SampleMessages
        {
            get
            {
                // The template is read into the static msgItem field. Every sample copies names
                // and participants from it, and most also copy Status and Thumbnail.
                msgItem = ConversationViewActor.dummyMessage;
                List<Message> messages = new List<Message>();

                if (msgItem != null)
                {
                    // The image samples get a fresh random MessageToken on every read. Their Text
                    // has two comma-separated numbers before the semicolon, a layout the
                    // attachment samples reuse.
                    Message modelMessage = new Message()
                    {
                        Type = MessageType.Image,
                        Text = "200,200;123456",
                        FileName = "ImageFile",
                        Extension = ".png",
                        CreatedAt = DateTime.UtcNow,
                        SenderName = msgItem.SenderName,
                        MessageToken = Convert.ToString(Guid.NewGuid()),
                        Recipient = msgItem.Recipient,
                        RecipientName = msgItem.RecipientName,
                        Sender = msgItem.Sender
                    };

                    messages.Add(modelMessage);

                    // Neither image sample copies Status or Thumbnail, so both keep whatever
                    // Message starts them with.
                    Message modelMessageReplay = new Message()
                    {
                        Type = MessageType.Image,
                        Text = "200,200;123456",
                        FileName = "ImageFile",
                        Extension = ".png",
                        CreatedAt = DateTime.UtcNow,
                        MessageToken = Convert.ToString(Guid.NewGuid()),
                        Recipient = msgItem.Sender,
                        RecipientName = msgItem.SenderName,
                        Sender = msgItem.Recipient,
                        SenderName = msgItem.RecipientName

                    };

                    messages.Add(modelMessageReplay);

                    // Video Text has three comma-separated numbers before the semicolon. This
                    // sample copies Status but not Thumbnail, while its reply copies both.
                    Message modelMessageVideoFile = new Message()
                    {
                        Type = MessageType.Video,
                        Text = "200,200,120;123456",
                        FileName = "VideoFile",
                        Extension = ".mp4",
                        CreatedAt = DateTime.UtcNow,
                        SenderName = msgItem.SenderName,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Recipient,
                        RecipientName = msgItem.RecipientName,
                        Sender = msgItem.Sender,
                        Status = msgItem.Status
                    };
                    messages.Add(modelMessageVideoFile);


                    Message modelMessageVideoFileReplay = new Message()
                    {
                        Type = MessageType.Video,
                        Text = "200,200,120;123456",
                        FileName = "VideoFile",
                        Extension = ".mp4",
                        CreatedAt = DateTime.UtcNow,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Sender,
                        RecipientName = msgItem.SenderName,
                        Sender = msgItem.Recipient,
                        SenderName = msgItem.RecipientName,

                        Status = msgItem.Status,
                        Thumbnail = msgItem.Thumbnail
                    };
                    messages.Add(modelMessageVideoFileReplay);



                    // Voice Text has a single number before the semicolon. Both voice samples copy
                    // Status and Thumbnail.
                    Message modelMessageVoiceFile = new Message()
                    {
                        Type = MessageType.Voice,
                        Text = "200;123456",
                        FileName = "DummyFile",
                        Extension = ".mp3",
                        CreatedAt = DateTime.UtcNow,
                        SenderName = msgItem.SenderName,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Recipient,
                        RecipientName = msgItem.RecipientName,
                        Sender = msgItem.Sender,
                        Status = msgItem.Status,
                        Thumbnail = msgItem.Thumbnail
                    };
                    messages.Add(modelMessageVoiceFile);


                    Message modelMessageVoiceFileReplay = new Message()
                    {
                        Type = MessageType.Voice,
                        Text = "200;123456",
                        FileName = "DummyFile",
                        Extension = ".mp3",
                        CreatedAt = DateTime.UtcNow,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Sender,
                        RecipientName = msgItem.SenderName,
                        Sender = msgItem.Recipient,
                        SenderName = msgItem.RecipientName,

                        Status = msgItem.Status,
                        Thumbnail = msgItem.Thumbnail
                    };

                    messages.Add(modelMessageVoiceFileReplay);



                    // The attachment samples use the image Text layout and .png extension under
                    // the AttachementImage type, with the file name File.
                    Message attachementsMsg = new Message()
                    {
                        Type = MessageType.AttachementImage,
                        Text = "200,200;123456",
                        FileName = "File",
                        Extension = ".png",
                        CreatedAt = DateTime.UtcNow,
                        SenderName = msgItem.SenderName,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Recipient,
                        RecipientName = msgItem.RecipientName,
                        Sender = msgItem.Sender,
                        Status = msgItem.Status,
                        Thumbnail = msgItem.Thumbnail
                    };
                    messages.Add(attachementsMsg);



                    Message attachementsMsgReplay = new Message()
                    {
                        Type = MessageType.AttachementImage,
                        Text = "200,200;123456",
                        FileName = "File",
                        Extension = ".png",
                        CreatedAt = DateTime.UtcNow,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Sender,
                        RecipientName = msgItem.SenderName,
                        Sender = msgItem.Recipient,
                        SenderName = msgItem.RecipientName,

                        Status = msgItem.Status,
                        Thumbnail = msgItem.Thumbnail
                    };
                    messages.Add(attachementsMsgReplay);




                    // Location samples put a readable address in Text, set no FileName or
                    // Extension, and copy Status but not Thumbnail.
                    Message messageLocationFile = new Message()
                    {
                        Type = MessageType.Location,
                        Text = "Sample Office, Market Road",
                        CreatedAt = DateTime.UtcNow,
                        SenderName = msgItem.SenderName,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Recipient,
                        RecipientName = msgItem.RecipientName,
                        Sender = msgItem.Sender,
                        Status = msgItem.Status
                    };
                    messages.Add(messageLocationFile);


                    Message messageLocationFileReplay = new Message()
                    {
                        Type = MessageType.Location,
                        Text = "Sample Office, Market Road",
                        CreatedAt = DateTime.UtcNow,
                        MessageToken = Convert.ToString(new Guid()),
                        Recipient = msgItem.Sender,
                        RecipientName = msgItem.SenderName,
                        Sender = msgItem.Recipient,
                        SenderName = msgItem.RecipientName,

                        Status = msgItem.Status
                    };
                    messages.Add(messageLocationFileReplay);

                }

                return messages;
            }
        }

        /// <summary>
        /// msgItem is overwritten at the start of every SampleMessages read, so nothing from an
        /// earlier read carries over.
        /// </summary>
        static Message msgItem; static RecentActivity recentMsg;
    }

}
