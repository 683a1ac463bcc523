// Stand-in for the data classes of the Gmail v1 client library (Google.Apis.Gmail.v1.Data): the fields GMailHelper uses.
using System.Collections.Generic;

namespace Google.Apis.Gmail.v1.Data
{
    public class Label
    {
        public virtual string Id { get; set; }

        public virtual string Name { get; set; }
    }

    public class ListLabelsResponse
    {
        public virtual IList<Label> Labels { get; set; }
    }

    public class Message
    {
        public virtual string Id { get; set; }

        public virtual IList<string> LabelIds { get; set; }

        public virtual MessagePart Payload { get; set; }
    }

    public class ListMessagesResponse
    {
        public virtual IList<Message> Messages { get; set; }

        /// <summary>Token of the next page; null on the last page.</summary>
        public virtual string NextPageToken { get; set; }
    }

    public class MessagePart
    {
        public virtual string PartId { get; set; }

        public virtual string MimeType { get; set; }

        public virtual string Filename { get; set; }

        public virtual IList<MessagePartHeader> Headers { get; set; }

        public virtual MessagePartBody Body { get; set; }

        public virtual IList<MessagePart> Parts { get; set; }
    }

    public class MessagePartHeader
    {
        public virtual string Name { get; set; }

        public virtual string Value { get; set; }
    }

    public class MessagePartBody
    {
        public virtual string AttachmentId { get; set; }

        /// <summary>The content, base64url-encoded.</summary>
        public virtual string Data { get; set; }

        public virtual int? Size { get; set; }
    }

    public class ModifyMessageRequest
    {
        public virtual IList<string> AddLabelIds { get; set; }

        public virtual IList<string> RemoveLabelIds { get; set; }
    }
}
