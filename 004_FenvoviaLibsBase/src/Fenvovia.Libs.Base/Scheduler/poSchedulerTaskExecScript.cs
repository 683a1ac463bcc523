/*
 * Action that runs a server-side script through the remote host's generic "invokeobjectmethod"
 * endpoint. It makes sure the storage has Server and ScriptParams entries, gets a session cookie
 * through GetCookie, and sends the script ID along with an empty parameter dictionary. Derived
 * classes still have to supply Name. Errors are logged and rethrown, so the storage's Invoke
 * reports them through taskEx.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;
using Fenvovia.Libs.GlobalResources;

namespace Fenvovia.Libs.Base.Scheduler
{
    public abstract class poSchedulerTaskExecScript : poSchedulerTaskActionBase
    {
        public override string Description
        {
            get { return poStringResources.Message("sr.poSchedulerNamespace.ExecScript_Description"); }
        }

        /// <summary>
        /// Fills in missing entries only, so values that are already configured are kept.
        /// </summary>
        public override void UpdateStorageExtendedProperties(poSchedulerStorageTaskBase storage)
        {
            base.UpdateStorageExtendedProperties(storage);
            if (!storage.ExtendedProperties.ContainsKey("Server"))
                storage.ExtendedProperties["Server"] = new poSchedulerServerConnection();

            if (!storage.ExtendedProperties.ContainsKey("ScriptParams"))
                storage.ExtendedProperties["ScriptParams"] = new poSchedulerScriptParams();

        }

        protected internal override void InvokeCore(poSchedulerStorageTaskBase storage, Dictionary<string, object> namedArgs)
        {
            try
            {
                // Called here as well so that storages created before these entries existed still
                // run.
                this.UpdateStorageExtendedProperties(storage);
                var connection = storage.ExtendedProperties["Server"] as poSchedulerServerConnection;

                var d = new Dictionary<string, object>();

                d["cookie"] = GetCookie(connection, "ServerCookie", namedArgs);
                d["domain"] = "Fenvovia";
                d["objectname"] = "AppScript";
                d["objectmethod"] = "ExecuteScript";
                var ep = storage.ExtendedProperties["ScriptParams"] as poSchedulerScriptParams;
                var ps = new Dictionary<string, object>();

                // The arguments are the script ID and an empty dictionary, serialized and
                // URL-token encoded as a single value.
                d["args"] = poSys.UrlTokenEncode(poSys.Serialize(
                    new List<object> {
                        ep.ScriptID,
                        ps
                    }
                    , true));
                // The reply is parsed as a logger but the result is discarded. Failure shows up
                // only as an exception from InvokeJson.
                this.DeserializeJson<poActionLogger>(this.InvokeJson(connection.HostURI(), "invokeobjectmethod", d, connection.Timeout));
                poSys.WriteLog(poSysLogScale.Normal, poStringResources.Message("sr.poSchedulerNamespace.ExecScript_InfoExceptionInvokeExecutionFinished"));
            }
            catch (Exception ex)
            {
                poSys.WriteLog(poSysLogScale.Exception, poStringResources.Message("sr.poSchedulerNamespace.ExecScript_InfoFaultInvokeExecution") + Environment.NewLine + ex.Message);
                throw ex;
            }
        }
    }
}
