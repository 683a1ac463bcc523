/*
 * Action that asks the remote host to refresh an Analysis Services cube by name. It is registered
 * under a domain and name pair through the schema attribute. Init sets the setup form. InvokeCore
 * adds any missing Server and SSASParams entries to the storage and obtains a session cookie. It
 * then calls MSAnalysisServices.RefreshCubeDataByName through "invokeobjectmethod", passing
 * CubeName as the only argument. Failures are logged and rethrown to the storage.
 */
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Scheduler
{
    [poSchemaSchedulerTaskAction("Fenvovia", "Scheduler.RefreshSSAS")]
    public class poSchedulerTaskRefreshSSAS : poSchedulerTaskActionBase
    {
        public override string Name
        {
            get { return "Fenvovia.Scheduler.RefreshSSAS"; }
        }

        public override string Description
        {
            get { return poStringResources.Message("sr.poSchedulerNamespace.taskRefreshSSAS_Description"); }
        }

        protected override void Init()
        {
            base.Init();
            // Runs from the base constructor, so SetupForm is already set when construction
            // finishes.
            this.SetupForm = "Fenvovia;Scheduler.SSASSetup";
        }

        public override void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
            base.UpdateStorageExtendedProperties(storage);

            if (!storage.ExtendedProperties.ContainsKey("Server"))
                storage.ExtendedProperties["Server"] = new poSchedulerServerConnection();

            if (!storage.ExtendedProperties.ContainsKey("SSASParams"))
                storage.ExtendedProperties["SSASParams"] = new poSchedulerSSASParams();
        }

        protected internal override void InvokeCore(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs)
        {
            try
            {
                this.UpdateStorageExtendedProperties(storage);
                var connection = storage.ExtendedProperties["Server"] as poSchedulerServerConnection;

                var d = new Dictionary<string, object>();
                // The cookie is cached in namedArgs under ServerCookie, which is the same key the
                // script action uses.
                d["cookie"] = this.GetCookie(connection, "ServerCookie", namedArgs);
                d["domain"] = "Fenvovia";
                d["objectname"] = "MSAnalysisServices";
                d["objectmethod"] = "RefreshCubeDataByName";
                var ep = storage.ExtendedProperties["SSASParams"] as poSchedulerSSASParams;
                d["args"] = poSys.UrlTokenEncode(poSys.Serialize(
                    new List<object> {
                        ep.CubeName}
                    , true));
                // Only an exception from InvokeJson signals failure, because the parsed logger is
                // not used.
                this.DeserializeJson<poActionLogger>(this.InvokeJson(connection.HostURI(), "invokeobjectmethod", d, connection.Timeout));
                poSys.WriteLog(poSysLogScale.Normal, poStringResources.Message("sr.poSchedulerNamespace.taskRefreshSSAS_InfoFaultInvokeExecutionFinished"));
            }
            catch (Exception ex)
            {
                poSys.WriteLog(poSysLogScale.Exception, poStringResources.Message("sr.poSchedulerNamespace.taskRefreshSSAS_InfoFaultInvokeExecution") + Environment.NewLine + ex.Message);
                throw ex;
            }
        }

    }
}
