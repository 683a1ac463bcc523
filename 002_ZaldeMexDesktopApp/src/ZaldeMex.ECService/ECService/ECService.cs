/*
 * Exposes account-sharing operations over WCF to a caller on the same machine only. Each operation
 * first reads the caller's address through PrivateIncomingConnectionIsLocalhost, then checks that
 * AppHelper.AppContext exists and its member is logged in, and only then calls a named procedure
 * on the app server through MethodGetSingle with NoCache. Hello reports the outcome of these
 * checks as a status string, while the other operations throw FaultException<ECServiceError> and
 * turn any server error or exception into that fault. The class keeps no fields, and all shared
 * state lives in AppHelper.AppContext.
 */
using static EvriVex.Helpers.Classic.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using ZaldeMex.DesktopApp.Helpers;
using EvriVex.ModelObjects;
using ZaldeMex.DesktopApp;
using ZaldeMex.ECService.Contracts;

namespace ZaldeMex.ECService
{
    /// <summary>
    /// Single keeps one service instance for every call, and with no ConcurrencyMode given WCF
    /// handles one call at a time. Turning off UseSynchronizationContext stops calls being sent to
    /// a UI thread.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, UseSynchronizationContext = false, IncludeExceptionDetailInFaults = true)]
    public class ECService : IECService
    {
        /// <summary>
        /// The order matters: the login check dereferences AppContext, so the null check must run
        /// first.
        /// </summary>
        private void CheckApplicationContextAndMembership()
        {
            //0)Check if Application Context is not null
            if (AppHelper.AppContext == null)
            {
                // The same text goes into the detail and the reason, so a client sees it whether
                // it reads Detail.Message or Reason.
                throw new FaultException<ECServiceError>(new ECServiceError { Message = "Application server error" },
                    new FaultReason("Application server error"));
            }

            //1)Check if member is logged in
            if (AppHelper.AppContext.GetMembership.Member().IsLoggedIn == false)
            {
                throw new FaultException<ECServiceError>(new ECServiceError { Message = "User is not logged in!" },
                    new FaultReason("User is not logged in!"));
            }
        }

        /// <summary>
        /// A status probe that runs the same checks in the same order as the other operations but
        /// returns a string instead of throwing. Because the address check runs first, a non-local
        /// caller learns only "NoAuthorization".
        /// </summary>
        public string Hello()
        {
            //0) Check if incoming connection is localhost
            if (PrivateIncomingConnectionIsLocalhost() == false)
            {
                return "NoAuthorization";
            }

            //1) Check if Application Context is not null and check if member is logged in
            if (AppHelper.AppContext == null)
            {
                return "ServerError";
            }

            if (AppHelper.AppContext.GetMembership.Member().IsLoggedIn == false)
            {
                return "LoggedOut";
            }

            return "OK";
        }

