/*
 * Runs named actions addressed by domain and name. It can show forms modelessly or as dialogs,
 * create forms or resolve their types, invoke actions with or without logging, check whether an
 * action is enabled, and list and configure touch actions.
 */
using Fenvovia.Libs.Base;
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Schema;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(Fenvovia.Libs.Base.Schema.poActionsFactory))]
    public interface IpoActionsFactory
    {
        void FormShow(string domain, string name, poFormArgs args);
        /// <summary>
        /// The dialog methods return a bool and hand the form to an Action&lt;IpoForm&gt; callback.
        /// The next overload adds an explicit owner form.
        /// </summary>
        bool FormShowDialog(string domain, string name, poFormArgs args, Action<IpoForm> action);
        bool FormShowDialog(string domain, string name, IpoForm owner, poFormArgs args, Action<IpoForm> action);
        poAction GetAction(string domain, string name);
        Type FormGetType(string domain, string name);
        IpoForm FormCreate(string domain, string name, poFormArgs args);
        /// <summary>
        /// Invoke and InvokeNoLog take loosely typed params arguments and return object, so callers
        /// must cast the result.
        /// </summary>
        object Invoke(string domain, string name, params object[] args);
        bool IsEnabled(string domain, string name);
        List<poAction> TouchActions();
        /// <summary>
        /// Returns a bool, and returns the edited setup through the out parameter.
        /// </summary>
        bool TouchFormSetupShow(string domain, string name, poTouchActionSetup setup, out poTouchActionSetup newSetup);
        void TouchActionInvoke(string domain, string name, poTouchActionSetup setup);
        object InvokeNoLog(string domain, string name, params object[] args);
    }
}
