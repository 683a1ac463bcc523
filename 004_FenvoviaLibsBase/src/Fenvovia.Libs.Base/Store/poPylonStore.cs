/*
 * Talks to a remote item store over HTTP: it lists, creates, updates, rates, downloads and deletes
 * items, and uploads, downloads and deletes their screenshots. Each public call builds a JSON
 * request around a fresh token from GetToken, then sends it through CallWebRequest, CallWebGet,
 * PostBuffer or PostBufferResponse. These calls join the service URL, the method name and the API
 * version into one URL. Item properties travel as Base64-encoded UTF-8 JSON inside poStoreItemKeys
 * and are decoded back into poStoreItemInfo. AppContext must be set, normally through
 * IpoAppContextInit.Init, before any call, because the token and the product and serial data come
 * from it.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Fenvovia.Libs.Base.Store
{
    public class poPylonStore : IpoCalneniaStore, IpoAppContextInit
    {
        private IpoAppContext _appContext;
        
        public IpoAppContext AppContext
        {
            get { return _appContext; }
            set { _appContext = value; }
        }

        public poPylonStore()
        {
            // These defaults stay in effect until Init runs. Init may replace only the API key.
            _apiKey = "YOUR_API_KEY";
            _serviceUrl = "https://pstore.example:89";
            _apiVersion = "1";
        }

        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            // The context is stored before the user lookup, so it is already set even if the cast
            // or the service call below throws. The cast to IpoObjectServices throws
            // InvalidCastException when the context does not implement it.
            AppContext = appContext;
            
            poPylonStoreUserInfo u = ((IpoObjectServices)appContext).GetService<poSystemParams>().GetPylonStoreUser();
            // With no store user configured, the API key from the constructor is kept.
            if(u != null)
            {
                _apiKey = u.ApiKey;
            }
        }


        private string _apiKey;
        private string _apiVersion;
        private string _serviceUrl;

        /// <summary>
        /// Returns an empty list when the "getlist" call answers with a status other than 200. A
        /// Base64 or JSON error in any single item throws and drops the whole result.
        /// </summary>
        public List<poStoreItemInfo> GetItemsList(string domain, string key1, string key2)
        {
            List<poStoreItemInfo> l = new List<poStoreItemInfo>();

            poStoreItemRequest ps = new poStoreItemRequest() {
                                                                Token = GetToken() };
            poStoreItemKeys k = new poStoreItemKeys();

            k.ApiKey = _apiKey;

            k.Domain = domain;
            k.Key1 = key1;
            k.Key2 = key2;

            short app_id = 0;
            // ProductId is sent only when the schema's ProductID parses as a 16-bit integer. For
            // example "12" sends 12, while "abc" or "70000" leaves the default.
            if (Int16.TryParse(AppContext.SchemaApplication.ProductID, out app_id))
            {
                k.ProductId = app_id;
            }
            
            k.Serialnumber = AppContext.Info.SerialNumber;

            ps.ItemKeys = k;
            string jsRequest = JsonConvert.SerializeObject(ps);

            string rez = null;
            if (CallWebRequest("getlist", jsRequest, out rez))
            {
                poStoreItemListResponse pr = JsonConvert.DeserializeObject<poStoreItemListResponse>(rez);
                foreach (poStoreItemKeys psr in pr.Items)
                {
                    // Items without properties, or whose decoded JSON yields null, are skipped
                    // silently.
                    if (!String.IsNullOrEmpty(psr.Properties))
                    {
                        poStoreItemProperties v = JsonConvert.DeserializeObject<poStoreItemProperties>(Base64_Decode(psr.Properties));
                        if(v != null)
                        {
                            l.Add(new poStoreItemInfo(psr.Guid,
                                                      psr.Locale,
                                                      psr.ProductId,
                                                      psr.Serialnumber,
                                                      psr.Revision,
                                                      v));
                        }
                    }
                }
            }
            return l;
        }

        /// <summary>
        /// Keeps the items that are active, not expired and within the application-version range,
        /// and keeps one entry per ID. For duplicates the entry with the numerically higher Version
        /// wins, and on a tie the earlier one stays.
        /// </summary>
        public List<poStoreItemInfo> FilterStoreItems(List<poStoreItemInfo> list)
        {
            List<poStoreItemInfo> l = new List<poStoreItemInfo>();

            if (list ==  null || list.Count == 0)
            { return l; }

            DateTime n = DateTime.Now;
            // The expiry check compares against the time written to n by this call.
            poSys.GetNistTimeFromCalnenia(out n);

            String app_ver = AppContext.Info.ApplicationVersion;

            foreach (poStoreItemInfo i in list)
            {
                bool u = true;
                // An item with no Active flag counts as active, and an item with no ExpireDate
                // never expires.
                if (i.Active != null)
                { u = i.Active.Value; }
                if(u == true)
                { if (i.ExpireDate != null) { u = (i.ExpireDate.Value > n); } }
                u = u && FilterStoreApp(i.ApplVersionFrom, i.ApplVersionTo, app_ver);
                
                if(u == true)
                {
                    poStoreItemInfo v = l.FirstOrDefault(p => p.ID == i.ID);
                    if (v != null)
                    {
                        // CompareVersion returns true only when i.Version is strictly greater. For
                        // example 1.10 against 1.9 replaces the entry, while 1.2 against 1.2 keeps
                        // the one already in the list.
                        if (CompareVersion(i.Version, v.Version) == true)
                        {
                            l.Remove(v);
                        }
                        else
                        { continue; }
                    }
                    l.Add(i);
                }
            }

            return l;
        }

        /// <summary>
        /// Matching uses exact, case-sensitive string equality on ID, so every stored version of
        /// one item is returned.
        /// </summary>
        public List<poStoreItemInfo> FilterItemVersions(List<poStoreItemInfo> list, String itemID)
        {
            List<poStoreItemInfo> l = new List<poStoreItemInfo>();

            if(String.IsNullOrEmpty(itemID) || 
               list == null             || 
                list.Count == 0)
            { return l; }

            foreach(poStoreItemInfo i in list)
            {
                if(i.ID == itemID)
                { l.Add(i); }
            }

            return l;
        }

        /// <summary>
        /// Makes one "getlist" round trip and narrows the result locally. An empty result means no
        /// version with this ID exists under the given keys.
        /// </summary>
        public List<poStoreItemInfo> CheckItemExists(string domain, string key1, string key2, String itemID)
        {
            List<poStoreItemInfo> l = GetItemsList(domain, key1, key2);
            return FilterItemVersions(l, itemID);
        }

        /// <summary>
        /// Makes two requests: the item record first, then its binary body as file type "B". The
        /// body is uploaded only if the record was created, and the result is that of the upload. A
        /// null data array throws inside PostBuffer after the record already exists.
        /// </summary>
        public bool CreateItem(String domain, 
                               String key1, 
                               String key2, 
                               poStoreItemInfo item, Byte[] data)
        {
            bool bl = false;

            poStoreItemRequest ps = new poStoreItemRequest() { Token = GetToken() };
            poStoreItemKeys k = new poStoreItemKeys();

            k.ApiKey = _apiKey;

            k.Domain = domain;
            k.Key1 = key1;
            k.Key2 = key2;

            k.Guid = item.Guid;
            k.ProductId = item.ProductId;
            k.Serialnumber = item.SerialNumber;
            k.Revision = item.Revision;

            // With no locale on the item, the current UI language is used in upper case. For
            // example, a culture of de-AT gives "DE".
            k.Locale = (!String.IsNullOrEmpty(item.Locale) ? item.Locale : System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper());

            string jspro = JsonConvert.SerializeObject(item.GetItemProperties());
            k.Properties = Base64_Encode(jspro);

            ps.ItemKeys = k;
            string jsRequest = JsonConvert.SerializeObject(ps);

            string rez = null;
            if (CallWebRequest("createitem", jsRequest, out rez))
            {
                // A second token is fetched for the file request rather than reusing the first
                // one.
                jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { Token = GetToken(),
                                                                                       Guid = item.Guid,
                                                                                       Type = "B"
                });
                bl = PostBuffer("additemfile", jsRequest, data);
            }

            return bl;
        }

        public Boolean UploadItemScreenshot(String guid, short screenshotNo, Byte[] screenshotData)
        {
            bool bl = false;

            // Screenshot slots are limited to 0 through 9, so the type code is always one digit,
            // from "S0" to "S9".
            if (String.IsNullOrEmpty(guid) || screenshotNo < 0 || screenshotNo > 9)
            { return bl; }

            string jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { 
                                                                                        Token = GetToken(),
                                                                                        Guid = guid,
                                                                                        Type = $"S{screenshotNo}"
            });
            bl = PostBuffer("additemfile", jsRequest, screenshotData);

            return bl;
        }

        public Boolean DeleteItemScreenshot(String guid, short screenshotNo)
        {
            bool bl = false;

            if (String.IsNullOrEmpty(guid) || screenshotNo < 0 || screenshotNo > 9)
            { return bl; }

            string jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { Token = GetToken(),
                                                                                          Guid = guid,
                                                                                          Type = $"S{screenshotNo}"
                                                                                        });
            string rez = null;
            bl = CallWebRequest("DeleteItemFile", jsRequest, out rez);

            return bl;
        }

        /// <summary>
        /// Sends only the item record and its properties. Calls with exactly four arguments bind to
        /// this overload rather than the one with the optional data parameter, because C# prefers
        /// the candidate that needs no default values.
        /// </summary>
        public bool UpdateItem(string domain, string key1, string key2, poStoreItemInfo item)
        {
            poStoreItemRequest ps = new poStoreItemRequest() {
                                                                Token = GetToken() };
            poStoreItemKeys k = new poStoreItemKeys();

            k.ApiKey = _apiKey;

            k.Domain = domain;
            k.Key1 = key1;
            k.Key2 = key2;

            k.Guid = item.Guid;
            k.ProductId = item.ProductId;
            k.Serialnumber = item.SerialNumber;
            k.Revision = item.Revision;
            k.Locale = (!String.IsNullOrEmpty(item.Locale) ? item.Locale : System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.ToUpper());

            string jspro = JsonConvert.SerializeObject(item.GetItemProperties());
            k.Properties = Base64_Encode(jspro);

            ps.ItemKeys = k;
            string jsRequest = JsonConvert.SerializeObject(ps);

            string rez = null;
            return CallWebRequest("updateitem", jsRequest, out rez);
        }

        /// <summary>
        /// The binary body is replaced only when the record update succeeds and data is supplied.
        /// Without data, the result is that of the record update.
        /// </summary>
        public bool UpdateItem(string domain, string key1, string key2, poStoreItemInfo item, Byte[] data = null)
        {
            bool bl = UpdateItem(domain, key1, key2, item);

            if(bl == true && data != null)
            {
                string jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { Token = GetToken(),
                                                                                              Guid = item.Guid,
                                                                                              Type = "B"
                });
                bl = PostBuffer("additemfile", jsRequest, data);
            }

            return bl;
        }

        /// <summary>
        /// Unlike DownloadItemScreenshot, network errors here reach the caller as exceptions.
        /// </summary>
        public Byte[] DownloadItem(String itemGuid)
        {
            string jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { Guid = itemGuid,
                                                                                          Token = GetToken(), 
                                                                                          Type = "B"
                                                                                        });
            return PostBufferResponse("GetItemFile", jsRequest);
        }

        public Byte[] DownloadItemScreenshot(String itemGuid, short screenshotNo)
        {
            Byte[] rz = null;

            if (String.IsNullOrEmpty(itemGuid) || screenshotNo < 0 || screenshotNo > 9)
            { return rz; }

            string jsRequest = JsonConvert.SerializeObject(new poStoreItemFileRequest() { Guid = itemGuid,
                                                                                          Token = GetToken(),
                                                                                          Type = $"S{screenshotNo}"
                                                                                        });
            // Any failure, including a missing screenshot answered with an error status, makes
            // this method return null instead of throwing.
            try
            {
                rz = PostBufferResponse("GetItemFile", jsRequest);
            }
            catch
            {
            }

            return rz;
        }

        public bool DeleteItem(String itemGuid)
        {
            string rez = null;
            // The token and the GUID form two path segments, giving a URL of the form
            // service/DeleteItem/token/guid/version.
            string guid = GetToken() + "/" + itemGuid;
            return CallWebGet("DeleteItem", guid, out rez);
        }

        public poStoreItemInfo GetItem(String itemGuid)
        {
            poStoreItemInfo i = null;

            poStoreItemKeys psr = GetItemKeys(itemGuid);
            if (psr != null)
            {
                if (!String.IsNullOrEmpty(psr.Properties))
                {
                    poStoreItemProperties v = JsonConvert.DeserializeObject<poStoreItemProperties>(Base64_Decode(psr.Properties));
                    if (v != null)
                    {
                        i = new poStoreItemInfo(psr.Guid,
                                                psr.Locale,
                                                psr.ProductId,
                                                psr.Serialnumber,
                                                psr.Revision,
                                                v);
                    }
                }
            }
            return i;
        }

        private poStoreItemKeys GetItemKeys(String itemGuid)
        {
            poStoreItemKeys jsr = null;

            string rez = null;
            string guid = GetToken() + "/" + itemGuid;
            if (CallWebGet("GetItem", guid, out rez))
            {
               jsr = JsonConvert.DeserializeObject<poStoreItemKeys>(rez);
            }

            return jsr;
        }

        /// <summary>
        /// Reads the current record from the server, adds the rating locally and writes the whole
        /// record back. The domain and keys come from the server's copy. Ratings added between the
        /// read and the write by other callers are overwritten.
        /// </summary>
        public bool RateItem(String itemGuid, short rating)
        {
            bool bz = false;

            poStoreItemKeys psr = GetItemKeys(itemGuid);

            if (psr != null)
            {
                if (!String.IsNullOrEmpty(psr.Properties))
                {
                    poStoreItemProperties v = JsonConvert.DeserializeObject<poStoreItemProperties>(Base64_Decode(psr.Properties));
                    if (v != null)
                    {
                        poStoreItemInfo i = new poStoreItemInfo(psr.Guid,
                                                psr.Locale,
                                                psr.ProductId,
                                                psr.Serialnumber,
                                                psr.Revision,
                                                v);
                        if(i != null)
                        {
                            i.AppendNewRating(rating);
                            bz = UpdateItem(psr.Domain, psr.Key1, psr.Key2, i);
                        }
                    }
                }
            }
             
            return bz;
        }

        private string GetToken()
        {
            // Each call asks the application context for a new token, passing the current API key.
            // Every request therefore costs an extra proxy call.
            return AppContext.CallObjectProxyMethod<string>("Fenvovia", "AdditionalCommands", "Method23", new object[] { _apiKey });
        }
        
        private String Base64_Encode(String s)
        {
            return Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(s));
        }

        private String Base64_Decode(String s)
        {
            // Throws FormatException if the stored properties are not valid Base64.
            Byte[] l = Convert.FromBase64String(s);
            return System.Text.Encoding.UTF8.GetString(l);
        }

        #region Web Calls

        /// <summary>
        /// Posts the JSON as a UTF-8 body and returns the raw response text.
        /// HttpWebRequest.GetResponse throws WebException for error status codes. False is
        /// therefore returned only for non-error statuses other than 200, and in that case the
        /// response text is still filled.
        /// </summary>
        private bool CallWebRequest(string method, string request, out string response)
        {
            bool r = false;
            response = null;

            HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(new Uri(_serviceUrl + "/" + method + "/" + _apiVersion));

            hwr.Method = "POST";
            hwr.ContentType = "application/json";
            byte[] l = Encoding.UTF8.GetBytes(request);
            hwr.ContentLength = l.Length;

            using (Stream s = hwr.GetRequestStream())
            {
                s.Write(l, 0, l.Length);
            }

            using (HttpWebResponse rw = (HttpWebResponse)hwr.GetResponse())
            {
                using (Stream s = rw.GetResponseStream())
                {
                    if (s != null)
                    {
                        using (StreamReader sr = new StreamReader(s))
                        {
                            response = sr.ReadToEnd();
                        }
                    }
                }
                r = (rw.StatusCode == HttpStatusCode.OK);
            }

            return r;
        }

        private bool CallWebGet(string method, string vars, out string response)
        {
            bool r = false;
            response = null;

            GetToken();

            // vars is inserted as raw path segments without URL escaping, so a slash or other
            // reserved character in it changes the route.
            HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(new Uri(_serviceUrl + "/" + method + "/" + vars + "/" + _apiVersion));

            hwr.Method = "GET";
            hwr.ContentType = "application/json";

            using (HttpWebResponse rw = (HttpWebResponse)hwr.GetResponse())
            {
                using (Stream s = rw.GetResponseStream())
                {
                    if (s != null)
                    {
                        using (StreamReader sr = new StreamReader(s))
                        {
                            response = sr.ReadToEnd();
                        }
                    }
                }
                r = (rw.StatusCode == HttpStatusCode.OK);
            }

            return r;
        }

        /// <summary>
        /// Builds a multipart/form-data body in memory with two parts. The first is a "data" field
        /// holding the JSON request, and the second is a file field named "uplFile" with the bytes
        /// as application/octet-stream. The closing boundary ends with "--".
        /// </summary>
        private bool PostBuffer(string url, string request, Byte[] m)
        {
            bool r = false;

            // The "N" format writes the GUID as 32 hex digits without hyphens, which gives a
            // boundary that is unlikely to appear in the payload.
            String boundary = String.Format("----------{0:N}", Guid.NewGuid());

            Byte[] pTotal = null;

            using (Stream s = new MemoryStream())
            {
                String h = String.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}\r\n", boundary, "data", request);
                s.Write(System.Text.Encoding.UTF8.GetBytes(h), 0, System.Text.Encoding.UTF8.GetByteCount(h));
                
                String fn = "uplFile";
                h = String.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n", boundary, "uplFile", fn, "application/octet-stream");
                s.Write(System.Text.Encoding.UTF8.GetBytes(h), 0, System.Text.Encoding.UTF8.GetByteCount(h));

                s.Write(m, 0, m.Length);

                h = "\r\n--" + boundary + "--\r\n";
                s.Write(System.Text.Encoding.UTF8.GetBytes(h), 0, System.Text.Encoding.UTF8.GetByteCount(h));

                // The stream is rewound so the whole assembled body can be copied out, with an
                // exact length for ContentLength.
                s.Position = 0;
                pTotal = new byte[s.Length];
                s.Read(pTotal, 0, pTotal.Length);
                
                s.Close();
            }

            HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(new Uri(_serviceUrl + "/" + url + "/" + _apiVersion));
            // Turning off Expect: 100-continue sends the body at once instead of waiting for the
            // server's interim reply first.
            hwr.ServicePoint.Expect100Continue = false;
            hwr.Method = "POST";
            hwr.ContentType = "multipart/form-data; boundary=" + boundary;
            hwr.Accept = "application/json, application/xml, text/json, text/x-json, text/javascript, text/xml";
            hwr.ContentLength = pTotal.Length;

            using (var requestStream = hwr.GetRequestStream())
            {
                requestStream.Write(pTotal, 0, pTotal.Length);
                requestStream.Close();
            }
                
            using (HttpWebResponse rw = (HttpWebResponse)hwr.GetResponse())
            {
                using (Stream s = rw.GetResponseStream())
                {
                    if (s != null)
                    {
                        using (StreamReader sr = new StreamReader(s))
                        {
                            // The response body is read and discarded. Success depends only on the
                            // status code.
                            string response = sr.ReadToEnd();
                        }
                    }
                }
                r = (rw.StatusCode == HttpStatusCode.OK);
            }

            return r;
        }

        /// <summary>
        /// Returns the full response body as bytes, whatever the status, as long as GetResponse
        /// does not throw. Error statuses raise WebException instead.
        /// </summary>
        private Byte[] PostBufferResponse(string method, string request)
        {
            Byte[] rez = null;

            HttpWebRequest hwr = (HttpWebRequest)WebRequest.Create(new Uri(_serviceUrl + "/" + method + "/" + _apiVersion));

            hwr.Method = "POST";
            hwr.ContentType = "application/json";
            byte[] l = Encoding.UTF8.GetBytes(request);
            hwr.ContentLength = l.Length;

            using (Stream s = hwr.GetRequestStream())
            {
                s.Write(l, 0, l.Length);
            }

            using (HttpWebResponse rw = (HttpWebResponse)hwr.GetResponse())
            {
                using (Stream stream = rw.GetResponseStream())
                {
                    byte[] buffer = new byte[Convert.ToInt32(1024)];
                    int read_len = -1;

                    using (MemoryStream mem = new MemoryStream())
                    {
                        // The loop reads 1024-byte chunks until Read returns 0 at the end of the
                        // stream. For example, a 2500-byte body takes reads of 1024, 1024 and 452
                        // bytes, then one more that returns 0.
                        while (read_len != 0)
                        {
                            read_len = stream.Read(buffer, 0, buffer.Length);
                            if (read_len != 0)
                            {
                                mem.Write(buffer, 0, read_len);
                            }
                        }
                        rez = mem.ToArray();
                    }
                }
            }
            return rez;
        }

        #endregion

        #region "Private Functions"

        /// <summary>
        /// Both bounds are exclusive. The application version must be strictly below v2 and
        /// strictly above v1, and an empty bound is not checked. For example, app 2.5 with v1 2.0
        /// and v2 3.0 passes, while app 3.0 with v2 3.0 fails. A null app_version throws on Split.
        /// </summary>
        private bool FilterStoreApp(String v1, String v2, String app_version)
        {
             bool r = true;
            String[] app_parts = app_version.Split('.');

            if (!String.IsNullOrEmpty(v2))
            {
                r = HigherVersion(app_version, v2);
            }
            if (r == true && !String.IsNullOrEmpty(v1))
            {
                r = CompareVersion(app_version, v1);
            }

            return r;
        }

        /// <summary>
        /// Returns true when base_version is strictly greater than version. Only base_version is
        /// padded with "0" parts, and only up to the length of version, so extra trailing parts of
        /// base_version are ignored. For example, "1.2.1" against "1.2" gives false. Empty input
        /// gives false.
        /// </summary>
        private bool CompareVersion(String base_version, String version)
        {
            bool r = false;

            if(String.IsNullOrEmpty(base_version) || 
                String.IsNullOrEmpty(version))
            { return r; }

            string[] ver1 = base_version.Split('.');
            string[] ver2 = version.Split('.');
            if (ver1.Length < ver2.Length)
            { ver1 = ver1.Concat(Enumerable.Repeat("0", ver2.Length - ver1.Length)).ToArray(); }

            for (int i = 0; i < ver2.Length; i++)
            {
                int num1 = 0;
                int num2 = 0;
                if (Int32.TryParse(ver2[i], out num2) &&
                    Int32.TryParse(ver1[i], out num1))
                {
                    if (num2 > num1)
                    { break; }
                    if (num2 < num1)
                    { r = true; break; }
                }
                else
                {
                    // A non-numeric part decides the result only when it is the last part of
                    // version, and then by culture-sensitive string comparison. Earlier
                    // non-numeric parts are skipped.
                    if(i == ver2.Length - 1)
                    { r = (String.Compare(ver2[i], ver1[i]) < 0); }
                }
            }

            return r;
        }

        /// <summary>
        /// The mirror of CompareVersion: returns true when version is strictly greater than
        /// base_version. For example, "2.5" against "3.0" gives true at the first part, where 3 is
        /// greater than 2, and "3.0" against "3.0" gives false.
        /// </summary>
        private bool HigherVersion(String base_version, String version)
        {
            bool r = false;

            if (String.IsNullOrEmpty(base_version) ||
                String.IsNullOrEmpty(version))
            { return r; }

            string[] ver1 = base_version.Split('.');
            string[] ver2 = version.Split('.');
            if (ver1.Length < ver2.Length)
            { ver1 = ver1.Concat(Enumerable.Repeat("0", ver2.Length - ver1.Length)).ToArray(); }

            for (int i = 0; i < ver2.Length; i++)
            {
                int num1 = 0;
                int num2 = 0;
                if (Int32.TryParse(ver2[i], out num2) &&
                    Int32.TryParse(ver1[i], out num1))
                {
                    if (num2 < num1)
                    { break; }
                    if (num2 > num1)
                    { r = true; break; }
                }
                else
                {
                    if (i == ver2.Length - 1)
                    { r = (String.Compare(ver2[i], ver1[i]) > 0); }
                }
            }

            return r;
        }
        #endregion
    }
}
