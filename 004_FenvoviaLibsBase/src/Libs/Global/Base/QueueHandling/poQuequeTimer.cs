/*
 * A queue drained by a timer. Add appends items under a lock, and each tick removes the oldest
 * item and passes it to the subclass's abstract TimeCallBack(T). The running flag skips any tick
 * that starts while the previous one is still working, so items are handled one at a time, at most
 * one per tick, in insertion order. Exceptions from the subclass go to poSys.SilentException and
 * do not stop the timer. Dispose stops the timer but leaves queued items in the list.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenvovia.Libs.Base.Helpers
{
    public abstract class poQuequeTimer<T> : IDisposable
    {
        private readonly List<T> data;
        private readonly object reentrancyLock;
        private readonly object accessUpdateLock;
        private Timer timer;
        private bool running;

        public poQuequeTimer(TimeSpan period)
        {
            this.data = new List<T>();
            this.reentrancyLock = new object();
            this.accessUpdateLock = new object();

            // The first tick fires after 1 ms, then every period.
            this.timer = new Timer(this.TimeCallBack, null, TimeSpan.FromMilliseconds(1), period);
        }

        private void TimeCallBack(object state)
        {
            // reentrancyLock guards only the flag, so item handling runs outside it and does not
            // block Add.
            lock (this.reentrancyLock)
            {
                if (this.running)
                {
                    return;
                }
                this.running = true;
            }
            try
            {
                T tmpData;
                lock (this.accessUpdateLock)
                {
                    if (this.data.Count == 0)
                    {
                        return;
                    }
                    tmpData = this.data[0];
                    this.data.Remove(tmpData);
                }
                try
                {
                    // The argument of type T selects the abstract overload, not this method.
                    this.TimeCallBack(tmpData);
                }
                catch (Exception e)
                {
                    poSys.SilentException(e);
                }
            }
            finally
            {
                // The flag is reset in finally, which also covers the early return when the queue
                // is empty.
                lock (this.reentrancyLock)
                {
                    this.running = false;
                }
            }
        }

        protected abstract void TimeCallBack(T data);

        public void Dispose()
        {
            if (this.timer != null)
            {
                try
                {
                    this.timer.Dispose();
                }
                catch (Exception e)
                {
                    poSys.SilentException(e);
                }

                this.timer = null;
            }
        }

        public void Add(T data)
        {
            lock (this.accessUpdateLock)
            {
                this.data.Add(data);
            }
        }
    }
}