        public List<ShareAccountDataResult> ShareAccountData(string companyvat, string usernameorvat, string language)
        {
            // Declared outside the try so it can be returned after it; every catch path throws, so
            // the value is always assigned when reached.
            List<ShareAccountDataResult> result;

            //0) Check if incoming connection is localhost
            if (PrivateIncomingConnectionIsLocalhost() == false)
            {
                //No Authorization
                throw new FaultException<ECServiceError>(
                    new ECServiceError { Message = "NoAuthorization" },
                    new FaultReason("NoAuthorization"));
            }

            //1) Check if Application Context is not null and check if member is logged in
            CheckApplicationContextAndMembership();

            //2) Call AppServer to execute business logic
            try
            {
                // Arguments go to the server procedure as named keys, so a key's spelling must
                // match what the procedure expects.
                var serverResponse = AppHelper.AppContext.GetAppServer.MethodGetSingle<ShareAccountDataResult>(
                    Consts.ZaldeMex, "ecAccountData_ShareAccountByCompanyVATWithEmailOrVat",
                    new Dictionary<string, object>
                    {
                        {"CompanyVat", companyvat},
                        {"UserNameOrVat", usernameorvat},
                        {"Language", language}
                    }, CacheType.NoCache, 3600);

                // A non-empty Error string means the server rejected the call. The catch below
                // also catches this fault and rethrows a new one built from its Message, which
                // holds the same text.
                if (!string.IsNullOrEmpty(serverResponse.Error))
                {
                    throw new FaultException<ECServiceError>(new ECServiceError { Message = serverResponse.Error },
                        new FaultReason(serverResponse.Error));
                }

                // A null TResult would make ToList throw, and the catch then reports that as a
                // fault.
                result = serverResponse.TResult.ToList();
            }
            catch (Exception ex)
            {
                // Every failure leaves as FaultException<ECServiceError> carrying the exception's
                // message, whether it is a server error from above or an exception from the
                // app-server call, so clients handle a single fault type.
                throw new FaultException<ECServiceError>(new ECServiceError { Message = ex.Message },
                    new FaultReason(ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Returns only the response's Status string; any payload in TResult is not used.
        /// </summary>
        public string StopAccountSharing(string userid, string unreguseraccid, string language)
        {
            string result;

            //0) Check if incoming connection is localhost
            if (PrivateIncomingConnectionIsLocalhost() == false)
            {
                //No Authorization
                throw new FaultException<ECServiceError>(
                    new ECServiceError { Message = "NoAuthorization" },
                    new FaultReason("NoAuthorization"));               
            }

            //1) Check if Application Context is not null and check if member is logged in
            CheckApplicationContextAndMembership();


            //2) Call AppServer to execute business logic
            try
            {
                // The result type is a plain dictionary because only Status and Error are read
                // from this response.
                var serverResponse = AppHelper.AppContext.GetAppServer.MethodGetSingle<Dictionary<string, object>>(
                    Consts.ZaldeMex, "ecAccountData_DelShareRelationWithUserID",
                    new Dictionary<string, object>
                    {
                        {"UserID", userid},
                        {"UnregUserAccID", unreguseraccid},
                        {"Language", language}
                    }, CacheType.NoCache, 3600);

                if (!string.IsNullOrEmpty(serverResponse.Error))
                {
                    throw new FaultException<ECServiceError>(new ECServiceError { Message = serverResponse.Error },
                        new FaultReason(serverResponse.Error));
                }

                result = serverResponse.Status;
            }
            catch (Exception ex)
            {
                throw new FaultException<ECServiceError>(new ECServiceError { Message = ex.Message },
                    new FaultReason(ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Works like StopAccountSharing but calls a different procedure and also passes
        /// CompanyVat.
        /// </summary>
        public string StopDataSharing(string userid, string unreguseraccid, string companyvat, string language)
        {
            string result;

            //0) Check if incoming connection is localhost
            if (PrivateIncomingConnectionIsLocalhost() == false)
            {
                //No Authorization
                throw new FaultException<ECServiceError>(
                    new ECServiceError { Message = "NoAuthorization" },
                    new FaultReason("NoAuthorization"));
            }

            //1) Check if Application Context is not null and check if member is logged in
            CheckApplicationContextAndMembership();

            //2) Call AppServer to execute business logic
            try
            {
                var serverResponse = AppHelper.AppContext.GetAppServer.MethodGetSingle<Dictionary<string, object>>(
                    Consts.ZaldeMex, "ecAccountData_DelAccountDataWithUserID",
                    new Dictionary<string, object>
                    {
                        {"UserID", userid},
                        {"UnregUserAccID", unreguseraccid},
                        {"CompanyVat", companyvat},
                        {"Language", language}
                    }, CacheType.NoCache, 3600);

                if (!string.IsNullOrEmpty(serverResponse.Error))
                {
                    throw new FaultException<ECServiceError>(new ECServiceError { Message = serverResponse.Error },
                        new FaultReason(serverResponse.Error));
                }

                result = serverResponse.Status;
            }
            catch (Exception ex)
            {
                throw new FaultException<ECServiceError>(new ECServiceError { Message = ex.Message },
                    new FaultReason(ex.Message));
            }

            return result;
        }

        /// <summary>
        /// Merges the lists from two procedures into one: registered children first, then
        /// unregistered entries.
        /// </summary>
        public List<Child> GetAllChildren()
        {
            List<Child> result;

            //0) Check if incoming connection is localhost
            if (PrivateIncomingConnectionIsLocalhost() == false)
            {
                //No Authorization
                throw new FaultException<ECServiceError>(
                    new ECServiceError { Message = "NoAuthorization" },
                    new FaultReason("NoAuthorization"));
            }

            //1) Check if Application Context is not null and check if member is logged in
            CheckApplicationContextAndMembership();

            //2) Call AppServer to execute business logic
            try
            {
                // Sends an empty parameter dictionary, so the procedure gets no arguments from
                // this call.
                var registeredServerResponse = AppHelper.AppContext.GetAppServer.MethodGetSingle<Child>(
                    Consts.ZaldeMex, "ecAccountData_GetChildren",
                    new Dictionary<string, object>(),
                    CacheType.NoCache,
                    3600);

                if (!string.IsNullOrEmpty(registeredServerResponse.Error))
                {
                    throw new FaultException<ECServiceError>(
                        new ECServiceError { Message = registeredServerResponse.Error },
                        new FaultReason(registeredServerResponse.Error));
                }

                // Runs only after the first call succeeded. A failure in either call produces a
                // fault, never a partial list.
                var unRegisteredServerResponse = AppHelper.AppContext.GetAppServer.MethodGetSingle<Child>(
                    Consts.ZaldeMex, "ecAccountData_UnregisteredGet",
                    new Dictionary<string, object>(),
                    CacheType.NoCache,
                    3600);

                if (!string.IsNullOrEmpty(unRegisteredServerResponse.Error))
                {
                    throw new FaultException<ECServiceError>(
                        new ECServiceError { Message = unRegisteredServerResponse.Error },
                        new FaultReason(unRegisteredServerResponse.Error));
                }

                // Union drops duplicates by Child's equality, and Child does not override Equals,
                // so only the same instance appearing twice is removed. For example, lists of 3
                // and 2 distinct objects give 5 entries.
                result = registeredServerResponse.TResult.Union(unRegisteredServerResponse.TResult).ToList();
            }
            catch (Exception ex)
            {
                throw new FaultException<ECServiceError>(new ECServiceError { Message = ex.Message },
                    new FaultReason(ex.Message));

            }

            return result;
        }

        /// <summary>
        /// Check if client is localhost
        /// </summary>
        /// <returns>Returns true when localhost</returns>
        private bool PrivateIncomingConnectionIsLocalhost()
        {
            //Check if clientIP address is localhost
            var clientIpAddressStr = (OperationContext.Current.IncomingMessageProperties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty).Address;

            //If there are multiple Ip address verify them all
            if (clientIpAddressStr.Contains(","))
            {
                clientIpAddressStr = clientIpAddressStr.Split(',').First().Trim();
            }

            // Parse throws FormatException on text that is not an IP address. The callers run this
            // check before their try blocks, so such an error is not wrapped into ECServiceError.
            var clientInetAddress = IPAddress.Parse(clientIpAddressStr);

            //Check if address family is InterNetwork IPv4
            if (clientInetAddress.AddressFamily == AddressFamily.InterNetwork)
            {
                return clientIpAddressStr == "127.0.0.1" || clientIpAddressStr == "localhost";
            }

            //Check if address family is InterNetworkV6 IPv6 Loopback address (::1)
            if (clientInetAddress.AddressFamily == AddressFamily.InterNetworkV6)
            {
                // Accepts the compressed and full spellings of the IPv6 loopback; other forms,
                // such as an IPv4-mapped address, return false.
                return clientIpAddressStr == "::1" || clientIpAddressStr == "0:0:0:0:0:0:0:1";
            }

            // Any other address family is refused.
            return false;
        }
    }
}
