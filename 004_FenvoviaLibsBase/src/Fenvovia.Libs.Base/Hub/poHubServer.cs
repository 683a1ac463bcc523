/*
 * Keeps one process-wide SignalR client connection to a hub and routes its traffic both ways.
 * Connect reads the endpoint configuration, picks a channel address, then starts the connection
 * synchronously and registers this host with the hub. Hub "Broadcast" messages land in a
 * concurrent bag, and a background loop drains that bag while Connected stays true. When the
 * connection closes, a retry runs every 15 seconds until a reconnect succeeds, and Disconnect
 * tears the connection down. Connected is the shared flag that ends the drain loop and decides
 * whether a reconnect must start a new one.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Reeb.SqlOM;
using Microsoft.AspNet.SignalR.Client;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base.Config;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Hub
{
    public class poHubServer
    {
        #region Fields

        /// <summary>
        /// The proxy is created with this name, so it has to match the hub name the server exposes.
        /// </summary>
        public const String HubName = "FenvoviaHub";

        private bool active;
        /// <summary>
        /// Created lazily by Instance. _instanceLockSingleton also guards ConnectionStatus and
        /// Disconnect.
        /// </summary>
        private static poHubServer _instance;
        private static object _instanceLockSingleton = new Object();
        private Microsoft.AspNet.SignalR.Client.HubConnection connection;
        private Microsoft.AspNet.SignalR.Client.IHubProxy proxy;
        private Fenvovia.Libs.Base.Interfaces.IpoAppContext _srcAC;
        /// <summary>
        /// Buffers broadcast messages between the SignalR callback thread and the ProcessMessages
        /// loop. A ConcurrentBag keeps no insertion order, so messages may be handled in a
        /// different order than they arrived.
        /// </summary>
        private ConcurrentBag<poHubMessage> bag;
        private string _application;
        private bool _connected;
        private bool _isDisposed = false;
        #endregion
        #region Properties

        public static poHubServer Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both passed the outer test from each
                // creating an instance.
                if (_instance == null)
                {
                    lock (_instanceLockSingleton)
                    {
                        if (_instance == null)
                        {
                            _instance = new poHubServer();
                        }
                    }
                }
                return _instance;
            }
        }
      
        public bool Active
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return active;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
               active = value;
            }
        }

        public bool Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _connected;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _connected = value;
            }
        }

        /// <summary>
        /// Set by Connect even when it is null or empty. PrepareRetryConnection reuses it for every
        /// reconnect attempt.
        /// </summary>
        public String ChannelAddress { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public poHubConnectionStatus ConnectionStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Reads the flag under the same lock Disconnect uses while it clears the flag.
                lock (_instanceLockSingleton)
                {
                    if (Connected)
                    {
                        return poHubConnectionStatus.Connected;
                    }
                    return poHubConnectionStatus.Disconnected;
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private poHubServer()
        {
            this.bag = new ConcurrentBag<poHubMessage>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean? Connect(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext, String application)
        {
            // Three outcomes: null means the hub is switched off or no address was found, false
            // means a connection attempt failed, and true means registration succeeded.
            Boolean? result = default(Boolean?);
            try
            {
                // The context and application name are stored before the Active check, so they are
                // set even when the method returns early.
                _srcAC = appContext;
                _application = application;
                // Loads the "data" endpoint configuration, creating and saving a default entry if
                // none exists.
                var config = poConfigFactory.Instance.Create<poHubServiceConfigEndPoint>().GetOrCreateAndSave("data");
                Active = config.Active;
                if (!config.Active)
                {
                    result = default(Boolean?);
                    return result;
                }
                String localAddress;
                // With auto-discovery on, the address comes from the last used work area. A
                // failure there yields null, and the method then returns null.
                if (config.ChannelAutoDiscovery)
                {
                    localAddress = TryGetChannelAddress(config);
                }
                else
                {
                    localAddress = config.ChannelAddress;
                }

                this.ChannelAddress = localAddress;
                if (String.IsNullOrEmpty(localAddress))
                {
                    result = default(Boolean?);
                    return result;
                }
                // Blocks until the connection has started. A failure on this first attempt is
                // swallowed inside and schedules no retry, so Connected stays false.
                this.StartConnectService(localAddress);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
            // Also reached after an exception, in which case it reports whatever Connected
            // currently holds.
            result = Connected;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Send(poHubMessage message)
        {
            // Stays null until a connection attempt gets as far as creating the proxy, and becomes
            // null again after a failed start or after TerminateConnect. Calls made before
            // Connect, or while disconnected, are simply dropped.
            if (this.proxy == null)
            {
                return;
            }
            try
            {
                // The task returned by Invoke is not waited on, so only exceptions thrown while
                // the call is issued reach the catch.
                this.proxy.Invoke("Send", message);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void JoinGroups(List<String> groups)
        {
            // A null list is ignored, but an empty list is still sent to the hub.
            if (this.proxy == null || groups == null)
            {
                return;
            }
            try
            {
                this.proxy.Invoke("JoinGroups", groups);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void JoinGroup(String group)
        {
            if (this.proxy == null || String.IsNullOrEmpty(group))
            {
                return;
            }
            try
            {
                this.proxy.Invoke("JoinGroup", group);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LeaveGroup(String group)
        {
            if (this.proxy == null || String.IsNullOrEmpty(group))
            {
                return;
            }
            try
            {
                this.proxy.Invoke("LeaveGroup", group);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetRegistrations()
        {
            if (this.proxy == null)
            {
                return;
            }
            try
            {
                this.proxy.Invoke("GetRegistrations");
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Disconnect()
        {
            // If Instance was never read, nothing has connected, so there is nothing to tear down.
            if (_instance != null)
            {
                lock (_instanceLockSingleton)
                {
                    // Clearing the flag first lets the ProcessMessages loop finish after its
                    // current iteration.
                    this.Connected = false;
                    if (this.connection != null)
                    {
                        // The teardown runs on another thread, so Disconnect returns without
                        // waiting for Stop and Dispose.
                        poSys.ThreadRun(new Action<Object>(TerminateConnect), new Object[] { });
                    }
                }
            }
        }

        /// <summary>
        /// Try to get the channel address automatically
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private String TryGetChannelAddress(poHubServiceConfigEndPoint config)
        {
            String address = default(String);
            try
            {
                var cfg = poConfigFactory.Instance.Create<poExplorerConfigItem>().GetOrCreate("data");
                // Finds the work area whose CfgID equals the explorer's LastWorkArea. Find returns
                // null when none matches, and the address is then left null.
                var wa = poConfigFactory.Instance.Create<poWorkArea>().GetList().Find(p => p.CfgID == cfg.LastWorkArea);
                if (!poSys.IsNull(wa))
                {
                    Uri u = new Uri(wa.ServerAddress);
                    // Only the host of the work-area server address is kept. The scheme becomes
                    // http, and the port is replaced by the configured DefaultPort.
                    address = String.Format("http://{0}:{1}", u.Host, config.DefaultPort);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the address stays null, so Connect returns null without
                // trying to connect.
                poSys.WriteLog(poSysLogScale.Normal, "Error: Auto Discovery loading Service Address => " + poException.GetRootMessage(ex));
            }
            return address;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartConnectService(String serverAddress, Boolean reconnect = false)
        {
            try
            {
                // A fresh connection and proxy are built on every attempt, including retries, and
                // replace the previous ones.
                this.connection = new Microsoft.AspNet.SignalR.Client.HubConnection(serverAddress);
                this.proxy = this.connection.CreateHubProxy(HubName);
                // The handler is attached before Start so that the subscription is in place when
                // the connection is established.
                this.proxy.On<poHubMessage>("Broadcast", p => ProcessBroadcastMessage(p));
                this.connection.Start().Wait();
                // The event handlers are attached only after Start succeeds, so an attempt that
                // throws leaves its connection without them.
                this.connection.Closed += this.connection_Closed;
                this.connection.Error += this.connection_Error;
                this.connection.ConnectionSlow += this.connection_ConnectionSlow;
                this.connection.Reconnected += this.connection_Reconnected;
                // Registration is what sets Connected, not Start itself.
                RegisterHost(reconnect);
                // On a reconnect, the explorer is told about the restored link only if
                // registration set Connected back to true.
                if (reconnect && Connected)
                 {
                    InvokeMethodExplorerStatus("HubServerStatusChange");
                }
            }
            catch (Exception ex)
            {
                // Clearing the proxy makes Send, the group calls and RegisterHost no-ops until a
                // later attempt succeeds.
                this.proxy = null;
                poSys.SilentException(ex);
                // Only retries that fail schedule another retry, which gives a new attempt every
                // 15 seconds until one succeeds.
                if (reconnect)
                {
                    PrepareRetryConnection();
                }

			}
		}

		/// <summary>
		/// Register application in hub server
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterHost(bool reconnect)
        {
            if (this.proxy == null)
            {
                return;
            }
            try
            {
                string subnet = TryGetSubnetKey();

                // Identifies this client to the hub by subnet key, application, machine name, user
                // ID, user name and the Win client kind. It needs _srcAC, because a null context
                // throws here and the exception is swallowed, leaving Connected false.
                this.proxy.Invoke("Register", subnet, _application, Environment.MachineName, _srcAC.Info.UserID, _srcAC.Info.Username, poHubClientKindEnum.Win);
                // Starts a drain loop only when none is running. On the first connect, or after
                // Closed has cleared the flag, a new loop starts. On a Reconnected event the flag
                // is still true and the existing loop keeps running.
                if (!reconnect || !this.Connected)
                {
                    Connected = true;
                    ExecuteHubMessagesTask();
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

		/// <summary>
		/// Try to get the remote machine subnet
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private string TryGetSubnetKey()
        {
            String result = null;
            // Without an application context there is no subnet key, and null is sent to the hub.
            if (this._srcAC == null)
            {
                return result;
            }
            // A server-side context calls the logic directly, while a client context goes through
            // its proxy method.
            if (this._srcAC.IsServer)
            {
                result = _srcAC.CallObjectMethod<String>("Fenvovia", "Generic", "HubSubnetKey");
            }
            else
            {
                result = _srcAC.CallObjectProxyMethod<String>("Fenvovia", "Generic", "HubSubnetKey");
            }
            return result;
        }


		/// <summary>
		/// Launch message process thread
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteHubMessagesTask()
        {
            poSys.ThreadRun(new Action<Object>(ProcessMessages), new Object[] { });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessBroadcastMessage(poHubMessage messageFromProxyClientServer)
        {
            // Only queues the message. Handling happens later on the ProcessMessages thread, which
            // keeps the SignalR callback short.
            this.AddToBag(messageFromProxyClientServer);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToBag(poHubMessage m)
        {
            try
            {
                this.bag.Add(m);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }


		/// <summary>
		/// Prepare callback to retry hub server connection
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void PrepareRetryConnection()
        {
            // The retry runs on its own thread, so the Closed handler or failed attempt that
            // scheduled it returns at once.
            poSys.ThreadRun(new Action<Object>(o =>
            {
                System.Threading.Thread.Sleep(TimeSpan.FromSeconds(15.0));
                this.StartConnectService(this.ChannelAddress, true);
            }), new Object[] { });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InvokeMethodExplorerStatus(String methodName, params Object[] args)
        {
            if (_srcAC == null)
            {
                return;
            }
            // Status notices go only to client-side contexts that provide an explorer service.
            // Server contexts and contexts without one are skipped silently.
            if (this._srcAC.IsServer)
            {
                return;
            }
            if (_srcAC.GetService<Fenvovia.Libs.Base.Interfaces.IpoExplorer>() is null)
            {
                return;
            }
            try
            {
               _srcAC.GetService<Fenvovia.Libs.Base.Interfaces.IpoExplorer>().InvokeMethod(methodName, args);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connection_Reconnected()
        {
            try
            {
                // Registers again on the restored connection. Connected is still true here, so no
                // second drain loop is started.
                RegisterHost(true);
                InvokeMethodExplorerStatus("HubServerStatusChange");
                // Lets broker subscribers react to the reconnect, with null as the message data.
                poMessageBrokerManager.FireMessage(poHubMessageFactory.BrokerKey_Reconnected, null);
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

        /// <summary>
        /// Ejecutado luego de no haber recibido señal de alive
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connection_ConnectionSlow()
        {
        }

        /// <summary>
        /// Ejecutado luego de producirse un error en la conexión
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void connection_Error(Exception obj)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void connection_Closed()
        {
            try
            {
                // Clearing the flag ends the current drain loop. The next successful RegisterHost
                // then starts a new one.
                this.Connected = false;
                InvokeMethodExplorerStatus("HubServerStatusChange");
                PrepareRetryConnection();

            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }

		/// <summary>
		///  Finaliza las conexiones con el broker y libera los objetos 
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void TerminateConnect(Object o)
        {
            try
            {
                // The Closed handler is removed before Stop, so a deliberate shutdown does not set
                // off connection_Closed and its retry loop.
                this.connection.Closed -= this.connection_Closed;
                this.connection.Stop();
                this.proxy = null;
                this.connection.Dispose();
                // The application context is disposed along with the connection, so a later
                // Connect has to supply a fresh one.
                if (_srcAC != null)
                {
                    _srcAC.Dispose();
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
        }


        /// <summary>
        /// Process Message received in connect service
        /// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        private void ProcessMessages(Object o)
        {
            // A do-while body always runs once, even if Connected is already false. Each pass
            // takes at most one message and then sleeps 30 ms, so throughput is capped near 33
            // messages per second. Messages still in the bag when the loop ends are kept for the
            // next loop.
            do
            {
                try
                {

                    if (this.bag.TryTake(out var result))
                    {
                        // MessageBroker messages with no key are taken and dropped. Messages of
                        // any kind other than MessageBroker and Operation are dropped too.
                        if (result.Kind == poHubMessageKind.MessageBroker)
                        {
                            if (!String.IsNullOrEmpty(result.MessageKey))
                            {
                                poMessageBrokerManager.FireMessage(result.MessageKey, result.MessageData);
                            }
                        }
                        else if (result.Kind == poHubMessageKind.Operation)
                        {
                            // Operation messages are discarded when there is no application
                            // context to run them.
                            if (_srcAC != null)
                            {
                                Object[] args = null;
                                if (result.Args != null)
                                {
                                    // The argument values are passed in the order Args.Values
                                    // yields them, so that order must match the target method's
                                    // parameters.
                                    args = result.Args.Values.ToArray();
                                    _srcAC.CallObjectMethod(result.Application, result.Logic, result.Method, args);
                                }
                                else
                                {
                                    _srcAC.CallObjectMethod(result.Application, result.Logic, result.Method);
                                }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    poSys.SilentException(ex);
                }
                finally
                {
                    // Sits in finally so the pause also happens after an empty bag or an
                    // exception, which keeps the loop from spinning.
                    System.Threading.Thread.Sleep(30);
                }
            } while (this.Connected);
        }

        #endregion
    }
}
