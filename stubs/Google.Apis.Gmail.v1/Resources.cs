// Stand-in for the users.messages, users.messages.attachments and users.labels resources of the Gmail v1 client
// library (not served): done on the local mailbox folder (see GmailService). Adding a label to a message moves its
// file into that label's folder; removing the label it has, with none added, moves it to the mailbox folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Google.Apis.Gmail.v1.Data;

namespace Google.Apis.Gmail.v1
{
    public class MessagesResource
    {
        readonly Mailbox mailbox;

        internal MessagesResource(Mailbox mailbox)
        {
            this.mailbox = mailbox;
            Attachments = new AttachmentsResource(mailbox);
        }

        public virtual AttachmentsResource Attachments { get; }

        public virtual ListRequest List(string userId)
        {
            return new ListRequest(mailbox);
        }

        public virtual GetRequest Get(string userId, string id)
        {
            return new GetRequest(mailbox, id);
        }

        public virtual ModifyRequest Modify(ModifyMessageRequest body, string userId, string id)
        {
            return new ModifyRequest(mailbox, body, id);
        }

        /// <summary>users.messages.list: the messages of a label (of the whole mailbox without one), in id order.</summary>
        public class ListRequest
        {
            readonly Mailbox mailbox;

            internal ListRequest(Mailbox mailbox)
            {
                this.mailbox = mailbox;
            }

            public virtual string LabelIds { get; set; }

            public virtual long? MaxResults { get; set; }

            public virtual string PageToken { get; set; }

            public virtual string Fields { get; set; }

            public ListMessagesResponse Execute()
            {
                IEnumerable<string> files = string.IsNullOrEmpty(LabelIds)
                    ? Directory.EnumerateFiles(mailbox.Root, "*.eml", SearchOption.AllDirectories)
                    : Directory.EnumerateFiles(mailbox.LabelPath(LabelIds), "*.eml");
                List<Message> messages = files.Select(mailbox.MessageOf)
                    .Where(m => string.IsNullOrEmpty(PageToken) || string.CompareOrdinal(m.Id, PageToken) > 0)
                    .OrderBy(m => m.Id, StringComparer.Ordinal).ToList();
                int size = (int)(MaxResults ?? 100);
                return new ListMessagesResponse
                {
                    Messages = messages.Count > 0 ? messages.Take(size).ToList() : null,
                    NextPageToken = messages.Count > size ? messages[size - 1].Id : null
                };
            }
        }

        /// <summary>users.messages.get</summary>
        public class GetRequest
        {
            readonly Mailbox mailbox;
            readonly string id;

            internal GetRequest(Mailbox mailbox, string id)
            {
                this.mailbox = mailbox;
                this.id = id;
            }

            public Message Execute()
            {
                return mailbox.Read(id);
            }
        }

        /// <summary>users.messages.modify</summary>
        public class ModifyRequest
        {
            readonly Mailbox mailbox;
            readonly ModifyMessageRequest body;
            readonly string id;

            internal ModifyRequest(Mailbox mailbox, ModifyMessageRequest body, string id)
            {
                this.mailbox = mailbox;
                this.body = body;
                this.id = id;
            }

            public Message Execute()
            {
                string path = mailbox.MessagePath(id);
                string folder = Path.GetDirectoryName(path);
                string target = folder;
                if (body.AddLabelIds != null && body.AddLabelIds.Count > 0)
                {
                    target = mailbox.LabelPath(body.AddLabelIds[0]);
                }
                else if (body.RemoveLabelIds != null && folder != mailbox.Root && body.RemoveLabelIds.Contains(mailbox.LabelOf(folder).Id))
                {
                    target = mailbox.Root;
                }
                if (target != folder)
                {
                    string moved = Path.Combine(target, Path.GetFileName(path));
                    File.Move(path, moved);
                    path = moved;
                }
                return mailbox.MessageOf(path);
            }
        }

        public class AttachmentsResource
        {
            readonly Mailbox mailbox;

            internal AttachmentsResource(Mailbox mailbox)
            {
                this.mailbox = mailbox;
            }

            public virtual GetRequest Get(string userId, string messageId, string id)
            {
                return new GetRequest(mailbox, messageId, id);
            }

            /// <summary>users.messages.attachments.get</summary>
            public class GetRequest
            {
                readonly Mailbox mailbox;
                readonly string messageId;
                readonly string id;

                internal GetRequest(Mailbox mailbox, string messageId, string id)
                {
                    this.mailbox = mailbox;
                    this.messageId = messageId;
                    this.id = id;
                }

                public MessagePartBody Execute()
                {
                    byte[] content = mailbox.Attachment(messageId, id);
                    return new MessagePartBody
                    {
                        AttachmentId = id,
                        Size = content.Length,
                        Data = Convert.ToBase64String(content).Replace('+', '-').Replace('/', '_')
                    };
                }
            }
        }
    }

    public class LabelsResource
    {
        readonly Mailbox mailbox;

        internal LabelsResource(Mailbox mailbox)
        {
            this.mailbox = mailbox;
        }

        public virtual ListRequest List(string userId)
        {
            return new ListRequest(mailbox);
        }

        public virtual GetRequest Get(string userId, string id)
        {
            return new GetRequest(mailbox, id);
        }

        public virtual CreateRequest Create(Label body, string userId)
        {
            return new CreateRequest(mailbox, body);
        }

        public virtual DeleteRequest Delete(string userId, string id)
        {
            return new DeleteRequest(mailbox, id);
        }

        /// <summary>users.labels.list</summary>
        public class ListRequest
        {
            readonly Mailbox mailbox;

            internal ListRequest(Mailbox mailbox)
            {
                this.mailbox = mailbox;
            }

            public ListLabelsResponse Execute()
            {
                return new ListLabelsResponse { Labels = mailbox.Labels().ToList() };
            }
        }

        /// <summary>users.labels.get</summary>
        public class GetRequest
        {
            readonly Mailbox mailbox;
            readonly string id;

            internal GetRequest(Mailbox mailbox, string id)
            {
                this.mailbox = mailbox;
                this.id = id;
            }

            public Label Execute()
            {
                return mailbox.LabelOf(mailbox.LabelPath(id));
            }
        }

        /// <summary>users.labels.create: a label whose name has '/' is nested in its parent's folder.</summary>
        public class CreateRequest
        {
            readonly Mailbox mailbox;
            readonly Label body;

            internal CreateRequest(Mailbox mailbox, Label body)
            {
                this.mailbox = mailbox;
                this.body = body;
            }

            public Label Execute()
            {
                string path = Path.GetFullPath(Path.Combine(mailbox.Root, body.Name.Replace('/', Path.DirectorySeparatorChar)));
                if (!path.StartsWith(mailbox.Root + Path.DirectorySeparatorChar)) throw Mailbox.Error(HttpStatusCode.BadRequest, "Invalid label name");
                if (Directory.Exists(path)) throw Mailbox.Error(HttpStatusCode.Conflict, "Label name exists or conflicts");
                Directory.CreateDirectory(path);
                return mailbox.LabelOf(path);
            }
        }

        /// <summary>users.labels.delete: only a label that holds no messages nor labels, as the folder would take them with it.</summary>
        public class DeleteRequest
        {
            readonly Mailbox mailbox;
            readonly string id;

            internal DeleteRequest(Mailbox mailbox, string id)
            {
                this.mailbox = mailbox;
                this.id = id;
            }

            public string Execute()
            {
                Directory.Delete(mailbox.LabelPath(id), false);
                return string.Empty;
            }
        }
    }
}
