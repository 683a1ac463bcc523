/*
 * The system log service contract; the attributes bind its client and server implementation types.
 */
using System.Data;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.SystemLog
{
    [poServiceObjectClient("Fenvovia", typeof(poSystemLogBaseClient))]
    [poServiceObjectServer("Fenvovia", typeof(poSystemLogBaseServer))]
    public interface IpoSystemLog
    {
        /// <summary>
        /// All four members are keyed by the same logID string.
        /// </summary>
        void StartLog(string logID, string name, long totalRecs);
        void EndLog(string logID);
        void UpdateLog(string logID, long recNo, bool replace);

        DataSet GetLog(string logID);
    }
}
