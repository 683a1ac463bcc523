using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: type loading, object creation with an application context, extension calls, context data
    /// </summary>
    public partial class poSys
    {
        private static readonly Dictionary<string, Type> loadedTypes = new Dictionary<string, Type>();

        #region Types and objects

        /// <summary>
        /// Type by assembly and class name; the assembly is taken from the loaded ones, else loaded by name,
        /// else from the application folder (or its bin folder)
        /// </summary>
        public static Type LoadType(string assemblyName, string className)
        {
            string key = assemblyName + "|" + className;
            lock (loadedTypes)
            {
                Type t;
                if (!loadedTypes.TryGetValue(key, out t))
                {
                    t = LoadAssembly(assemblyName).GetType(className, true);
                    loadedTypes[key] = t;
                }
                return t;
            }
        }

        private static Assembly LoadAssembly(string assemblyName)
        {
            Assembly asm = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(p => string.Equals(p.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase));
            if (asm != null)
            {
                return asm;
            }
            foreach (string dir in new[] { AppDomain.CurrentDomain.BaseDirectory, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "bin") })
            {
                string file = Path.Combine(dir, assemblyName + ".dll");
                if (File.Exists(file))
                {
                    return Assembly.LoadFrom(file);
                }
            }
            return Assembly.Load(assemblyName);
        }

        /// <summary>
        /// Creates an object (also through a non-public constructor) and, when it is an IpoAppContextInit, initializes it with the context
        /// </summary>
        public static object Create(Type t, IpoAppContext appContext)
        {
            object obj = Activator.CreateInstance(t, true);
            IpoAppContextInit init = obj as IpoAppContextInit;
            if (init != null)
            {
                init.Init(appContext);
            }
            return obj;
        }

        public static T Create<T>(IpoAppContext appContext)
        {
            return (T)Create(typeof(T), appContext);
        }

        public static T Create<T>(Type t, IpoAppContext appContext)
        {
            return (T)Create(t, appContext);
        }

        public static T Create<T>(string assemblyName, string className, IpoAppContext appContext)
        {
            return (T)Create(LoadType(assemblyName, className), appContext);
        }

        /// <summary>
        /// Calls extension code; nothing is called while the context has no schema application
        /// </summary>
        public static void ExtensionCall(IpoAppContext appContext, Action action)
        {
            if (appContext == null || appContext.SchemaApplication == null)
            {
                return;
            }
            action();
        }

        public static void ExtensionCall(Action action)
        {
            action();
        }

        #endregion

        #region Context data

        /// <summary>
        /// Connection string of the context's database alias, from the application's connectionStrings
        /// </summary>
        public static string GetConnectionString(IpoAppContext appContext)
        {
            string alias = appContext.Info.DatabaseAlias;
            ConnectionStringSettings settings = string.IsNullOrEmpty(alias) ? null : ConfigurationManager.ConnectionStrings[alias];
            return settings == null ? null : settings.ConnectionString;
        }

        /// <summary>
        /// Value of a key in a mapping domain (table poMappings: poDomain, poKey, poValue, poType as
        /// poSystemParams.poMappingFieldType: 0 string, 1 integer, 2 decimal, 3 date). Throws when the key is not mapped.
        /// </summary>
        public static object GetMappingValue(IpoAppContext appContext, string domain, object keyValue)
        {
            object value;
            if (!ReadMappingValue(appContext, domain, keyValue, out value))
            {
                throw new KeyNotFoundException(string.Format("No mapping for '{0}' in domain '{1}'", keyValue, domain));
            }
            return value;
        }

        public static object TryGetMappingValue(IpoAppContext appContext, string domain, object keyValue)
        {
            return TryGetMappingValueWithDefault(appContext, domain, keyValue, null);
        }

        public static object TryGetMappingValueWithDefault(IpoAppContext appContext, string domain, object keyValue, object defaultValue)
        {
            object value;
            return ReadMappingValue(appContext, domain, keyValue, out value) ? value : defaultValue;
        }

        private static bool ReadMappingValue(IpoAppContext appContext, string domain, object keyValue, out object value)
        {
            value = null;
            poDbCommandArgs args = new poDbCommandArgs("@domain", domain);
            args.Add("@key", Convert.ToString(keyValue, System.Globalization.CultureInfo.InvariantCulture));
            using (DataSet ds = appContext.Db.ExecuteResultSet("select povalue, potype from pomappings where podomain=@domain and pokey=@key", args))
            {
                if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                DataRow row = ds.Tables[0].Rows[0];
                string text = ConvertToStringOrNull(row[0]);
                if (text == null)
                {
                    return true;
                }
                switch (IsNull(row[1]) ? 0 : Convert.ToInt32(row[1]))
                {
                    case 1:
                        value = Convert.ToInt64(text, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case 2:
                        value = Convert.ToDecimal(text, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    case 3:
                        value = Convert.ToDateTime(text, System.Globalization.CultureInfo.InvariantCulture);
                        break;
                    default:
                        value = text;
                        break;
                }
                return true;
            }
        }

        #endregion
    }
}
