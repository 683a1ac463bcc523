/*
 * Lets a script open dialogs described by its own named elements. One kind is an input-parameter
 * form whose output values are written back into the caller's dictionary, and the other is a
 * results grid bound to a DataSet. The running poScript comes from the named arguments at
 * construction. Each call finds the element by name, checks its form type, runs the local-only
 * guard and builds poFormArgs through FormShowDialogCoreFunction. It then creates a form from
 * IpoFormsFactory under domain Fenvovia, shows it, and disposes it once the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvovia.Libs.Base.Interfaces;
using System.Data;
using Fenvovia.Libs.Base.Script.Engine;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scElementsForm
    {
        private IpoAppContext AppContext;
        private poScript Script;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal scElementsForm(IpoAppContext appContext, Dictionary<String, Object> namedArgs)
        {
            AppContext = appContext;
            // The dictionary must hold a poScript under this key. A missing key makes the indexer
            // throw, and a value of another type fails the cast.
            Script = (poScript)namedArgs["@@Script"];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scFormArgsResult FormShowDialog(String name, scFormArgs formArgs, scDictionary inArgs)
        {
            scFormArgsResult result = new scFormArgsResult();
            // The match ignores case, and with duplicate names the first element wins. Lookup and
            // the type check run before the guard, so a bad name or wrong form type is reported
            // even in server or async contexts.
            poScriptElement scriptElement = Script.Elements.FirstOrDefault(p => String.Compare(p.Name, name, true) == 0);
            if (scriptElement == null)
                throw new poException(poExceptionType.System, String.Format("AQANAAoKTm90IGZvdW5kIChOYW1lID0ge30p", name));
            if (scriptElement.FormType != poScriptFormType.InputParameters)
                throw new poException(poExceptionType.System, String.Format("AQAeAC0KQSBzY3JpcHQgZWxlbWVudCB7fSBpcyBub3QgYSBmb3JtLg==", name));

            EnsureLocal();

            // The entries in inArgs become the base arguments for the form, and entries in
            // formArgs override them wherever a key is shared.
            Fenvovia.Libs.Base.Interfaces.poFormArgs pfArgs = FormShowDialogCoreFunction(scriptElement, formArgs, inArgs);
            using (IpoForm form = AppContext.GetService<IpoFormsFactory>().Create("Fenvovia", "ScriptForm", pfArgs))
            {
                // Out arguments are merged only when ShowDialog returns true. Otherwise result.OK
                // keeps its default and inArgs is left unchanged.
                if (form.ShowDialog())
                {
                    foreach (KeyValuePair<String, Object> item in form.Args.OutArgs)
                    {
                        // Existing keys are overwritten and new ones added, so inArgs {A=1} with
                        // out args {A=2,B=3} ends as {A=2,B=3}. This means inArgs must be non-null
                        // whenever the dialog returns true.
                        if (!inArgs.ContainsKey(item.Key))
                            inArgs.Add(item.Key, item.Value);
                        else
                            inArgs[item.Key] = item.Value;
                    }
                    result.OK = true;
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResultsShowDialog(String name, scFormArgs formArgs, DataSet ds)
        {
            // The dialog outcome is discarded here, while ResultsShowDialogWithResult passes true
            // and returns that outcome.
            FormShowDialogResultsCore(name, formArgs, ds, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scFormArgsResult ResultsShowDialogWithResult(String name, scFormArgs formArgs, DataSet ds)
        {
            return new scFormArgsResult()
            {
                OK = FormShowDialogResultsCore(name, formArgs, ds, true)
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Boolean FormShowDialogResultsCore(String name, scFormArgs formArgs, DataSet ds, Boolean withResult)
        {
            poScriptElement scriptElement = Script.Elements.FirstOrDefault(p => String.Compare(p.Name, name, true) == 0);
            if (scriptElement == null)
                throw new poException(poExceptionType.System, String.Format("AQANAAoKTm90IGZvdW5kIChOYW1lID0ge30p", name));
            if (scriptElement.FormType != poScriptFormType.ResultsGrid)
                throw new poException(poExceptionType.System, String.Format("AQAeAC0KQSBzY3JpcHQgZWxlbWVudCB7fSBpcyBub3QgYSBmb3JtLg==", name));

            EnsureLocal();

            poFormArgs pfArgs = FormShowDialogCoreFunction(scriptElement, formArgs, null);
            // These are indexer assignments, so both entries replace any same-named keys that
            // formArgs supplied.
            pfArgs.InArgs["ScriptData"] = ds;
            // withResult is handed to the form under GetResult, and the value returned below is
            // ShowDialog's result either way.
            pfArgs.InArgs["GetResult"] = withResult;
            using (IpoForm form = AppContext.GetService<IpoFormsFactory>().Create("Fenvovia", "ScriptResultsGrid", pfArgs))
            {
                return form.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureLocal()
        {
            if (AppContext.IsServer || AppContext.IsAsync)
                throw new poException(poExceptionType.System, "AQACcwwAACoAAABMAG8AYwBhAGwAIABmAG8AcgBtAHMAIABvAG4AbAB5AAAA");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Fenvovia.Libs.Base.Interfaces.poFormArgs FormShowDialogCoreFunction(poScriptElement scriptElement, scFormArgs formArgs, scDictionary inArgs)
        {
            poFormArgs pfArgs = new poFormArgs();
            // Set before the merges, so a ScriptElement key in formArgs would replace it during
            // the overwrite loop.
            pfArgs.InArgs["ScriptElement"] = scriptElement;
            if (inArgs != null)
            {
                // inArgs is copied first with plain Add, then formArgs is layered on with
                // overwrite, so formArgs wins on shared keys: inArgs {X=1} plus formArgs {X=2}
                // gives X=2.
                foreach (KeyValuePair<string, object> arg in inArgs)
                {
                    pfArgs.InArgs.Add(arg.Key, arg.Value);
                }
            }
            // A null formArgs is allowed and simply adds nothing.
            if (formArgs != null)
            {
                foreach (KeyValuePair<string, object> arg in formArgs.InArgs)
                {
                    if (pfArgs.InArgs.ContainsKey(arg.Key))
                        pfArgs.InArgs[arg.Key] = arg.Value;
                    else
                        pfArgs.InArgs.Add(arg.Key, arg.Value);
                }
            }
            return pfArgs;
        }
    }
}
