using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Helpers
{
    public partial class poSystemCounters
    {
        /// <summary>
        /// A server call being profiled: read by the worker thread while the call goes on, so the changing values are set and read under a lock.
        /// </summary>
        private class CallInfo
        {
            private object sync = new object();
            private DateTime receiveTime;
            private long? methodSeconds;
            private string methodArgs;

            public string ID { get; set; }
            public poAppContextInfo Info { get; set; }
            public string MethodName { get; set; }
            public DateTime? MethodStartTime { get; set; }
            public DateTime StartTime { get; set; }

            public long? MethodSeconds
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { lock (sync) { return methodSeconds; } }
            }

            public string MethodArgs
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { lock (sync) { return methodArgs; } }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public DateTime GetReceiveTime()
            {
                lock (sync) { return receiveTime; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetReceiveTime(DateTime value)
            {
                lock (sync) { receiveTime = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetSeconds(long seconds)
            {
                lock (sync) { methodSeconds = seconds; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetMethodArgs(string args)
            {
                lock (sync) { methodArgs = args; }
            }
        }

        /// <summary>
        /// A client session seen by the server: its user, last call, number of calls and client address.
        /// </summary>
        private class SessionInfo
        {
            private object sync = new object();
            private poAppContextInfo info;
            private DateTime? lastCall;
            private long callsCount;
            private long? clientIpNum;

            public DateTime StartTime { get; set; }

            public poAppContextInfo Info
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { lock (sync) { return info; } }
            }

            public DateTime? LastCall
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { lock (sync) { return lastCall; } }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetUserInfo(poAppContextInfo value)
            {
                lock (sync) { info = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetLastCall(DateTime value)
            {
                lock (sync) { lastCall = value; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public long GetCallsCount()
            {
                lock (sync) { return callsCount; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetCallsCount(long value)
            {
                lock (sync) { callsCount = value; }
            }

            /// <summary>
            /// The client's IPv4 address as a number (null when unknown or not IPv4).
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public long? GetClientIpNum()
            {
                lock (sync) { return clientIpNum; }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetClientIp(string ip)
            {
                long? num = null;
                IPAddress address;
                if (!string.IsNullOrWhiteSpace(ip) && IPAddress.TryParse(ip.Trim(), out address))
                {
                    if (address.IsIPv4MappedToIPv6)
                    {
                        address = address.MapToIPv4();
                    }
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        byte[] b = address.GetAddressBytes();
                        num = ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
                    }
                }
                lock (sync) { clientIpNum = num; }
            }
        }
    }
}
