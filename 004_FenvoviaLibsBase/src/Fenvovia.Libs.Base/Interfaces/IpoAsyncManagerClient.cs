using System.ComponentModel;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    /// <summary>
    /// The client's view of the server's asynchronous calls (pin status of a running call).
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [poServiceObjectClient("Fenvovia", "Fenvovia.Libs.Client", "Fenvovia.Libs.Client.Helpers.poAsyncManagerClient")]
    public interface IpoAsyncManagerClient : IpoAsyncManagerBase
    {
    }
}
