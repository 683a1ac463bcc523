/*
 * Base for scheduler actions. Storage objects decide when to run and then call back into
 * InvokeCore. It provides JSON helpers and a POST-based call to a remote host whose replies use a
 * Status/Result/Error envelope. GetCookie logs in to that host, or renews a cached session. It
 * keeps the cookie and its expiry inside the namedArgs dictionary, so it must be the same mutable
 * dictionary each time to reuse a session across runs.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base.DataCenter;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Fenvovia.Libs.Base.Scheduler
{
    public abstract class poSchedulerTaskActionBase
    {
        private string setupForm;
        private Int16 winSchedulerAvailiable;

        /// <summary>
        /// Init is virtual and runs from this constructor, before any derived constructor body, so
        /// overrides must not rely on fields that a derived constructor sets.
        /// </summary>
        public poSchedulerTaskActionBase()
        {
            this.Init();
        }

        public abstract string Description { get; }

        public abstract string Name { get; }

        public string SetupForm
        {
            get
            {
                return this.setupForm;
            }
            protected set
            {
                this.setupForm = value;
            }
        }

        public Int16 WinSchedulerAvailiable
        {
            get
            {
                return this.winSchedulerAvailiable;
            }
            protected set
            {
                this.winSchedulerAvailiable = value;
            }
        }

        protected virtual void Init()
        {

        }

        public virtual void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
        }

        public virtual void ValidateScheduling(poSchedulerStorageTaskBase storage, poActionLogger logger)
        {
        }

        /// <summary>
        /// Timing is decided by the storage, which calls back into InvokeCore only when its slot is
        /// due.
        /// </summary>
        public bool Invoke(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs, out Exception taskEx)
        {
            return storage.Invoke(this, namedArgs, out taskEx);
        }

        public virtual void ValidateData(poSchedulerStorageTaskBase storage, poActionLogger logger)
        {
        }

        protected internal abstract void InvokeCore(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs);

        /// <summary>
        /// These settings mirror SerializeJson so that dates survive a round trip in ISO form using
        /// local time.
        /// </summary>
        protected T DeserializeJson<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text, new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Culture = System.Globalization.CultureInfo.InvariantCulture,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            });
        }

        protected string SerializeJson(object graph)
        {
            return JsonConvert.SerializeObject(graph, new JsonSerializerSettings()
            {
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                Culture = System.Globalization.CultureInfo.InvariantCulture,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            });
        }

        /// <summary>
        /// Sends args as a JSON POST to address+method, joined with no separator. The timeout is
        /// given in minutes and defaults to 1, so 5 gives 5*60*1000=300000 ms. A reply whose Status
        /// is OK returns Result as a string, or null when Result is null; any other reply throws
        /// with its Error text. A reply that is missing these keys throws a lookup error.
        /// </summary>
        protected string InvokeJson(string address, string method, Dictionary<string, object> args, short? timeOutMins)
        {
            var w = (HttpWebRequest)HttpWebRequest.Create(address + method);
            w.Method = "POST";
            w.ContentType = "application/json";
            int l = (timeOutMins.HasValue ? timeOutMins.Value : 1) * 60 * 1000;
            w.Timeout = l;
            string sa = this.SerializeJson(args);
            var bs = System.Text.Encoding.UTF8.GetBytes(sa);
            w.ContentLength = bs.Length;
            using (var cd = w.GetRequestStream())
                cd.Write(bs, 0, bs.Length);

            using (var httpResponse = (HttpWebResponse)w.GetResponse())
            {
                using (var ds = httpResponse.GetResponseStream())
                    using (var streamReader = new StreamReader(ds))
                    {
                        var result = streamReader.ReadToEnd().ToString();
                        var ob = this.DeserializeJson<Dictionary<string, object>>(result);
                        if (ob["Status"].ToString() == "OK")
                        {
                            if (ob["Result"]!=null)
                                return ob["Result"].ToString();
                            return null;
                        }
                        else
                            throw new Exception(ob["Error"].ToString());
                    }
            }
        }

        public string GetCookie(poSchedulerServerConnection connection, string key, Dictionary<string, object> namedArgs)
        {
            var ob = new Dictionary<string, object>();
            var obr = new Dictionary<string, object>();
            // A cached cookie that is still valid is renewed. If renewal throws, the failure is
            // logged silently and the code falls through to a fresh login.
            if (namedArgs.ContainsKey(key + ".Cookie"))
            {
                if (DateTime.UtcNow < Convert.ToDateTime(namedArgs[key + ".CookieExpired"]))
                {
                    try
                    {
                        ob = new Dictionary<string, object>();
                        ob["cookie"] = namedArgs[key + ".Cookie"];
                        obr = DeserializeJson<Dictionary<string, object>>(InvokeJson(connection.HostURI(), "renewal", ob, connection.Timeout));
                        namedArgs[key + ".Cookie"] = obr["cookie"];
                        namedArgs[key + ".CookieExpired"] = obr["expired"];
                        return obr["cookie"].ToString();
                    }
                    catch (Exception ex)
                    {
                        poSys.SilentException(ex);
                    }
                }
            }

            // A Remote data center sends the credentials as they are to "login". Otherwise each
            // field is encrypted and sent to "securelogin".
            if (poDataCenter.Instance.DCType == Helpers.poDataCenterType.Remote)
            {
                ob = new Dictionary<string, object>();
                ob["applicationname"] = connection.Application;
                ob["databasealias"] = connection.DatabaseAlias;
                ob["username"] = connection.UserName;
                ob["password"] = connection.Password;
                ob["extras"] = connection.Extras;
                obr = DeserializeJson<Dictionary<string, object>>(InvokeJson(connection.HostURI(), "login", ob, connection.Timeout));
            }
            else
            {
                ob = new Dictionary<string, object>();
                ob["applicationname"] = connection.Application;
                ob["databasealias"] = Helpers.poCryptoAsymmetric.Encrypt(connection.DatabaseAlias);
                ob["username"] = Helpers.poCryptoAsymmetric.Encrypt(connection.UserName);
                ob["password"] = Helpers.poCryptoAsymmetric.Encrypt(connection.Password);
                ob["extras"] = Helpers.poCryptoAsymmetric.Encrypt(connection.Extras);
                obr = DeserializeJson<Dictionary<string, object>>(InvokeJson(connection.HostURI(), "securelogin", ob, connection.Timeout));
            }
            // The new cookie and expiry are stored back into namedArgs so that later runs can
            // renew instead of logging in.
            namedArgs[key + ".Cookie"] = obr["cookie"];
            namedArgs[key + ".CookieExpired"] = obr["expired"];
            return obr["cookie"].ToString();
        }
    }
}
