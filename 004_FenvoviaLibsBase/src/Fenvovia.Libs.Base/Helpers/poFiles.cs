using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// File helpers
    /// </summary>
    public static class poFiles
    {
        private static readonly Dictionary<string, string> _MediaTypes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".txt", "text/plain" },
            { ".csv", "text/csv" },
            { ".htm", "text/html" },
            { ".html", "text/html" },
            { ".xml", "text/xml" },
            { ".json", "application/json" },
            { ".pdf", "application/pdf" },
            { ".rtf", "application/rtf" },
            { ".zip", "application/zip" },
            { ".doc", "application/msword" },
            { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { ".xls", "application/vnd.ms-excel" },
            { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { ".ppt", "application/vnd.ms-powerpoint" },
            { ".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { ".eml", "message/rfc822" },
            { ".msg", "application/vnd.ms-outlook" },
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".png", "image/png" },
            { ".gif", "image/gif" },
            { ".bmp", "image/bmp" },
            { ".tif", "image/tiff" },
            { ".tiff", "image/tiff" },
            { ".mp3", "audio/mpeg" },
            { ".wav", "audio/wav" },
            { ".mp4", "video/mp4" },
        };

        /// <summary>
        /// Media (MIME) types by file extension (".pdf" -> "application/pdf")
        /// </summary>
        public static IDictionary<string, string> GetMediaTypes
        {
            get { return _MediaTypes; }
        }
    }
}
