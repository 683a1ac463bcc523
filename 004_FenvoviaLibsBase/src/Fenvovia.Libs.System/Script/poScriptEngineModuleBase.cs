/*
 * Builds an in-memory JScript Evaluator class from a registry of script variable types, compiles
 * it, and prepares the argument array for calling its functions. The constructor creates the
 * registry and runs the virtual Init to register the default types. RegisterUIVariables,
 * AddVariable and AddSnippet add more entries, and the schema application can add its own through
 * InitScriptEngine or IpoAppContextInit.Init. CompiledJScriptType turns each named entry into a
 * function parameter and a script local. GetExtItemsEvaluatorParams later maps those parameters
 * back to entries, creates instances and initializes them with a shared variables dictionary.
 */
using Fenvovia.Libs.Base.Script.Engine;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script.Wrappers;
using Fenvovia.Libs.Base.Script.FileProviders;
using Fenvovia.Libs.Base.Script.Classes;


namespace Fenvovia.Libs.Base.Script
{
    public abstract partial class poScriptEngineModuleBase: IpoAppContextInit
    {
        protected internal abstract string UniqueID { get; }

        /// <summary>
        /// A named code snippet; AddSnippet stores it and GetExtSnippets hands back the list.
        /// </summary>
        public class scSnippetItem
        {
            public string Name { get; set; }
            public string Code { get; set; }
        }
        /// <summary>
        /// One registered type. An entry with a Name becomes an evaluator parameter and script
        /// variable, while an entry with a null Name only adds an assembly reference and an import.
        /// A non-blank VariableKey is passed as the constructor argument.
        /// </summary>
        public class scExtItem
        {
            public string Name { get; set; }
            public Type VariableType { get; set; }
            public string Description { get; set; }
            public string ShortName { get; set; }
            public string VariableDescription { get; set; }
            public string VariableKey { get; set; }
        }

