/*
 * Resolves schema actions by domain and name through poSchemaManager.Instance, using the app
 * context stored by IpoAppContextInit.Init. Each request is forwarded to the matching poAction
 * member, such as Invoke, IsEnabled or one of the Form methods. Every method does its own lookup,
 * so Init must have run first. Touch actions are found by an IsTouch named argument on their
 * attribute. Their setup dialog is itself another action, named by the action's SetupAction
 * property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;
using static Fenvovia.Libs.Base.Schema.poSchemaManager;

namespace Fenvovia.Libs.Base.Schema {
    class poActionsFactory : IpoActionsFactory, IpoAppContextInit {
        IpoAppContext appContext;

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IpoAppContextInit.Init(IpoAppContext context) {
            appContext = context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FormShow(string domain, string name, poFormArgs args) {
            Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).FormShow(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FormShowDialog(string domain, string name, IpoForm owner, poFormArgs args, Action<IpoForm> act) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).FormShowDialog(owner, args, act);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type FormGetType(string domain, string name) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).FormGetType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poAction GetAction(string domain, string name) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IpoForm FormCreate(string domain, string name, poFormArgs args) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).FormCreate(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FormShowDialog(string domain, string name, poFormArgs args, Action<IpoForm> act) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).FormShowDialog(null, args, act);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Invoke(string domain, string name, params object[] args) {
            // Goes through poAction.Invoke, so the abort check, validation, the ActionInvoked
            // notification and Prepare all run before InvokeCore.
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).Invoke(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object InvokeNoLog(string domain, string name, params object[] args) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).InvokeNoLog(args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsEnabled(string domain, string name) {
            return Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext).IsEnabled;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<poAction> TouchActions() {
            // Keeps only schema items whose IsTouch named argument exists and converts to true.
            // Each is turned into a poAction with the stored context, in the order SchemaGetItems
            // returns them.
            var itms = Instance.SchemaGetItems<poSchemaActionAttribute>(itm => itm.NamedArgs.ContainsKey("IsTouch") && Convert.ToBoolean(itm.NamedArgs["IsTouch"]));
            var result = new List<poAction>();
            foreach (var itm in itms) result.Add(Instance.Get<poAction>(itm, appContext));
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TouchFormSetupShow(string domain, string name, poTouchActionSetup setup, out poTouchActionSetup result) {
            result = null;
            var ac = Instance.Get<poSchemaActionAttribute, poAction>(domain, name, appContext);
            // SetupAction is read by reflection, public or not, as a "Domain;Name" string naming
            // the setup dialog action; the split parts become doAct[0] and doAct[1].
            var doAct = Convert.ToString(ac.GetType().GetProperty("SetupAction",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).GetValue(ac, null)).Split(';');

            // The dialog works on the value poSys.CloneObject returns, under the key
            // "ActionSetup", not on the caller's setup object.
            var args = new poFormArgs("ActionSetup", poSys.CloneObject(setup));
            var r = FormShowDialog(doAct[0], doAct[1], args, null);
            // result is set only when the dialog returns true; as makes it null if the output is
            // not a poTouchActionSetup.
            if (r) result = args.OutArgs["ActionSetup"] as poTouchActionSetup;
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TouchActionInvoke(string domain, string name, poTouchActionSetup setup) {
            // Runs without logging and passes setup as the single argument that reaches
            // InvokeCore.
            InvokeNoLog(domain, name, setup);
        }
    }
}
