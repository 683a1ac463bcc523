// Stand-in for the JScript .NET runtime (Microsoft.JScript): runs the functions of classes compiled by JScriptCodeProvider
// on the Jint JavaScript interpreter. As under JScript .NET, the script sees the types of the imported namespaces by their
// short names (and the root namespaces by name), script functions and Error objects reach .NET code as Closure and
// ErrorObject, and errors leave as JScriptException with their line in the script text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using Jint;
using Jint.Native;
using Jint.Native.Error;
using Jint.Parser;
using Jint.Runtime;
using Jint.Runtime.Debugger;
using Jint.Runtime.Interop;

namespace Microsoft.JScript
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class JScriptRuntime
    {
        internal const string TranslateFunction = "JScript$Translate";
        private const string ClassSource = "JScript$Class";
        private static readonly List<JScriptProgram> Programs = new List<JScriptProgram>();
        private static readonly Regex Identifier = new Regex(@"(?<![\w$.])[A-Za-z_$][\w$]*");

        internal static int Register(JScriptProgram program)
        {
            lock (Programs)
            {
                Programs.Add(program);
                return Programs.Count - 1;
            }
        }

        /// <summary>Calls a function of a compiled class (called by the compiled methods)</summary>
        public static object Invoke(int program, string function, object thisob, object[] args)
        {
            JScriptProgram compiled;
            lock (Programs)
            {
                compiled = Programs[program];
            }

            string evalSource = null;
            Location statement = null;
            ClrValues values = new ClrValues();
            Engine engine = new Engine(o => o.AllowClr(compiled.Assemblies).AddObjectConverter(values).DebugMode());
            values.Engine = engine;
            engine.ClrTypeConverter = new ScriptTypeConverter(engine);
            engine.Step += (sender, info) =>
            {
                statement = info.CurrentStatement.Location;
                return StepMode.Into;
            };
            engine.SetValue(TranslateFunction, new Func<JsValue, JsValue>(code =>
            {
                if (!code.IsString())
                    return code;
                evalSource = code.AsString();
                string js = JScriptSource.Translate(evalSource);
                DefineNames(engine, compiled, js);
                return js;
            }));
            DefineNames(engine, compiled, compiled.Code);

            try
            {
                engine.Execute(compiled.Code, new ParserOptions { Source = ClassSource });
                return engine.Invoke(function, thisob, args).ToObject();
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                if (ex is JScriptException)
                    ExceptionDispatchInfo.Capture(ex).Throw();

                Location location = engine.GetLastSyntaxNode()?.Location ?? statement;
                string text = location == null || location.Source == ClassSource ? compiled.Source : evalSource;
                int lines = text.Split('\n').Length;
                int line = Math.Max(1, Math.Min(lines, location?.Start.Line ?? 1));
                int column = (location?.Start.Column ?? 0) + 1;
                throw new JScriptException(Describe(ex), line, column, text, ex);
            }
        }

        private static string Describe(Exception ex)
        {
            JavaScriptException js = ex as JavaScriptException;
            if (js == null || !string.IsNullOrEmpty(js.Message))
                return ex.Message;
            return js.Error.IsObject() ? js.Error.AsObject().Get("name").ToString() : js.Error.ToString();
        }

        /// <summary>Defines the imported types and root namespaces the script text names, as JScript .NET's import does</summary>
        private static void DefineNames(Engine engine, JScriptProgram program, string code)
        {
            foreach (string name in Identifier.Matches(code).Cast<Match>().Select(m => m.Value).Distinct())
            {
                if (engine.Global.HasProperty(name))
                    continue;
                Type type;
                if (program.Types.TryGetValue(name, out type))
                    engine.SetValue(name, TypeReference.CreateTypeReference(engine, type));
                else if (program.Namespaces.Contains(name))
                    engine.SetValue(name, new NamespaceReference(engine, name));
            }
        }

        /// <summary>.NET values the script gets: DateTime stays a .NET DateTime, as under JScript .NET</summary>
        private class ClrValues : IObjectConverter
        {
            public Engine Engine;

            public bool TryConvert(object value, out JsValue result)
            {
                result = value is DateTime ? new ObjectWrapper(Engine, value) : null;
                return value is DateTime;
            }
        }

        /// <summary>Jint's conversions, and script functions and Error objects as JScript .NET hands them to .NET code</summary>
        private class ScriptTypeConverter : DefaultTypeConverter
        {
            private readonly Engine _engine;

            public ScriptTypeConverter(Engine engine) : base(engine)
            {
                _engine = engine;
            }

            public override object Convert(object value, Type type, IFormatProvider formatProvider)
            {
                object result;
                return TryConvertScriptObject(value, type, out result) ? result : base.Convert(value, type, formatProvider);
            }

            public override bool TryConvert(object value, Type type, IFormatProvider formatProvider, out object converted)
            {
                return TryConvertScriptObject(value, type, out converted) || base.TryConvert(value, type, formatProvider, out converted);
            }

            private bool TryConvertScriptObject(object value, Type type, out object result)
            {
                result = null;
                ErrorInstance error = value as ErrorInstance;
                if (error != null && type.IsAssignableFrom(typeof(ErrorObject)))
                {
                    result = new ErrorObject(error.Get("name").ToString(), error.Get("message").ToString());
                    return true;
                }
                Func<JsValue, JsValue[], JsValue> function = value as Func<JsValue, JsValue[], JsValue>;
                if (function != null && type == typeof(Closure))
                {
                    result = new Closure((thisob, args) =>
                        function(JsValue.FromObject(_engine, thisob), args.Select(a => JsValue.FromObject(_engine, a)).ToArray()).ToObject());
                    return true;
                }
                return false;
            }
        }
    }

    /// <summary>A compiled class: its source, its JavaScript and what its imports make visible</summary>
    internal class JScriptProgram
    {
        public JScriptProgram(string source, string code, List<Assembly> assemblies, List<string> imports)
        {
            Source = source;
            Code = code;
            Assemblies = assemblies.ToArray();
            Types = new Dictionary<string, Type>();
            foreach (string ns in imports)
            {
                foreach (Assembly assembly in Assemblies)
                {
                    foreach (Type type in ExportedTypes(assembly).Where(t => t.Namespace == ns && !t.IsNested && !t.Name.Contains('`')))
                    {
                        if (!Types.ContainsKey(type.Name))
                            Types.Add(type.Name, type);
                    }
                }
            }
            Namespaces = new HashSet<string>(imports.Select(ns => ns.Split('.')[0]));
        }

        public string Source { get; private set; }
        public string Code { get; private set; }
        public Assembly[] Assemblies { get; private set; }
        public Dictionary<string, Type> Types { get; private set; }
        public HashSet<string> Namespaces { get; private set; }

        private static IEnumerable<Type> ExportedTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetExportedTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null && t.IsPublic);
            }
        }
    }
}
