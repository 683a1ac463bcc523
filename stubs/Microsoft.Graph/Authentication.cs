// Stand-in for the authentication provider types of the Microsoft Graph v4 client library.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        /// <summary>Adds the authentication (the Authorization header) to a request.</summary>
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    /// <summary>Authenticates each request with the caller's delegate.</summary>
    public class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        readonly Func<HttpRequestMessage, Task> authenticateRequestAsyncDelegate;

        public DelegateAuthenticationProvider(Func<HttpRequestMessage, Task> authenticateRequestAsyncDelegate)
        {
            this.authenticateRequestAsyncDelegate = authenticateRequestAsyncDelegate;
        }

        public Task AuthenticateRequestAsync(HttpRequestMessage request)
        {
            return authenticateRequestAsyncDelegate(request);
        }
    }
}
