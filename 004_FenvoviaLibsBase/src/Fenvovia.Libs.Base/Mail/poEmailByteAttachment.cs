/*
 * Wraps an in-memory file attachment: its bytes, file name and MIME type, set once in the
 * constructor and read back through properties.
 */
using System;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable()]
    public class poEmailByteAttachment : IDisposable
    {
        byte[] image;
        readonly string _filename;
        readonly string _mimeType;

        public poEmailByteAttachment(byte[] stream, string filename, string mimeType)
        {
            this.image = stream;
            this._filename = filename;
            this._mimeType = mimeType;
        }
        public byte[] Stream
        {
            get
            {
                return this.image;
            }
        }
        public string MimeType
        {
            get
            {
                return this._mimeType;
            }
        }

        public string FileName
        {
            get
            {
                return this._filename;
            }
        }

        public void Dispose()
        {
            // Dispose clears only the byte array reference, after which Stream returns null;
            // calling it again changes nothing.
            if (this.image != null)
            {
                this.image = null;
            }
        }
    }
}
