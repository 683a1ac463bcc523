// Part of the stand-in for the Gmail v1 client library: the local mailbox folder (labels, messages) and a small
// reader of the .eml (RFC 5322 / MIME) files that hold its messages: headers, the top-level parts of a multipart
// message, a part's file name and its content (base64 or as it stands).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using Google.Apis.Gmail.v1.Data;

namespace Google.Apis.Gmail.v1
{
    internal class Mailbox
    {
        static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        static readonly Regex EncodedWord = new Regex(@"=\?(?<charset>[^?]+)\?(?<encoding>[BbQq])\?(?<text>[^?]*)\?=");

        internal readonly string Root;

        internal Mailbox(string root)
        {
            Root = root;
        }

        internal static GoogleApiException Error(HttpStatusCode status, string message)
        {
            return new GoogleApiException("gmail", message) { HttpStatusCode = status };
        }

        internal string LabelPath(string labelId)
        {
            string path = Path.GetFullPath(Path.Combine(Root, labelId.Replace('/', Path.DirectorySeparatorChar)));
            if (!path.StartsWith(Root + Path.DirectorySeparatorChar) || !Directory.Exists(path))
            {
                throw Error(HttpStatusCode.NotFound, "Invalid label: " + labelId);
            }
            return path;
        }

        internal Label LabelOf(string path)
        {
            string name = path.Substring(Root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
            return new Label { Id = name, Name = name };
        }

        internal IEnumerable<Label> Labels()
        {
            return Directory.EnumerateDirectories(Root, "*", SearchOption.AllDirectories).Select(LabelOf);
        }

        internal string MessagePath(string id)
        {
            string path = Directory.EnumerateFiles(Root, "*.eml", SearchOption.AllDirectories).FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == id);
            if (path == null) throw Error(HttpStatusCode.NotFound, "Requested entity was not found.");
            return path;
        }

        internal Message MessageOf(string path)
        {
            string folder = Path.GetDirectoryName(path);
            return new Message
            {
                Id = Path.GetFileNameWithoutExtension(path),
                LabelIds = folder == Root ? new List<string>() : new List<string> { LabelOf(folder).Id }
            };
        }

        /// <summary>The message with its headers and top-level parts; a part that names a file is an attachment, its id the part's index.</summary>
        internal Message Read(string id)
        {
            string path = MessagePath(id);
            Entity mail = Entity.Parse(Latin1.GetString(File.ReadAllBytes(path)));
            Message message = MessageOf(path);
            message.Payload = Describe(mail, "");
            message.Payload.Parts = mail.Parts().Select((part, i) => Describe(part, i.ToString())).ToList();
            return message;
        }

        internal byte[] Attachment(string messageId, string attachmentId)
        {
            List<Entity> parts = Entity.Parse(Latin1.GetString(File.ReadAllBytes(MessagePath(messageId)))).Parts();
            int index;
            if (!int.TryParse(attachmentId, out index) || index < 0 || index >= parts.Count || parts[index].FileName() == "")
            {
                throw Error(HttpStatusCode.NotFound, "Invalid attachment id: " + attachmentId);
            }
            return parts[index].Content();
        }

        static MessagePart Describe(Entity entity, string partId)
        {
            string fileName = entity.FileName();
            return new MessagePart
            {
                PartId = partId,
                MimeType = entity.MediaType(),
                Filename = fileName,
                Headers = entity.Headers.Select(h => new MessagePartHeader { Name = h.Key, Value = HeaderText(h.Value) }).ToList(),
                Body = new MessagePartBody { AttachmentId = fileName != "" ? partId : null, Size = entity.Content().Length }
            };
        }

        // a header value as text: 8-bit bytes read as UTF-8, encoded words (RFC 2047) decoded
        static string HeaderText(string value)
        {
            value = Encoding.UTF8.GetString(Latin1.GetBytes(value));
            return EncodedWord.Replace(value, m =>
            {
                Encoding charset = Encoding.GetEncoding(m.Groups["charset"].Value);
                string text = m.Groups["text"].Value;
                if (m.Groups["encoding"].Value.ToUpperInvariant() == "B")
                {
                    return charset.GetString(Convert.FromBase64String(text));
                }
                byte[] bytes = Regex.Replace(text.Replace('_', ' '), "=([0-9A-Fa-f]{2})", h => ((char)Convert.ToByte(h.Groups[1].Value, 16)).ToString()).Select(c => (byte)c).ToArray();
                return charset.GetString(bytes);
            });
        }

        /// <summary>A message or body part: its raw headers and body (one char per byte).</summary>
        class Entity
        {
            internal List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();
            string body;

            internal static Entity Parse(string text)
            {
                Entity entity = new Entity();
                string[] lines = text.Replace("\r\n", "\n").Split('\n');
                int i = 0;
                for (; i < lines.Length && lines[i] != ""; i++)
                {
                    if ((lines[i].StartsWith(" ") || lines[i].StartsWith("\t")) && entity.Headers.Count > 0)
                    {
                        KeyValuePair<string, string> last = entity.Headers[entity.Headers.Count - 1];
                        entity.Headers[entity.Headers.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + " " + lines[i].Trim());
                    }
                    else if (lines[i].Contains(":"))
                    {
                        int colon = lines[i].IndexOf(':');
                        entity.Headers.Add(new KeyValuePair<string, string>(lines[i].Substring(0, colon).Trim(), lines[i].Substring(colon + 1).Trim()));
                    }
                }
                entity.body = string.Join("\n", lines.Skip(i + 1));
                return entity;
            }

            string Header(string name)
            {
                return Headers.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
            }

            ContentType Type()
            {
                return new ContentType(Header("Content-Type") ?? "text/plain");
            }

            internal string MediaType()
            {
                return Type().MediaType;
            }

            internal List<Entity> Parts()
            {
                List<Entity> parts = new List<Entity>();
                ContentType type = Type();
                if (!type.MediaType.StartsWith("multipart/")) return parts;
                StringBuilder part = null;
                foreach (string line in body.Split('\n'))
                {
                    if (line.TrimEnd() == "--" + type.Boundary + "--") break;
                    if (line.TrimEnd() == "--" + type.Boundary)
                    {
                        if (part != null) parts.Add(Parse(part.ToString()));
                        part = new StringBuilder();
                    }
                    else if (part != null)
                    {
                        part.Append(line).Append('\n');
                    }
                }
                if (part != null) parts.Add(Parse(part.ToString()));
                return parts;
            }

            internal string FileName()
            {
                string disposition = Header("Content-Disposition");
                string name = disposition != null ? new ContentDisposition(disposition).FileName : null;
                return HeaderText(name ?? Type().Name ?? "");
            }

            internal byte[] Content()
            {
                if (string.Equals(Header("Content-Transfer-Encoding"), "base64", StringComparison.OrdinalIgnoreCase))
                {
                    return Convert.FromBase64String(Regex.Replace(body, @"\s", ""));
                }
                return Latin1.GetBytes(body.TrimEnd('\n'));
            }
        }
    }
}
