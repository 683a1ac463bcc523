/*
 * Models one mail message, whether sent or received, in poMailBodyInfo: subject, sender, the three
 * recipient lists, the HTML body and attachments. From that message it derives caption strings, a
 * flat poMailBodySentInfo record of a send attempt, and new reply or forward messages. Reply and
 * forward both start from poSys.CloneObject of the message, clear its ID and store the source ID
 * in Reference, then rebuild the recipients and attachments. Forwarding also writes attachment
 * bytes into a temp folder and points each Filename at the written file. The other classes are
 * serializable property holders used by poMailBodyInfo.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;

using Reeb.SqlOM;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Mail
{
    /// <summary>
    /// Links a message to the message it answers or passes on; poMailBodyInfo fills it only through
    /// AddMailReference.
    /// </summary>
    [Serializable]
    public class poMailReference
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poMailReference()
        {
        }

        public poMailReferenceKind Kind { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string MailID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }

    /// <summary>
    /// Provides a data structure that needs to be filled for sending an email.
    /// </summary>
    [Serializable]
    public class poMailBodyInfo : IDisposable
    {
        /// <summary>
        /// This value is only returned by receiving Emails and cannot be used for sending Emails.
        /// </summary>
        public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Email Subject as a clear test.
        /// </summary>
        public string Subject { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public DateTime? Date { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Email sender
        /// </summary>
        public poMailAddress From { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Add a List of mail recipients for "TO"
        /// </summary>
        public List<poMailAddress> To { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Add a List of mail recipients for "CC"
        /// </summary>
        public List<poMailAddress> Cc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Add a List of mail recipients for "BCC"
        /// </summary>
        public List<poMailAddress> Bcc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Email Body data. Must be full HTML code. (&lt;HTML&gt;...&lt;BODY&gt; body content &lt;/BODY&gt;&lt;/HTML&gt;)
        /// </summary>
        public string HtmlBody { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// List of visible attachments
        /// </summary>
        public List<poMailAttachmentInfo> Attachments { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Inline attachments hold an ID, file name and content type but no bytes, and none of the
        /// methods below clear or change this list.
        /// </summary>
        public List<poMailEmbeddedAttachmentInfo> InlineAttachments { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Create a String with all To adresses 
        /// </summary>
        /// <returns>Returns a String</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetToCaption()
        {
            // A null list gives an empty string, and an empty list does too, since joining no
            // elements yields "".
            if (To == null)
                return string.Empty;
            // Each address is rendered by its own GetCaption, so two addresses with captions A and
            // B give "A; B".
            string[] adresses = To.Select(p => p.GetCaption()).ToArray();
            return string.Join("; ", adresses);
        }

        /// <summary>
        /// Works the same way as GetToCaption, but over the Cc list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetCcCaption()
        {
            if (Cc == null)
                return string.Empty;
            string[] adresses = Cc.Select(p => p.GetCaption()).ToArray();
            return string.Join("; ", adresses);
        }

        /// <summary>
        /// Works the same way as GetToCaption, but over the Bcc list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetBccCaption()
        {
            if (Bcc == null)
                return string.Empty;
            string[] adresses = Bcc.Select(p => p.GetCaption()).ToArray();
            return string.Join("; ", adresses);
        }

        #region IDisposable Members
        /// <summary>
        /// Explicitly IDisposable implementation. If you do not call Dispose, all data are given to garbage collector and delete when there are no clutching references anymore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Only To and Attachments are emptied here; Cc, Bcc, inline attachments and the body
            // stay as they are.
            if (To != null)
                To.Clear();
            if (Attachments != null)
                for (int i = Attachments.Count - 1; i >= 0; i--)
                {
                    // The bytes are dropped from each attachment object before it is removed, and
                    // the loop runs backwards so RemoveAt never shifts an index still to be
                    // visited.
                    Attachments[i].Data = null;
                    Attachments.RemoveAt(i);
                }
        }
        #endregion

        /// <summary>
        /// From must be set, because From.Email is read without a null check. Addresses are joined
        /// with ";" and no space, unlike the captions, so two recipients give "a@x;b@y", while a
        /// null list leaves the matching field null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poMailBodySentInfo CreateSentInfo(bool sent)
        {
            var sentInfo = new poMailBodySentInfo();
            sentInfo.FromEmail = From.Email;
            sentInfo.Sent = sent;
            sentInfo.Subject = Subject;
            if (To != null)
                sentInfo.To = string.Join(";", To.Select(p => p.Email).ToArray());
            if (Cc != null)
                sentInfo.Cc = string.Join(";", Cc.Select(p => p.Email).ToArray());
            if (Bcc != null)
                sentInfo.Bcc = string.Join(";", Bcc.Select(p => p.Email).ToArray());
            return sentInfo;
        }

        /// <summary>
        /// Any earlier reference is replaced, so a message holds at most one reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddMailReference(poMailReferenceKind kind, string mailID)
        {
            if (Reference != null)
                Reference = null;
            Reference = new poMailReference
            {
                Kind = kind,
                MailID = mailID
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearMailReference()
        {
            if (Reference != null)
                Reference = null;
        }

        /// <summary>
        /// The setter is private, so only AddMailReference and ClearMailReference change it.
        /// </summary>
        public poMailReference Reference { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Builds a reply from a clone whose new From is fromAddress and whose To starts with the
        /// original sender. replyAll adds the original To, Cc and Bcc to that To list, and the
        /// result never has Cc, Bcc or attachments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poMailBodyInfo CreateReplyMail(poMailAddress fromAddress, bool replyAll)
        {
            var replyMail = poSys.CloneObject<poMailBodyInfo>(this);
            replyMail.ID = null;
            // The source message's own ID is stored as the reference, because the clone's ID was
            // just cleared.
            replyMail.AddMailReference(poMailReferenceKind.Reply, ID);
            // To is reset so that the original sender comes first in the reply.
            if (replyMail.To != null)
                replyMail.To.Clear();
            else
                replyMail.To = new List<poMailAddress>();
            if (replyMail.From != null)
                replyMail.To.Add(new poMailAddress(replyMail.From.Email, replyMail.From.Name));
            replyMail.From = fromAddress;
            // The prefix is added every time, so replying to "RE: x" gives "RE: RE: x".
            replyMail.Subject = "RE: " + replyMail.Subject;
            // An empty block is placed before the quoted body as room for the reply text.
            replyMail.HtmlBody = "<div><br/><br/></div>" + replyMail.HtmlBody;
            if (replyAll)
            {
                // This reads this.To rather than the clone's list, which by now holds only the
                // original sender.
                if (To != null)
                    foreach (var adr in To)
                        replyMail.To.Add(new poMailAddress(adr.Email, adr.Name));
                // Cc and Bcc recipients are moved into To; the lists are then set to null below
                // whether or not replyAll is set.
                if (replyMail.Cc != null)
                    foreach (var adr in replyMail.Cc)
                        replyMail.To.Add(new poMailAddress(adr.Email, adr.Name));
                if (replyMail.Bcc != null)
                    foreach (var adr in replyMail.Bcc)
                        replyMail.To.Add(new poMailAddress(adr.Email, adr.Name));
            }
            if (replyMail.Cc != null)
            {
                replyMail.Cc.Clear();
                replyMail.Cc = null;
            }
            if (replyMail.Bcc != null)
            {
                replyMail.Bcc.Clear();
                replyMail.Bcc = null;
            }
            // Attachments are removed and their bytes dropped, while inline attachments are left
            // as cloned.
            if (replyMail.Attachments != null)
                for (int i = replyMail.Attachments.Count - 1; i >= 0; i--)
                {
                    replyMail.Attachments[i].Data = null;
                    replyMail.Attachments.RemoveAt(i);
                }
            return replyMail;
        }

        /// <summary>
        /// Builds a forward from a clone with no recipients, so the caller must fill To, Cc or Bcc
        /// before sending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public poMailBodyInfo CreateForwardMail(poMailAddress fromAddress)
        {
            var forwardMail = poSys.CloneObject<poMailBodyInfo>(this);
            forwardMail.ID = null;
            forwardMail.AddMailReference(poMailReferenceKind.Forward, ID);
            forwardMail.From = fromAddress;
            forwardMail.Subject = "FW: " + forwardMail.Subject;
            forwardMail.HtmlBody = "<div><br/><br/></div>" + forwardMail.HtmlBody;
            if (forwardMail.To != null)
            {
                forwardMail.To.Clear();
                forwardMail.To = null;
            }
            if (forwardMail.Cc != null)
            {
                forwardMail.Cc.Clear();
                forwardMail.Cc = null;
            }
            if (forwardMail.Bcc != null)
            {
                forwardMail.Bcc.Clear();
                forwardMail.Bcc = null;
            }
            // Attachments are kept, and each one holding bytes is written to disk; one whose Data
            // is null keeps its Filename.
            if (forwardMail.Attachments != null)
                foreach (var at in forwardMail.Attachments)
                    if (at.Data != null)
                    {
                        // Files go into a "MailClient" subfolder of the MailTemp directory, which
                        // is created here if it does not exist.
                        var path = Path.Combine(poSys.GetDirectoryAndCreate(poSysDirectoryType.MailTemp), "MailClient");
                        if (!Directory.Exists(path))
                            Directory.CreateDirectory(path);
                        // File.Create overwrites an existing file, so two attachments with the
                        // same name end up sharing one path on disk.
                        var fn = GetAttachmentPath(path, at.Filename);
                        using (var f = File.Create(fn))
                            f.Write(at.Data, 0, at.Data.Length);
                        // Filename becomes the full path of the written file, and Data stays set
                        // as well.
                        at.Filename = fn;
                    }
            return forwardMail;
        }

        /// <summary>
        /// Returns the full path of filename inside folder, keeping only its last segment, and
        /// throws UnauthorizedAccessException if the result would not be a file directly in that
        /// folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetAttachmentPath(string folder, string filename)
        {
            // A trailing separator is forced so the prefix test matches whole folder names:
            // "C:\tmp\MailClient\" is not a prefix of "C:\tmp\MailClientX\a".
            var baseFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFileName drops any directory part, so "..\..\x.txt" becomes "x.txt" inside the
            // folder.
            var fn = Path.GetFullPath(Path.Combine(baseFolder, Path.GetFileName(filename ?? string.Empty)));
            // A null or empty name combines to the folder itself, whose length equals
            // baseFolder's, so it is rejected here.
            if (!fn.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || fn.Length == baseFolder.Length)
                throw new UnauthorizedAccessException("Invalid attachment file name: " + filename);
            return fn;
        }
    }

    /// <summary>
    /// One visible attachment holding its name, size and raw bytes; Size is not set or read by the
    /// code above.
    /// </summary>
    [Serializable]
    public class poMailAttachmentInfo
    {
        public string Filename { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public long Size { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public byte[] Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }

    /// <summary>
    /// Describes an inline attachment by ID, file name and content type.
    /// </summary>
    [Serializable]
    public class poMailEmbeddedAttachmentInfo
    {
        public string ID { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Filename { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ContentType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }

    /// <summary>
    /// Flat record of one send attempt, with addresses stored as ";"-joined email strings;
    /// CreateSentInfo fills it.
    /// </summary>
    [Serializable]
    public class poMailBodySentInfo
    {
        #region Properties
        public string FromEmail { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Subject { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string To { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Cc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Bcc { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public bool Sent { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        #endregion
    }
}
