/*
 * Runs a subclass's work on a background thread, with its settings of type T kept in an XML file
 * named after the daemon. The constructor loads those settings, or writes defaults to the file if
 * it does not exist yet. Start launches ThreadKernel, which calls DaemonStart, then repeatedly
 * calls DaemonThreadKernel with a ThreadSleepTick-millisecond pause, then DaemonStop. Stop clears
 * a volatile flag shared with that thread and waits for it to finish.
 */
using System;
using Fenvovia.Libs.Base;
using System.Threading;
using System.IO;
using System.Management;

namespace Fenvovia.Libs.Base.Daemons
{
    public abstract class poDaemonBase<T> : IpoDaemon
        where T : poDaemonSetup
    {

        abstract public string Description { get; }
        abstract public string Name { get; }

        public poDaemonBase()
        {
            fKeepRunning = true;
            Setup = Activator.CreateInstance<T>();
            string path = poSys.GetDirectoryAndCreate(poSysDirectoryType.Daemons);
            path = System.IO.Path.Combine(path, this.Name + ".cfg");
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));
            // On first run the defaults are written out, so the file exists for later editing.
            if (!System.IO.File.Exists(path))
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
                {
                    ser.Serialize(fs, Setup);
                }
            }
            else
            {
                try
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open,
                        System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                    {
                        Setup = (T)ser.Deserialize(fs);
                    }
                }
                catch (Exception e)
                {
                    poSys.SilentException(e);
                    Setup = Activator.CreateInstance<T>();
                }
            }
        }

        private Thread fT;

        public void Start()
        {
            // A second Start while the thread exists does nothing.
            if (fT == null)
            {
                fT = new Thread(new ThreadStart(this.ThreadKernel));
                fT.IsBackground = true;
                fT.Start();
            }
        }

        public void Stop()
        {
            if (fT != null)
            {
                // The flag is cleared before Join, so the loop exits after its current pass and
                // sleep, and Join returns only after DaemonStop has run.
                fKeepRunning = false;
                fT.Join();
                fT = null;
            }
            // The flag is reset so a later Start runs the loop again.
            fKeepRunning = true;
        }

        private volatile bool fKeepRunning;
        private volatile bool Suspended;

        private T fSetup;

        protected void ThreadKernel()
        {
            try
            {
                poSys.WriteLog(poSysLogScale.Normal, "Daemon => {0}: started", Description);
                if (!OneOffExecute)
                {
                    DaemonStart();
                    while (fKeepRunning)
                    {
                        // While suspended the loop still sleeps and checks fKeepRunning, so Stop
                        // still works.
                        if (!Suspended)
                        {
                            this.DaemonThreadKernel();
                        }
                        Thread.Sleep(ThreadSleepTick);
                    }
                    DaemonStop();
                }
                else
                {
                    // A one-off run makes a single pass, and the thread then ends without Stop
                    // being called.
                    this.DaemonStart();
                    this.DaemonThreadKernel();
                    this.DaemonStop();
                }
                poSys.WriteLog(poSysLogScale.Normal, "Daemon => {0}: stoped", Description);
            }
            catch (Exception e)
            {
                poSys.SilentException(e);
            }
        }

        protected void Suspend()
        {
            Suspended = true;
        }

        protected void Resume()
        {
            Suspended = false;
        }

        protected T Setup
        {
            get { return fSetup; }
            private set { fSetup = value; }
        }

        
        protected virtual int ThreadSleepTick
        {
            get { return 1; }
        }

        protected virtual void DaemonThreadKernel() { }
        protected virtual void DaemonStart() { }
        protected virtual void DaemonStop() { }

        public virtual bool Active
        {
            get
            {
                return Setup.Active;
            }
        }

        protected virtual bool OneOffExecute
        {
            get
            {
                return false;
            }
        }

    }
}
