/*
 * Holds one image for an HTML email body as a byte array, with its MIME type, content ID and
 * source string. All four values are set once by the constructor and are then read-only.
 */
using System;

namespace Fenvovia.Libs.Base.Mail
{
    [Serializable()]
    public class poEmailBodyImageAttachementInfo : IDisposable
    {
        byte[] image;
        string _mimeType;
        string contentId;


        string _source;

        public poEmailBodyImageAttachementInfo(byte[] stream, string mimeType, string contentId, string source)
        {
            // The caller's array is kept by reference, not copied, so later changes to it show
            // through Stream.
            this.image = stream;
            this._mimeType = mimeType;
            this.contentId = contentId;
            this._source = source;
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

        public string ContentId
        {
            get
            {
                return this.contentId;
            }
        }

        public string SourceDir
        {
            get
            {
                return this._source;
            }
        }

        public void Dispose()
        {
            // Dispose only drops the array reference; afterwards Stream returns null, while the
            // other properties keep their values.
            if (this.image != null)
            {
                this.image = null;
            }
        }
    }
}
