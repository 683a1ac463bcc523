/*
 * Abstracts a web client using the same member shapes as WebClient: read-write headers, query
 * string, encoding and proxy, a string download, and a string upload that takes an explicit HTTP
 * verb and body.
 */
using System.Text;
using System.Net;
using System.Collections.Specialized;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IWebClient
    {
        WebHeaderCollection Headers
        {
            set;
            get;
        }
        NameValueCollection QueryString
        {
            set;
            get;
        }
        Encoding Encoding
        {
            set;
            get;
        }
        IWebProxy Proxy
        {
            set;
            get;
        }
        string DownloadString(string url);
        string UploadString(string url, string verb, string body);
        /// <summary>
        /// Dispose is declared directly rather than inherited from IDisposable, so an IWebClient
        /// cannot be used in a using statement without a cast.
        /// </summary>
        void Dispose();
    }
}
