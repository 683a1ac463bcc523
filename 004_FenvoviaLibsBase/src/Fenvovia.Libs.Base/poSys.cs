using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// General helper of the framework: null checks, ids, strings, SQL text, threads, serialization, logging, directories.
    /// The other members are in the poSys.*.cs files beside this one.
    /// </summary>
    public partial class poSys
    {
        public const string EmptyGUID = "00000000-0000-0000-0000-000000000000";

        private static readonly object guidLock = new object();
        private static long lastGuidTicks;
        private static readonly RandomNumberGenerator random = RandomNumberGenerator.Create();

        private poSys()
        {
        }

        #region Null, equality, compare

        /// <summary>
        /// True for null, DBNull and the empty string
        /// </summary>
        public static bool IsNull(object value)
        {
            return value == null || value is DBNull || (value is string && ((string)value).Length == 0);
        }

        /// <summary>
        /// Value equality: null values are equal to each other, numbers are compared by value whatever their type
        /// </summary>
        public static bool IsEquals(object value1, object value2)
        {
            bool null1 = IsNull(value1);
            bool null2 = IsNull(value2);
            if (null1 || null2)
            {
                return null1 && null2;
            }
            if (value1.Equals(value2))
            {
                return true;
            }
            if (IsNumber(value1) && IsNumber(value2))
            {
                if (value1 is double || value1 is float || value2 is double || value2 is float)
                {
                    return Convert.ToDouble(value1) == Convert.ToDouble(value2);
                }
                return Convert.ToDecimal(value1) == Convert.ToDecimal(value2);
            }
            if (value1 is byte[] && value2 is byte[])
            {
                return ((byte[])value1).SequenceEqual((byte[])value2);
            }
            if (value1 is Guid || value2 is Guid)
            {
                return string.Equals(value1.ToString(), value2.ToString(), StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Compares the text of two values ignoring case
        /// </summary>
        public static bool Compare(object value1, object value2)
        {
            return string.Compare(Convert.ToString(value1), Convert.ToString(value2), StringComparison.OrdinalIgnoreCase) == 0;
        }

        public static string ConvertToStringOrNull(object value)
        {
            return IsNull(value) ? null : Convert.ToString(value);
        }

        #endregion

        #region Ids and unique strings

        /// <summary>
        /// New guid whose text sorts in creation order (time first, then random)
        /// </summary>
        public static string SequentialGuid()
        {
            long ticks;
            lock (guidLock)
            {
                ticks = DateTime.UtcNow.Ticks;
                if (ticks <= lastGuidTicks)
                {
                    ticks = lastGuidTicks + 1;
                }
                lastGuidTicks = ticks;
            }
            string t = ticks.ToString("x16");
            string r = BitConverter.ToString(Guid.NewGuid().ToByteArray(), 0, 8).Replace("-", "").ToLowerInvariant();
            return t.Substring(0, 8) + "-" + t.Substring(8, 4) + "-" + t.Substring(12, 4) + "-" + r.Substring(0, 4) + "-" + r.Substring(4);
        }

        public static string GuidToString()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Random string of 10 letters and digits, starting with a letter (usable as SQL parameter or alias)
        /// </summary>
        public static string UniqueString10()
        {
            return UniqueString(10);
        }

        public static string UniqueString24()
        {
            return UniqueString(24);
        }

        private static string UniqueString(int length)
        {
            const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
            byte[] bytes = new byte[length];
            lock (random)
            {
                random.GetBytes(bytes);
            }
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                sb.Append(chars[bytes[i] % (i == 0 ? 26 : chars.Length)]);
            }
            return sb.ToString();
        }

        public static string ObjectUniqueName(object obj)
        {
            Interfaces.IpoUniqueName un = obj as Interfaces.IpoUniqueName;
            return un != null ? un.UniqueName : TypeFullNameToUniqueName(obj.GetType());
        }

        /// <summary>
        /// Full name of a type without assembly versions (generic arguments by their unique names)
        /// </summary>
        public static string TypeFullNameToUniqueName(Type t)
        {
            if (!t.IsGenericType || t.IsGenericTypeDefinition)
            {
                return t.FullName ?? t.Name;
            }
            return t.GetGenericTypeDefinition().FullName + "[" + string.Join(",", t.GetGenericArguments().Select(TypeFullNameToUniqueName)) + "]";
        }

        public static string MD5HashFromString(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty))).Replace("-", "").ToLowerInvariant();
            }
        }

        #endregion

        #region Strings and SQL text

        public static string SplitPascalCaseString(string text)
        {
            return IsNull(text) ? text : Regex.Replace(text, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// True when the text holds a wildcard typed by the user (* or %)
        /// </summary>
        public static bool DbContainsWildcard(string value)
        {
            return value != null && (value.IndexOf('*') >= 0 || value.IndexOf('%') >= 0);
        }

        /// <summary>
        /// User wildcards to SQL LIKE wildcards (* to %)
        /// </summary>
        public static string DbFixWildcards(string value)
        {
            return value == null ? null : value.Replace('*', '%');
        }

        /// <summary>
        /// Text to a LIKE pattern. mode 1: contains, 2: begins with, 3: ends with.
        /// Text that has its own wildcards keeps them.
        /// </summary>
        public static string DbFixStringToLike(string value, short mode = 1)
        {
            value = value ?? string.Empty;
            if (DbContainsWildcard(value))
            {
                return DbFixWildcards(value);
            }
            switch (mode)
            {
                case 2:
                    return value + "%";
                case 3:
                    return "%" + value;
                default:
                    return "%" + value + "%";
            }
        }

        /// <summary>
        /// Suffix of the alias of a CASE column that shows the text of a field
        /// </summary>
        public static string SqlCaseFieldConst()
        {
            return "_CASE";
        }

        public static string SqlCaseColumnName(string fieldName)
        {
            return fieldName + SqlCaseFieldConst();
        }

        public static bool SQLIsCaseColumnName(string fieldName)
        {
            return fieldName != null && fieldName.Length > SqlCaseFieldConst().Length && fieldName.EndsWith(SqlCaseFieldConst(), StringComparison.OrdinalIgnoreCase);
        }

        public static string GetYesStr()
        {
            return "Yes";
        }

        public static string GetNoStr()
        {
            return "No";
        }

        public static string GetDefaultYesNoStr()
        {
            return "Default";
        }

        public static string GetUnknownYesNoStr()
        {
            return "Unknown";
        }

        /// <summary>
        /// Rounds half away from zero; decimals is kept within 0..28
        /// </summary>
        public static decimal DecimalRound(decimal value, short decimals)
        {
            return Math.Round(value, Math.Max(0, Math.Min(28, (int)decimals)), MidpointRounding.AwayFromZero);
        }

        #endregion

        #region Process and environment

        /// <summary>
        /// False inside a designer
        /// </summary>
        public static bool RunTime
        {
            get { return LicenseManager.UsageMode != LicenseUsageMode.Designtime; }
        }

        public static bool DebuggerIsAttached
        {
            get { return Debugger.IsAttached; }
        }

        public static string CurrentUserName
        {
            get { return Environment.UserName; }
        }

        /// <summary>
        /// Build date of the framework library
        /// </summary>
        public static DateTime FrameworkVersionDate
        {
            get { return System.IO.File.GetLastWriteTimeUtc(typeof(poSys).Assembly.Location).Date; }
        }

        public static void DoNothing()
        {
        }

        /// <summary>
        /// Setting from the application configuration, else from the environment, else the default
        /// </summary>
        private static string Setting(string appSettingKey, string environmentVariable, string defaultValue)
        {
            string value = ConfigurationManager.AppSettings[appSettingKey];
            if (string.IsNullOrWhiteSpace(value))
            {
                value = Environment.GetEnvironmentVariable(environmentVariable);
            }
            return string.IsNullOrWhiteSpace(value) ? defaultValue : value;
        }

        #endregion
    }
}
