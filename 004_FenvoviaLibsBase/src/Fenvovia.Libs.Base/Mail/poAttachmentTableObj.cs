/*
 * Serializable attachment record that carries the content both as a string and as raw bytes, plus
 * MIME descriptors; it has no behaviour of its own.
 */
using System;
using System.Net.Mime;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable]
    public class poAttachmentTableObj
    {
        public string XmlContentStream { get; set; }
        public System.Net.Mime.TransferEncoding TransferEncoding { get; set; }
        public string ContentId { get; set; }
        public string MediaType { get; set; }
        public string Path { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Raw content bytes; nothing here keeps them in step with XmlContentStream.
        /// </summary>
        public Byte[] ByteArr { get; set; }
    }
}
