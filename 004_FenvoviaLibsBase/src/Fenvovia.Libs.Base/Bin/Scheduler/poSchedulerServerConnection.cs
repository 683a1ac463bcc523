/*
 * Holds the settings for reaching the scheduler server: login details, application, database
 * alias, extras and a timeout in minutes. The timeout starts at 15 in the constructor and is reset
 * to 15 after deserialization if it came back null. The server address is not stored on the
 * object; HostURI reads it from the system configuration on every call, and ToString returns that
 * same address.
 */
using Fenvovia.Libs.Config;
using System;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Scheduler
{
    /// <summary>
    /// Konfigurasi koneksi ke server scheduler.
    /// </summary>
    [Serializable]
    public class poSchedulerServerConnection :IDeserializationCallback
    {
        private string _username;
        private string _password;
        private string _application;
        private string _alias;
        private string _extras;
        /// <summary>
        /// Nullable, so a stored or assigned null is possible; OnDeserialization turns a null back
        /// into 15 but leaves any other value alone.
        /// </summary>
        private short? _timeout;
            
        public poSchedulerServerConnection()
        {
            Timeout = 15;
        }

        /// <summary>
        /// Nama user.
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// User Password
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        
        /// <summary>
        /// Application ID
        /// </summary>
        public string Application
        {
            get { return _application; }
            set { _application = value; }
        }

        /// <summary>
        /// Database alias untuk akses SQL
        /// </summary>
        public string DatabaseAlias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public string Extras
        {
            get { return _extras; }
            set { _extras = value; }
        }

        /// <summary>
        /// Timeout dalam satuan menit, default-nya 15 menit.
        /// </summary>
        public short? Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public override string ToString()
        {
            return HostURI();
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through
        /// IDeserializationCallback; the serialization formatter calls it once the object graph is
        /// rebuilt.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            if(!Timeout.HasValue)
            {
                Timeout = 15;
            }
        }


        /// <summary>
        /// Fenvovia engine URL.
        /// </summary>
        /// <returns>JSON enpoint dari Fenvovia Engine.</returns>
        public string HostURI()
        {
            // A configured URI that is not blank wins and gets a trailing slash if it lacks one,
            // so ".../json" becomes ".../json/"; a blank or missing setting falls through to the
            // local default.
            if (!string.IsNullOrWhiteSpace(poSystemConfig.Instance.SchedulerHostURI))
            {
                var URL = poSystemConfig.Instance.SchedulerHostURI;

                if (!URL.EndsWith("/"))
                {
                    URL = URL + "/";
                }

                return URL;
            }
            return @"http://localhost:7001/json/";
        }
    }
}
