/*
 * Hosts web services and installs a rate-limiting authorization manager whenever none is set. Each
 * constructor attaches poListenerAuthorizationManager. Its CheckAccess counts calls per client IP
 * and across all clients in one-second windows, denies a call once either count exceeds its
 * configured limit, and otherwise defers to the base check. The counters are static fields guarded
 * by one lock, so every host instance shares them.
 */
namespace Fenvovia.Libs.Base.Helpers;

using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using Fenvovia.Libs.Config;
using System.Linq;
using System.Net;
using Fenvovia.Libs.GlobalResources;

public class poWebServiceHost : WebServiceHost {
	public poWebServiceHost() : base() {
		if (Authorization.ServiceAuthorizationManager == null)
			Authorization.ServiceAuthorizationManager = new poListenerAuthorizationManager();
	}

	public poWebServiceHost(object singletonInstance, params Uri[] baseAddresses) : base(singletonInstance, baseAddresses) {
		if (Authorization.ServiceAuthorizationManager == null)
			Authorization.ServiceAuthorizationManager = new poListenerAuthorizationManager();
	}

	public poWebServiceHost(Type serviceType, params Uri[] baseAddresses) : base(serviceType, baseAddresses) {
		if (Authorization.ServiceAuthorizationManager == null)
			Authorization.ServiceAuthorizationManager = new poListenerAuthorizationManager();
	}
}

public class poListenerAuthorizationManager : ServiceAuthorizationManager
{
	static object __syncLock = new object();

	class ClientRequestInfo {
		public DateTime FirstRequestTime = DateTime.MinValue;
		public long RequestsInLastSecond = 0;
	}

	/// <summary>
	/// Per-IP counters keyed by the remote address string, trimmed once the table grows past 3000
	/// entries.
	/// </summary>
	static SortedDictionary<string,ClientRequestInfo> IpRequests = new SortedDictionary<string, ClientRequestInfo>();

	static int MAX_CONCCURENT_REQUESTS = 500;
	static int MAX_CONCCURENT_REQUESTS_FOR_EACH_IP = 100;

	static DateTime lastRequestTime = DateTime.MinValue;
	static long numberOfRequestsInTheLastSecond = 0;

	/// <summary>
	/// Limits come from system configuration, and a configured zero falls back to 500 overall and
	/// 100 per IP.
	/// </summary>
	static poListenerAuthorizationManager() {

		MAX_CONCCURENT_REQUESTS = poSystemConfig.Instance.ChannelMaxConcurrentCalls;
		MAX_CONCCURENT_REQUESTS_FOR_EACH_IP = poSystemConfig.Instance.ChannelMaxConcurrentCallsPerIP;

		if (MAX_CONCCURENT_REQUESTS == 0)
			MAX_CONCCURENT_REQUESTS = 500;

		if (MAX_CONCCURENT_REQUESTS_FOR_EACH_IP == 0)
			MAX_CONCCURENT_REQUESTS_FOR_EACH_IP = 100;
	}

	public override bool CheckAccess(OperationContext operationContext) {
		string IPAddress = null;

		try {
			// If the endpoint property is missing or the cast fails, the exception is swallowed
			// and the call counts only against the global limit.
			IPAddress = ((RemoteEndpointMessageProperty)operationContext.IncomingMessageProperties[RemoteEndpointMessageProperty.Name]).Address;
		} catch(Exception E) {
			poSys.SilentException(E);
		}

		if (string.IsNullOrWhiteSpace(IPAddress))
			poTrace.Write(poTraceLevel.Warning, poTraceKind.ChannelAuthManager, "Unknown IP");
		else
			poTrace.Write(poTraceLevel.Info, poTraceKind.ChannelAuthManager, "IP: " + IPAddress);

		lock (__syncLock) {

			if (!string.IsNullOrWhiteSpace(IPAddress)) {
				if (IpRequests.Count > 3000) {
					// Drops the 200 entries with the oldest window start, so a table of 3001
					// shrinks to 2801 before the current IP is added.
					foreach(var pv in IpRequests.OrderBy(p => p.Value.FirstRequestTime).Take(200).ToArray()) {
						IpRequests.Remove(pv.Key);
					}
				}

				if (!IpRequests.ContainsKey(IPAddress)) {
					IpRequests[IPAddress] = new ClientRequestInfo();
				}

				// A window older than one second restarts at now. A new entry starts at
				// DateTime.MinValue, so its first request always opens a window. With a limit of
				// 100, the 101st request within one second is denied.
				if (DateTime.UtcNow - IpRequests[IPAddress].FirstRequestTime > TimeSpan.FromSeconds(1)) {
					IpRequests[IPAddress].FirstRequestTime = DateTime.UtcNow;
					IpRequests[IPAddress].RequestsInLastSecond = 0;
				}

				IpRequests[IPAddress].RequestsInLastSecond++;

				if (IpRequests[IPAddress].RequestsInLastSecond > MAX_CONCCURENT_REQUESTS_FOR_EACH_IP) {
					// A call rejected here returns before the global counter is incremented.
					return false;
				}
			}

			if (DateTime.UtcNow - lastRequestTime > TimeSpan.FromSeconds(1)) {
				lastRequestTime = DateTime.UtcNow;
				numberOfRequestsInTheLastSecond = 0;
			}

			numberOfRequestsInTheLastSecond++;

			if (numberOfRequestsInTheLastSecond > MAX_CONCCURENT_REQUESTS) {
				return false;
			}
		}

		return base.CheckAccess(operationContext);
	}
}
