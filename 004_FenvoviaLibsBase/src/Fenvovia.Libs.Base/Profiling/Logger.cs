/*
 * Sends profiling log entries to a WCF logger service in the background, over HTTP or named pipes.
 * Callers use WriteHttp or WritePipe. On first use, each of these creates its queue and starts a
 * lowest-priority background thread; after that it formats the message and appends an entry under
 * queueLock. Each send loop polls its queue, takes the whole batch, and writes every entry through
 * a channel that is created on the first batch from HttpAddress or PipeAddress. Any failure ends
 * the loop and is stored in lastError, which later Write calls throw.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using System.Threading;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Profiling
{
    class poProfilerLogger
    {
        /// <summary>
        /// One queued call: the elapsed time, the source, and the message text, which is already
        /// formatted.
        /// </summary>
        class LogEntry
        {
            public TimeSpan Elapsed;
            public string Source;
            public string Message;  
        }

        /// <summary>
        /// Shared by both send loops. Whichever loop sends first creates the factory and channel,
        /// and the other loop then finds it non-null and reuses them.
        /// </summary>
        private static ChannelFactory<IpoLoggerChannel> channelFactory;
        static object reserveLock = new object();
        /// <summary>
        /// Guards both httpQueue and pipeQueue, so callers and the send loops never touch a list at
        /// the same time.
        /// </summary>
        static object queueLock = new object();
        static IpoLoggerChannel channel;
        static long processId;
        static string processName;
        /// <summary>
        /// Set when a send loop stops on an exception. From then on, every WriteHttp and WritePipe
        /// call rethrows it.
        /// </summary>
        static Exception lastError;
        /// <summary>
        /// Null until the first WriteHttp call, which creates it and starts the HTTP send thread.
        /// </summary>
        static List<LogEntry> httpQueue;
        static List<LogEntry> pipeQueue;

        static void HttpSendLoop()
        {
            try
            {  
                // Runs until an exception escapes, which ends the thread.
                while (true)
                {
                    LogEntry[] oLogDefArray = null;
                    lock (queueLock)
                    {
                        if (httpQueue.Count > 0)
                        {
                            // Copying and clearing inside the lock takes a whole batch at once:
                            // three queued entries become one array of three. Callers can keep
                            // adding to the emptied list while the service calls run outside the
                            // lock.
                            oLogDefArray = httpQueue.ToArray();
                            httpQueue.Clear();
                        }
                    }
                    if (oLogDefArray != null)
                    {
                        try
                        {
                            // Built on the first non-empty batch, using HttpAddress followed by
                            // "/HttpFenvoviaProfiler".
                            if (channelFactory == null)
                            {
                                channelFactory = new ChannelFactory<IpoLoggerChannel>(
                                    new BasicHttpBinding(),
                                    new EndpointAddress(string.Format("{0}/HttpFenvoviaProfiler", HttpAddress))
                                );
                                channel = channelFactory.CreateChannel();
                            }
                            foreach (var item in oLogDefArray)
                            {
                                channel.Write(processId, processName, item.Source, item.Message, item.Elapsed);
                            }
                        }
                        catch
                        {
                            // On a send failure, the factory is closed with a two-second timeout
                            // and the exception is rethrown to the outer handler. That handler
                            // records it and the thread ends, and the rest of the batch is not
                            // sent.
                            channelFactory.Close(TimeSpan.FromSeconds(2));
                            throw;
                        }
                    }
                    // A short pause between polls, so an empty queue does not spin the CPU.
                    Thread.Sleep(1);
                }
            }
            catch (Exception ex)
            {
                lastError = ex;
            }  
        }

        public static void WriteHttp(TimeSpan elapsed, string source, string format, params object[] args)
        {
            if (lastError != null)
            {
                throw lastError;
            }
            // The first call records the process id and the executable name without extension,
            // which are sent with every entry. It then starts the background sender.
            if (httpQueue == null)
            {
                httpQueue = new List<LogEntry>();
                processId = Process.GetCurrentProcess().Id;
                processName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
                new Thread(new ThreadStart(HttpSendLoop)) { IsBackground = true, Priority = ThreadPriority.Lowest }.Start();
            }
            // Formatting runs on the caller's thread: format "{0} ms" with argument 12 gives "12
            // ms".
            string text = string.Format(format, args);
            // Messages containing this text are dropped before they are queued.
            if (!string.IsNullOrEmpty(text) && text.Contains("Fenvovia.AdditionalCommands"))
            {
                return;
            }
            lock (queueLock)
            {
                httpQueue.Add(new LogEntry
                {
                    Source = source,
                    Message = text,
                    Elapsed = elapsed
                });
            }
        }

        static void PipeSendLoop()
        {
            try
            {
                while (true)
                {
                    LogEntry[] oLogDefArray = null;
                    lock (queueLock)
                    {
                        if (pipeQueue.Count > 0)
                        {
                            oLogDefArray = pipeQueue.ToArray();
                            pipeQueue.Clear();
                        }
                    }
                    // Same steps as the HTTP loop, but over a named-pipe binding built from
                    // PipeAddress.
                    if (oLogDefArray != null && oLogDefArray.Length != 0)
                    {
                        try
                        {
                            if (channelFactory == null)
                            {
                                channelFactory = new ChannelFactory<IpoLoggerChannel>(
                                    new NetNamedPipeBinding(),
                                    new EndpointAddress(string.Format("{0}/PipeFenvoviaProfiler", PipeAddress))
                                );
                                channel = channelFactory.CreateChannel();
                            }
                            foreach (var item in oLogDefArray)
                            {
                                channel.Write(processId, processName, item.Source, item.Message, item.Elapsed);
                            }
                        }
                        catch
                        {
                            channelFactory.Close(TimeSpan.FromSeconds(2));
                            throw;
                        }

                    }
                    Thread.Sleep(1);   
                }
            }
            catch (Exception ex)
            {
                lastError = ex;
            } 
        }

        /// <summary>
        /// Mirrors WriteHttp for pipeQueue. The entry is built before the lock is taken, so only
        /// the Add runs while the lock is held.
        /// </summary>
        public static void WritePipe(TimeSpan elapsed, string source, string format, params object[] args)
        {
            if (lastError != null)
            {
                throw lastError;
            }
            if (pipeQueue == null)
            {
                pipeQueue = new List<LogEntry>();
                processId = Process.GetCurrentProcess().Id;
                processName = Path.GetFileNameWithoutExtension(Process.GetCurrentProcess().MainModule.FileName);
                new Thread(new ThreadStart(PipeSendLoop)) { IsBackground = true, Priority = ThreadPriority.Lowest }.Start();
            }
            string text = string.Format(format, args);
            if (!string.IsNullOrEmpty(text) && text.Contains("Fenvovia.AdditionalCommands"))
            {
                return;
            }
            LogEntry logDef = new LogEntry
            {
                Source = source,
                Message = text,
                Elapsed = elapsed
            };
            lock (queueLock)
            {
                pipeQueue.Add(logDef);
            }

        }

        public static poSysLogScale LogScale { get; internal set; }

        internal static int Mode { get; set; }

        internal static string HttpAddress { get; set; }

        internal static string PipeAddress { get; set; }

    }
}
