/*
 * A custom report contract whose attributes name different server and client types. It fetches one
 * report by ID, lists reports by module, by module and group, or by category, always with a
 * getData flag, saves or deletes with a poActionLogger result, exports several IDs, and checks
 * user rights per ID.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using System.Collections.Generic;
using System.Data;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectServer("Fenvovia", typeof(poCustomReportServer))]
    [poServiceObjectClient("Fenvovia", typeof(poCustomReportClient))]
    public interface IpoCustomReport
    {
        poCustomReportInfo Get(string ID);
        poCustomReportList GetByModuleAndGroup(string module, string group, bool getData);
        poCustomReportList GetByModule(string module, bool getData);
        poCustomReportList GetGridsByModule(string module, bool getData);
        poCustomReportList GetPivotsByModule(string module, bool getData);
        poCustomReportList GetReportsByModule(string module, bool getData);
        poCustomReportList GetKPIs(bool getData);
        poCustomReportList GetReports(bool getData);
        poCustomReportList GetDataExports(bool getData);
        poCustomReportList GetFormCustomData(bool getData);
        poActionLogger Save(poCustomReportInfo report);
        poActionLogger Delete(string ID);
        /// <summary>
        /// Export takes a list of IDs and returns one DataSet covering all of them.
        /// </summary>
        DataSet Export(List<string> IDs);
        bool UserHasRights(string ID);
    }
}
