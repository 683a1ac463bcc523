// Stand-in for Microsoft.Graph.GraphServiceClient (Microsoft Graph v4 client library; Microsoft Graph can't be reached
// from here). The signed-in user's OneDrive is a local folder named by the appSetting "OneDriveFolder" (by default
// <LocalApplicationData>/OneDrive): its sub-folders are the drive's folders and its files the drive's files; an item's
// id is its path under that folder with '/' separators. Each request is built and handed to the authentication
// provider first, as the library does, and is refused (401) when that gives it no Authorization header.
using System;
using System.Configuration;
using System.Net;
using System.Net.Http;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;

namespace Microsoft.Graph
{
    public class GraphServiceClient
    {
        readonly string baseUrl;
        readonly IAuthenticationProvider authenticationProvider;

        public GraphServiceClient(string baseUrl, IAuthenticationProvider authenticationProvider)
        {
            this.baseUrl = baseUrl.TrimEnd('/') + "/";
            this.authenticationProvider = authenticationProvider;
            string folder = ConfigurationManager.AppSettings["OneDriveFolder"];
            if (string.IsNullOrWhiteSpace(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OneDrive");
            }
            Directory.CreateDirectory(folder);
            Drive = new LocalDrive(Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar));
            HttpProvider = new HttpProvider();
            Me = new UserRequestBuilder(this);
        }

        public HttpProvider HttpProvider { get; private set; }

        /// <summary>The signed-in user.</summary>
        public UserRequestBuilder Me { get; private set; }

        internal LocalDrive Drive { get; private set; }

        // builds the request as it would go to the service and has it authenticated
        internal async Task Authenticate(HttpMethod method, string requestUrl, IEnumerable<Option> options)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, baseUrl + requestUrl);
            if (options != null)
            {
                foreach (Option option in options)
                {
                    if (option is HeaderOption) request.Headers.TryAddWithoutValidation(option.Name, option.Value);
                }
            }
            await authenticationProvider.AuthenticateRequestAsync(request);
            if (request.Headers.Authorization == null)
            {
                throw new ServiceException("InvalidAuthenticationToken", "Access token is empty.", HttpStatusCode.Unauthorized);
            }
        }
    }

    public class HttpProvider
    {
        public TimeSpan OverallTimeout { get; set; } = TimeSpan.FromSeconds(100);
    }
}
