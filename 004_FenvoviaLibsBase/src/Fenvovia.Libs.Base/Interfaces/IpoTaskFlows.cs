/*
 * Holds two task contracts. IpoTaskFlows lists domains and flow scopes as DataTables, names the
 * domain provider, gives task value info for a domain and subdomain, and hands out an
 * IpoTaskManagement for a domain. That manager creates, deletes, checks and recreates tasks,
 * approves or rejects task actions, and manages comments, and most of its calls report through a
 * poActionLogger.
 */
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Schema;
using System.Collections.Generic;
using System.Data;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoTaskFlows
    {
        DataTable GetAvailiableDomains();
        string GetDomainProvider();
        DataTable GetFlowScopes();
        poTaskScopeInfo GetScopeInfo();
        poTaskInfoHelper GeTaskValueInfo(short? Domain, string SubDomain);
        /// <summary>
        /// Domain is a nullable short, so null is an accepted argument here and in GeTaskValueInfo.
        /// </summary>
        IpoTaskManagement GetTaskManagement(short? Domain);
    }

    public interface IpoTaskManagement
    {
        poActionLogger CreateTask(poTaskParams Params);
        poActionLogger CreateMassiveTasks(List<poTaskParams> ParamsList);
        poActionLogger DeleteTask(string TaskID);
        poActionLogger CheckTask(string TaskID);
        poActionLogger RecreateTask(string TaskID);
        void ApproveTaskAction(poTaskApproveRejectParams Params);
        void RejectTaskAction(poTaskApproveRejectParams Params);
        poActionLogger UpdateTaskAction(poTaskActionApproveParams Params);
        poActionLogger AddUpdateTaskComments(DataTable dataTable);
        void InsertTaskComment(poTaskCommentParams Params);
        void UpdateTaskComment(string TcmmID, string Comment);
        void DeleteTaskComment(string TcmmID);

    }
}
