using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Internet Helper functions
    /// </summary>
    public class Internet
    {
        /// <summary>
        /// Get the data from a URL.
        /// </summary>
        /// <param name="URL">URI of the data.</param>
        /// <param name="ContentType"> Content Type can be "text/html", "application/soap", "application/json", "application/xml" etc basically any valif MIME Protocol string with optional charset extensions.</param>
        /// <param name="Method">Method can be "GET" or "POST" but also any valid HTTP Method string (ie. PUT, DELETE, HEAD, OPTIONS)</param>
        /// <param name="Data">Data will be appended to the query as the Data parameter for GET requests, or written as the request body for POST requests.</param>
        /// <param name="Timeout">Timeout in milliseconds.</param>
        /// <returns>String of data read back, null if the status is not OK.</returns>
        public static String ReadURL(string URL, string ContentType = "text/html", string Method = "GET", string Data = null, int Timeout = 60000)
        {

            string instr = String.Empty;
            UriBuilder UrlUrl = new UriBuilder(URL);

            if (Method == "GET" && Data != null)

            {

                if (!string.IsNullOrWhiteSpace(UrlUrl.Query))

                    UrlUrl.Query = UrlUrl.Query.Substring(1) + string.Format("&Data={0}", Data);


                else

                    UrlUrl.Query = string.Format("Data={0}", Data);


            }

            var Request = (HttpWebRequest)WebRequest.Create(UrlUrl.ToString());

            Request.Method = Method;

            Request.ContentType = ContentType;

            Request.Timeout = Timeout;

            Request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);

            Request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            if (Method == "POST")
            {

                using (StreamWriter sw = new StreamWriter(Request.GetRequestStream()))

                {

                    sw.Write(Data);

                }

            }
            using (var Response = (HttpWebResponse)Request.GetResponse())

            {

                if (Response.StatusCode != HttpStatusCode.OK)

                    return null;

                using (Stream ResponseStream = Response.GetResponseStream())

                {

                    StreamReader sr;

                    if (Response.CharacterSet == null || Response.CharacterSet == "")

                        sr = new StreamReader(ResponseStream);

                    else

                        sr = new StreamReader(ResponseStream, Encoding.GetEncoding(Response.CharacterSet));

                    string strResponse = sr.ReadToEnd();

                    sr.Close();

                    return strResponse;

                }

            }

        }

        /// <summary>
        /// Test the internet connection.
        /// </summary>
        /// <param name="webAddress">Web address to test connection with after checking local connection.</param>
        /// <returns>true/false is internet connection.</returns>
        public static bool CheckForInternetConnection(string webAddress = "http://www.google.com")
        {
            try
            {

                using (var client = new WebClient())
                using (client.OpenRead(webAddress))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Get the IP Address from a host name.
        /// </summary>
        /// <param name="host">host</param>
        /// <returns>Get IP from host name. IpAddress.None (0) if not found.</returns>
        public
            static IPAddress GetIpFromHost(string host)
        {
            IPAddress[] addressList = Dns.GetHostAddresses(host);

            //you might get more than one ip for a hostname since
            //DNS supports more than one record

            for (int i = 0; i < addressList.Length; i++)
            {
                return addressList[i];
            }
            return IPAddress.None;
        }

        /// <summary>
        /// Ping a host, by name or IP.
        /// </summary>
        /// <param name="host">Host Name</param>
        /// <returns>Return reply string.</returns>
        public static string PingHost(string host)
        {
            string ReplyString = string.Empty;
            if (CheckForInternetConnection())
            {
                // Set options for transmission:
                // The data can go through 128 gateways or hops
                // before it are not delivered and destroyed
                const int timeTillTTLReactionSec = 128;
                // This is optional but can be useful for debugging, Ttl = Time to live
                PingOptions options = new PingOptions(timeTillTTLReactionSec, true);

                // Test speed of connection etc.
                Ping ping = new Ping();

                // Create a buffer of 32 bytes of data to be transmitted.
                // Generaly you just need 32 bytes for maxspeed, do not include
                // passwords or confidental informations here!
                byte[] data = new byte[32];

                try
                {
                    // Get host IP Address from name
                    IPAddress ip = GetIpFromHost(host);
                    // Wait for responses, 1000 is in milliseconds
                    PingReply reply = ping.Send(ip, 1000, data, options);

                    if (reply != null)

                    {

                        switch (reply.Status)
                        {
                            case IPStatus.Success:
                                ReplyString = string.Format("Reply from {0}: bytes={1} time={2}ms TTL={3}",
                                              reply.Address, reply.Buffer.Length,
                                              reply.RoundtripTime, reply.Options.Ttl);
                                break;

                            case IPStatus.TimedOut:
                                ReplyString = "Connection has timed out...";
                                break;

                            default:
                                ReplyString = string.Format("Ping failed: {0}", reply.Status.ToString());
                                break;
                        }
                    }
                    else
                        ReplyString = "Connection failed for an unknown reason...";
                }
                catch (PingException ex)
                {
                    ReplyString = string.Format("Connection Error: {0}", ex.Message);
                }
                catch (SocketException socketEx)
                {
                    ReplyString = string.Format("Connection Error: {0}", socketEx.Message);
                }
            }
            else
                ReplyString = "No Internet connection found...";
            return ReplyString;
        }
    }
}
