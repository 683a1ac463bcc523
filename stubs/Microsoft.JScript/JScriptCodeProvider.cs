// Stand-in for Microsoft.JScript.JScriptCodeProvider (the JScript .NET CodeDom compiler, which Mono does not have).
// It compiles the classes of a JScript .NET source into an in-memory assembly: each class becomes a .NET type whose
// functions are .NET methods (object parameters and result, with the script's parameter names). The body of the
// functions runs on the Jint JavaScript interpreter (JScriptRuntime), which sees the source's imported namespaces.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.JScript
{
    public class JScriptCodeProvider : CodeDomProvider
    {
        private static readonly Regex Import = new Regex(@"\bimport\s+(?<ns>[\w$.]+)\s*;");
        private static readonly Regex ClassHead = new Regex(@"\bclass\s+(?<name>[\w$]+)(\s+extends\s+[\w$.]+)?\s*\{");
        private static readonly Regex MethodHead = new Regex(@"\bfunction\s+(?<name>[\w$]+)\s*\(");

        public override string FileExtension
        {
            get { return "js"; }
        }

        [Obsolete]
        public override ICodeGenerator CreateGenerator()
        {
            throw new NotSupportedException();
        }

        [Obsolete]
        public override ICodeCompiler CreateCompiler()
        {
            throw new NotSupportedException();
        }

        public override CompilerResults CompileAssemblyFromSource(CompilerParameters options, params string[] sources)
        {
            CompilerResults results = new CompilerResults(options.TempFiles);
            AssemblyName name = new AssemblyName("JScript" + Guid.NewGuid().ToString("N"));
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Run);
            ModuleBuilder module = assembly.DefineDynamicModule(name.Name);

            foreach (string source in sources)
            {
                Compile(module, source, options, results.Errors);
            }
            if (!results.Errors.HasErrors)
            {
                results.CompiledAssembly = assembly;
            }
            return results;
        }

        private static void Compile(ModuleBuilder module, string source, CompilerParameters options, CompilerErrorCollection errors)
        {
            string mask = JScriptSource.Mask(source);
            List<string> imports = Import.Matches(mask).Cast<Match>().Select(m => source.Substring(m.Groups["ns"].Index, m.Groups["ns"].Length)).ToList();
            List<Assembly> assemblies = LoadReferences(options, imports, errors);

            int index = 0;
            Match head;
            while ((head = ClassHead.Match(mask, index)).Success)
            {
                int open = head.Index + head.Length - 1;
                int close = JScriptSource.FindClose(mask, open);
                if (close < 0)
                {
                    errors.Add(Error(source, open, "Expected '}'"));
                    return;
                }

                // the class body alone, at its place in the source
                StringBuilder js = new StringBuilder(source);
                JScriptSource.Blank(js, 0, open + 1);
                JScriptSource.Blank(js, close, source.Length - close);
                JScriptSource.BlankTypes(js, mask, open + 1, close);
                string code = JScriptSource.WrapEval(js.ToString(), JScriptRuntime.TranslateFunction);
                try
                {
                    JScriptSource.CheckSyntax(code, source);
                }
                catch (JScriptException ex)
                {
                    errors.Add(new CompilerError(string.Empty, ex.Line, ex.Column, "JS1002", ex.Description));
                    return;
                }

                int program = JScriptRuntime.Register(new JScriptProgram(source, code, assemblies, imports));
                DefineClass(module, head.Groups["name"].Value, program, mask, open, close);
                index = close + 1;
            }
            if (index == 0)
            {
                errors.Add(Error(source, 0, "Expected class"));
            }
        }

        private static List<Assembly> LoadReferences(CompilerParameters options, List<string> imports, CompilerErrorCollection errors)
        {
            List<Assembly> assemblies = new List<Assembly> { typeof(object).Assembly };
            foreach (string reference in options.ReferencedAssemblies)
            {
                Assembly assembly = null;
                try
                {
                    assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic &&
                        (string.Equals(a.Location, reference, StringComparison.OrdinalIgnoreCase) ||
                         string.Equals(a.GetName().Name + ".dll", reference, StringComparison.OrdinalIgnoreCase)))
                        ?? (File.Exists(reference) ? Assembly.LoadFrom(reference) : LoadFramework(reference));
                }
                catch (Exception ex)
                {
                    errors.Add(new CompilerError(string.Empty, 0, 0, "JS2004", reference + ": " + ex.Message));
                }
                if (assembly != null && !assemblies.Contains(assembly))
                    assemblies.Add(assembly);
            }
            // an imported namespace also brings in the assembly of that name, where there is one
            foreach (string ns in imports)
            {
                Assembly assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => !a.IsDynamic && a.GetName().Name == ns);
                if (assembly == null)
                {
                    try
                    {
                        assembly = Assembly.Load(ns);
                    }
                    catch (IOException)
                    {
                    }
                }
                if (assembly != null && !assemblies.Contains(assembly))
                    assemblies.Add(assembly);
            }
            return assemblies;
        }

        /// <summary>A framework assembly named by its file name, as "System.Data.dll"</summary>
        private static Assembly LoadFramework(string reference)
        {
            string path = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), reference);
            return File.Exists(path)
                ? Assembly.Load(AssemblyName.GetAssemblyName(path))
                : Assembly.Load(Path.GetFileNameWithoutExtension(reference));
        }

        private static void DefineClass(ModuleBuilder module, string name, int program, string mask, int open, int close)
        {
            TypeBuilder type = module.DefineType(name, TypeAttributes.Public | TypeAttributes.Class);
            type.DefineDefaultConstructor(MethodAttributes.Public);
            MethodInfo invoke = typeof(JScriptRuntime).GetMethod("Invoke");

            int index = open + 1;
            Match head;
            while ((head = MethodHead.Match(mask, index)).Success && head.Index < close)
            {
                int paramsOpen = head.Index + head.Length - 1;
                int paramsClose = JScriptSource.FindClose(mask, paramsOpen);
                string[] parameters = mask.Substring(paramsOpen + 1, paramsClose - paramsOpen - 1)
                    .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => p.Split(':')[0].Trim()).ToArray();

                MethodBuilder method = type.DefineMethod(head.Groups["name"].Value, MethodAttributes.Public, typeof(object),
                    parameters.Select(p => typeof(object)).ToArray());
                ILGenerator il = method.GetILGenerator();
                il.Emit(OpCodes.Ldc_I4, program);
                il.Emit(OpCodes.Ldstr, head.Groups["name"].Value);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldc_I4, parameters.Length);
                il.Emit(OpCodes.Newarr, typeof(object));
                for (int i = 0; i < parameters.Length; i++)
                {
                    method.DefineParameter(i + 1, ParameterAttributes.None, parameters[i]);
                    il.Emit(OpCodes.Dup);
                    il.Emit(OpCodes.Ldc_I4, i);
                    il.Emit(OpCodes.Ldarg, i + 1);
                    il.Emit(OpCodes.Stelem_Ref);
                }
                il.Emit(OpCodes.Call, invoke);
                il.Emit(OpCodes.Ret);

                // the next method follows the body of this one
                int body = mask.IndexOf('{', paramsClose);
                int bodyClose = body < 0 ? -1 : JScriptSource.FindClose(mask, body);
                index = bodyClose < 0 ? close : bodyClose + 1;
            }
            type.CreateType();
        }

        private static CompilerError Error(string source, int position, string text)
        {
            string before = source.Substring(0, position);
            int line = before.Count(c => c == '\n') + 1;
            int column = position - before.LastIndexOf('\n');
            return new CompilerError(string.Empty, line, column, "JS1002", text);
        }
    }
}
