using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: threads, tasks, locks and guarded calls. Work started here runs with the caller's cultures
    /// and its exceptions are logged, not thrown on a worker thread.
    /// </summary>
    public partial class poSys
    {
        [ThreadStatic]
        private static poThreadContext threadContext;

        /// <summary>
        /// Data of the current thread (e.g. the client IP of the call being served)
        /// </summary>
        public static poThreadContext ThreadContext
        {
            get { return threadContext ?? (threadContext = new poThreadContext()); }
        }

        public static Thread ThreadRun(Action<object> action, object args)
        {
            return ThreadRun(ThreadPriority.Normal, action, args);
        }

        public static Thread ThreadRun(ThreadPriority priority, Action action)
        {
            return ThreadRun(priority, (args) => action(), null);
        }

        public static Thread ThreadRun(ThreadPriority priority, Action<object> action, object args)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            Thread thread = new Thread((a) =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                SafeCall(() => action(a));
            });
            thread.IsBackground = true;
            thread.Priority = priority;
            thread.Start(args);
            return thread;
        }

        public static Task RunTask(Action action)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            return Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                SafeCall(action);
            });
        }

        /// <summary>
        /// Waits for every handle, one after the other (no limit on their number, works on STA threads)
        /// </summary>
        public static void WaitAll(WaitHandle[] waitHandles)
        {
            foreach (WaitHandle handle in waitHandles)
            {
                handle.WaitOne();
            }
        }

        public static ParallelLoopResult ParallelFor(int fromInclusive, int toExclusive, ParallelOptions options, Action<int> body)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            return Parallel.For(fromInclusive, toExclusive, options, (i) =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                body(i);
            });
        }

        public static ParallelLoopResult ParallelForEach<T>(IEnumerable<T> source, ParallelOptions options, Action<T> body)
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
            return Parallel.ForEach(source, options, (item) =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                body(item);
            });
        }

        /// <summary>
        /// Runs the function holding a named system mutex, so that only one process (and thread) at a time runs it
        /// </summary>
        public static T InterprocessLock<T>(string name, Func<T> func)
        {
            using (Mutex mutex = new Mutex(false, "poSys.Lock." + MD5HashFromString(name)))
            {
                try
                {
                    mutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                    // the previous owner ended without releasing it: the lock is ours now
                }
                try
                {
                    return func();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
        }

        public static void InterprocessLock(string name, Action action)
        {
            InterprocessLock<object>(name, () =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// Runs the action; an exception is logged and swallowed
        /// </summary>
        public static void SafeCall(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                SilentException(ex);
            }
        }

        public static void SafeDispose(IDisposable obj)
        {
            if (obj != null)
            {
                SafeCall(obj.Dispose);
            }
        }
    }
}
