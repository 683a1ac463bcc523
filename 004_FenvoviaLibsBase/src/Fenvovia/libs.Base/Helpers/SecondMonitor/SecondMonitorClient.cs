/*
 * Keeps one process-wide connection to a WCF display service and sends three text lines to it.
 * Start reads the configuration and, when it is enabled, connects and checks the service on a
 * background task, setting Active only on success. WriteToDisplay does nothing while Active is
 * false. When a write fails, the proxy is closed. At most once per five seconds a new proxy is
 * then built from the configuration, checked, and used to retry the write once. Exceptions go to
 * poSys.SilentException and are never thrown to callers.
 */
using Fenvovia.Libs.Base.Config;
using System;

namespace Fenvovia.Libs.Base.Helpers.SecondMonitor
{
    public partial class poSecondMonitorClient
    {
        private partial class poSecondMonitorClientWCF : System.ServiceModel.ClientBase<IpoSecondMonitor>
        {
            public void CheckConnection()
            {
                Channel.Check();
            }
            /// <summary>
            /// Errors from Close are swallowed so that closing a faulted channel cannot break the
            /// caller.
            /// </summary>
            public void CloseClient()
            {
                try
                {
                    this.Close();
                }
                catch (System.Exception ex)
                {
                    poSys.SilentException(ex);
                }
            }
            public void WriteToDisplay(string line1, string line2, string line3)
            {
                Channel.WriteToDisplay(line1, line2, line3);
            }
        }
        private poSecondMonitorClientWCF mProxy;
        bool _Active = false;
        public bool Active
        {
            get
            {
                return _Active;
            }
            private set
            {
                _Active = value;
            }
        }
        private poSecondMonitorClient()
        {
        }
        /// <summary>
        /// The private constructor and this static constructor make Instance the only object.
        /// </summary>
        static poSecondMonitorClient()
        {
            Instance = new poSecondMonitorClient();
        }
        static poSecondMonitorClient _Instance = null;
        public static poSecondMonitorClient Instance
        {
            get
            {
                return _Instance;
            }
            private set
            {
                _Instance = value;
            }
        }

        public void Start()
        {
            poConfig<poSecondMonitorCfg> _cfg = poConfigFactory.Instance.Create<poSecondMonitorCfg>();
            var cfgItem = _cfg.GetOrCreateAndSave("data");
            if (cfgItem.Active == true)
            {
                // Start returns before the connection is made, so early writes are skipped until
                // this task sets Active.
                poSys.RunTask(() =>
                {
                    try
                    {
                        mProxy = new poSecondMonitorClientWCF(cfgItem.ClientURL);
                        mProxy.CheckConnection();
                        Active = true;
                    }
                    catch (Exception ex)
                    {
                        poSys.SilentException(ex);
                        Active = false;
                    }
                });
            }
        }
        DateTime LastInactive = DateTime.MinValue;

        public void WriteToDisplay(string line1, string line2, string line3)
        {
            if (Active == false)
                return;
            bool Success = false;
            try
            {
                mProxy.WriteToDisplay(line1, line2, line3);
                Success = true;
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
                mProxy.CloseClient();
            }
            if (Success == true)
                return;
            // Limits reconnect attempts after failed writes to one per five seconds; Active stays
            // true, so later writes keep retrying.
            if (DateTime.Now - LastInactive < TimeSpan.FromSeconds(5))
                return;
            LastInactive = DateTime.Now;

            poSecondMonitorCfg cfgItem = poConfigFactory.Instance.Create<poSecondMonitorCfg>().GetOrCreateAndSave("data");
            try
            {
                mProxy = new poSecondMonitorClientWCF(cfgItem.ClientURL);
                mProxy.CheckConnection();
                Success = true;
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
            if (Success == false)
                return;
            try
            {
                mProxy.WriteToDisplay(line1, line2, line3);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
                mProxy.CloseClient();
            }
        }
    }
}