        /// <summary>
        /// List order is parameter order, because the generated function signatures follow it.
        /// </summary>
        List<scExtItem> extVariables;
        List<scSnippetItem> extSnippets;

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual string JScriptCode()
        {
            // Template placeholders: #$00004$# becomes import lines, #$00001$# the leading
            // parameters and #$00002$# the local assignments. Each function's last parameter,
            // expr, is filled from promptValue in GetExtItemsEvaluatorParams. This template
            // contains no #$00003$#, so that replacement leaves it unchanged.
            return @"
#$00004$#

 
class Evaluator
{



       function x$$$Func(#$00001$#expr) : Object 
    {        
 
        #$00002$#
        return eval(expr); 
       
    }

 
     function x$$$Eval(#$00001$#expr) : Object 
    { 
        #$00002$#
        return eval(expr); 
    }


}";
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public poScriptEngineModuleBase()
        {
            // Both lists must exist before Init runs, since AddVariable adds to extVariables
            // directly. An override of Init runs before the derived constructor's own body.
            extVariables = new List<scExtItem>();
            extSnippets = new List<scSnippetItem>();
            Init();
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public Assembly CompiledJScriptType()
        {
            using (CodeDomProvider DomProvider = new Microsoft.JScript.JScriptCodeProvider())
            {
                CompilerParameters totalParams = new CompilerParameters();
                totalParams.GenerateInMemory = true;
                totalParams.IncludeDebugInformation = false;
                totalParams.ReferencedAssemblies.Add("System.dll");
                totalParams.ReferencedAssemblies.Add("System.Data.dll");
                // References the assembly that holds the script wrapper types so the compiled code
                // can resolve them.
                totalParams.ReferencedAssemblies.Add(typeof(poScriptEngineException).Assembly.Location);

                List<scExtItem> renderVariables = extVariables;
                foreach (scExtItem extItem in renderVariables)
                {
                    // Checks every entry, including unnamed ones, and compares paths
                    // case-insensitively. An assembly is added only if it was loaded from under
                    // the application base directory and is not already listed. A type loaded from
                    // anywhere else adds no reference.
                    if (extItem.VariableType.Assembly.Location.ToUpper().StartsWith(AppDomain.CurrentDomain.BaseDirectory.ToUpper()) && totalParams.ReferencedAssemblies.IndexOf(extItem.VariableType.Assembly.Location) == -1)
                    {
                        totalParams.ReferencedAssemblies.Add(extItem.VariableType.Assembly.Location);
                    }
                }
                // From here on only named entries shape the generated code.
                renderVariables = renderVariables.Where(p => p.Name != null).ToList();
                string allCode = JScriptCode();
                

                string evaluatorVariableDefinition = string.Empty;
                foreach (scExtItem extItem in renderVariables)
                {
                    // With sc$Context and sc$Db registered this builds "sc$Contexta, sc$Dba, ".
                    // The trailing ", " is needed because expr follows, giving
                    // x$$$Func(sc$Contexta, sc$Dba, expr).
                    evaluatorVariableDefinition += string.Format("{0}a, ", extItem.Name);
                }

                allCode = allCode.Replace("#$00001$#", evaluatorVariableDefinition);


                evaluatorVariableDefinition = string.Empty;
                foreach (scExtItem extItem in renderVariables)
                {
                    evaluatorVariableDefinition +=
                        !String.IsNullOrEmpty(evaluatorVariableDefinition)
                            ? Environment.NewLine
                            : string.Empty;
                    // Produces lines such as "var sc$Context = sc$Contexta;", so evaluated
                    // expressions can use the registered name without the suffix.
                    evaluatorVariableDefinition += string.Format("var {0} = {1}a;", extItem.Name, extItem.Name);

                }
                allCode = allCode.Replace("#$00002$#", evaluatorVariableDefinition);

                evaluatorVariableDefinition = string.Empty;
                foreach (scExtItem extItem in renderVariables)
                {
                    evaluatorVariableDefinition +=
                        !String.IsNullOrEmpty(evaluatorVariableDefinition)
                            ? ","
                            : string.Empty;
                    // Comma-joined names with no spaces, e.g. "sc$Context,sc$Db".
                    evaluatorVariableDefinition += string.Format("{0}", extItem.Name);

                }

                allCode = allCode.Replace("#$00003$#", evaluatorVariableDefinition);


                evaluatorVariableDefinition = string.Empty;
                // Starts with three fixed namespaces. Each registered type's namespace, from named
                // and unnamed entries alike, is added once.
                List<string> usings = new List<string>(new[] { "System", "System.Data", "Reeb.SqlOM" });

                foreach (scExtItem extItem in extVariables)
                {
                    if (!usings.Contains(extItem.VariableType.Namespace))
                    {
                        usings.Add(extItem.VariableType.Namespace);
                    }
                }
                // The list starts with three entries, so this test always passes.
                if (usings.Count > 0)
                {
                    foreach (string nspace in usings)
                    {
                        evaluatorVariableDefinition +=
                            !String.IsNullOrEmpty(evaluatorVariableDefinition)
                                ? Environment.NewLine
                                : string.Empty;
                        evaluatorVariableDefinition += string.Format("import {0};", nspace);
                    }
                }
                allCode = allCode.Replace("#$00004$#", evaluatorVariableDefinition);

                // Any compile error stops the method with an exception, so callers never receive a
                // partly built assembly.
                CompilerResults resultsAll = DomProvider.CompileAssemblyFromSource(totalParams, allCode);

                if (resultsAll.Errors.HasErrors)
                {
                    StringBuilder sb = new StringBuilder();

                    // Reports at most the first ten errors, one "Line n: text" line each. The
                    // outer poException carries these details and the inner
                    // poScriptEngineException carries the generic message.
                    int loops = Math.Min(10, resultsAll.Errors.Count);

                    for (int i = 0; i < loops; i++)
                    {
                        CompilerError err = resultsAll.Errors[i];

                        sb.AppendLine($"Line {err.Line}: {err.ErrorText}");
                    }
                    poScriptEngineException ee = new poScriptEngineException(poExceptionType.System, "Compiler Errors occurred.", null);
                
                    throw new poException(poExceptionType.System, sb.ToString(), ee);
                }
                // The assembly exists only in memory because GenerateInMemory is set.
                return resultsAll.CompiledAssembly;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Init()
        {
            // sc$Context carries the key "AppContext", so GetExtItemsEvaluatorParams constructs
            // scScriptContext with that string.
            AddVariable("sc$Context", typeof(scScriptContext), "Context", "Context", "AppContext");
            AddVariable("sc$Db", typeof(scDb), "Database", "Database");

            // These unnamed entries get no parameter; they contribute references and imports and
            // appear in GetExtItems with their descriptions.
            AddVariable(null, typeof(scDbCommandArgs), null, "Command Args");
            AddVariable(null, typeof(DataSet), null, "DataSet");
            AddVariable(null, typeof(DataTable), null, "DataTable");
            AddVariable(null, typeof(DataRow), null, "DataRow");
            AddVariable(null, typeof(scDictionary), null, "Dictionary<string, object>");
            AddVariable(null, typeof(scList), null, "List<object>");
            AddVariable(null, typeof(scListString), null, "List<string>");
            AddVariable(null, typeof(scDataObjectsFactory), null, "DataObjects Factory");
            AddVariable(null, typeof(scFileTextProvider), null, "File Text Provider");
            AddVariable(null, typeof(scFileXmlProvider), null, "File Xml Provider");
            AddVariable(null, typeof(scProxyDataReader), null, "Proxy Data Reader");
            AddVariable(null, typeof(scFileExcelProvider), null, "File Excel Provider");
        }
        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        protected void RegisterUIVariables()
        {
            // Adds sc$UI as a named variable plus unnamed UI-related types; a subclass calls this
            // when it needs them.
            AddVariable("sc$UI", typeof(scUI), "UI", "UI");
            AddVariable(null, typeof(scDialogs), null, "Dialogs");
            AddVariable(null, typeof(scReports), null, "Reports");
            AddVariable(null, typeof(scFormArgs), null, "Form Args");
            AddVariable(null, typeof(Helpers.poDialogRes), null, "Dialog Result");
            AddVariable(null, typeof(scDialogComplexResult), null, "Dialog Complex Result");
            AddVariable(null, typeof(scForm), null, "Form");
            AddVariable(null, typeof(scFormsFactory), null, "Forms Factory");
            AddVariable(null, typeof(scActionsFactory), null, "Actions Factory");
            AddVariable(null, typeof(scElementsForm), null, "Elements Form");
            AddVariable(null, typeof(scFormArgsResult), null, "Elements Form Dialog Result");
            AddVariable(null, typeof(scActionLogger), null, "Action Logger");
            AddVariable(null, typeof(scFileMode), null, "FileTextProvider FileMode");
            AddVariable(null, typeof(scExcelColumnAlignment), null, "Excel Column Alignment");

        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void AddVariable(string name, Type variableType, string variableDescription, string description, string variableKey = null)
        {
            // ShortName is taken from variableType.Name, so a null type fails here. Duplicate
            // names are not checked and would produce duplicate parameters in the generated
            // functions.
            extVariables.Add(new scExtItem
            { Name = name, VariableType = variableType, Description = description, ShortName = variableType.Name, VariableDescription = variableDescription, VariableKey = variableKey });
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSnippet(string name, string code)
        {
            // Snippets are only stored here; nothing in this class compiles them.
            extSnippets.Add(new scSnippetItem
                { Name = name, Code = code });
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitScriptEngine(IpoAppContext appContext)
        {
            // Lets the schema application register its own variables on this module; the interface
            // Init below makes the same call.
            appContext.SchemaApplication.ScriptAddVariables(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public List<scExtItem> GetExtItems()
        {
            // Returns the live list, so changes by callers affect later compiles and parameter
            // mapping.
            return extVariables;
        }

        [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
        public List<scSnippetItem> GetExtSnippets()
        {
            return extSnippets;
        }

        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            appContext.SchemaApplication.ScriptAddVariables(this);
        }

        /// <summary>
        /// mi is expected to be one of the compiled Evaluator functions. Its last parameter
        /// receives promptValue and the others receive created script objects.
        /// </summary>
        internal object[] GetExtItemsEvaluatorParams(MethodInfo mi, IpoAppContext appContext, Dictionary<string, object> variables, string promptValue)
        {
            // Overwrites any existing AppContext entry in the dictionary that is shared with every
            // initialized object.
            variables["AppContext"] = appContext;
            ParameterInfo[] margs = mi.GetParameters();
            object[] methodParams = new object[margs.Length];

            // Requires mi to have at least one parameter, since the last slot is written without a
            // check.
            methodParams[methodParams.Length - 1] = promptValue;

            scExtItem[] extItemsAll = extVariables.Where(p => p.Name != null).ToArray();


            for (int i = 0; i < margs.Length - 1; i++)
            {
                // Drops the last character of the parameter name, so "sc$Contexta" matches
                // "sc$Context". A parameter with no matching entry is left null.
                scExtItem sePair = extItemsAll.FirstOrDefault(p => p.Name == margs[i].Name.Substring(0, margs[i].Name.Length - 1));
                if (sePair != null)
                {
                    if (string.IsNullOrWhiteSpace(sePair.VariableKey))
                    {
                        // A blank key selects the parameterless constructor; otherwise the key
                        // string is passed to a one-argument constructor.
                        methodParams[i] = Activator.CreateInstance(sePair.VariableType);

                    }
                    else
                    {
                        methodParams[i] = Activator.CreateInstance(sePair.VariableType, sePair.VariableKey);

                    }
                    ((scScriptObject)methodParams[i]).Init(appContext, sePair.Name, variables);
                }
            }
            return methodParams;
        }


    }
}
