/*
 * Keeps a list of messages of three kinds (Exception, Warning, Info), numbering each kind
 * separately in the order the messages were added. It can be attached to a thrown exception and
 * found again later: Validate throws a poException that carries the logger in its Data, and
 * GetFromException searches an exception chain for that entry. Merge folds in another logger or an
 * exception's messages and skips items that are already present.
 */
using Fenvovia.Libs.Base.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base
{
    [Serializable]
    public partial class poActionLogger : List<poActionLoggerItem>
    {
        /// <summary>
        /// Excluded from serialization and exposed inside the assembly through _TempObjects.
        /// </summary>
        [NonSerialized]
        Dictionary<string, object> _tempObjects;
        public poActionLogger()
        {
            _tempObjects = new Dictionary<string, object>();
            _tempObjects = new Dictionary<string, object>();
        }

        /// <summary>
        /// Used by Merge for cloned items, and overwrites the clone's Order so it continues this
        /// logger's sequence for its kind; for example, with Warnings at Order 1 and 2 a merged
        /// warning becomes 3, while a first Info gets 1.
        /// </summary>
        void AddMessage(poActionLoggerItem item)
        {
            if (item == null) return;
            int order = 1;
            if (Count > 0)
            {
                var listEx = FindAll(p => p.Kind == item.Kind);
                if (listEx.Any())
                    order = listEx.Max(p => p.Order) + 1;
            }
            item.Order = order;
            Add(item);
        }

        /// <summary>
        /// Null or empty messages are dropped without notice; Order is computed per kind as in the
        /// private overload.
        /// </summary>
        public void AddMessage(poActionLoggerItemKind kind, string message, string signature)
        {
            if (string.IsNullOrEmpty(message)) return;
            int order = 1;
            if (Count > 0)
            {
                var listEx = FindAll(p => p.Kind == kind);
                if (listEx.Any())
                    order = listEx.Max(p => p.Order) + 1;
            }
            Add(new poActionLoggerItem() { Kind = kind, Message = message, Singature = signature, Order = order });
        }

        public void AddError(string message, string signature)
        {
            AddMessage(poActionLoggerItemKind.Exception, message, signature);
        }

        public void AddWarning(string message, string signature)
        {
            AddMessage(poActionLoggerItemKind.Warning, message, signature);
        }

        public void AddInfo(string message, string signature)
        {
            AddMessage(poActionLoggerItemKind.Info, message, signature);
        }

        /// <summary>
        /// Find returns null when nothing matches, so this is a test for any item of that kind.
        /// </summary>
        public bool HasErrors()
        {
            return Find(p => p.Kind == poActionLoggerItemKind.Exception) != null;
        }

        public bool HasWarnings()
        {
            return Find(p => p.Kind == poActionLoggerItemKind.Warning) != null;
        }

        public bool HasInfos()
        {
            return Find(p => p.Kind == poActionLoggerItemKind.Info) != null;
        }

        /// <summary>
        /// Sorting by Order returns errors in the order they were added.
        /// </summary>
        public List<poActionLoggerItem> GetErrors()
        {
            return FindAll(p => p.Kind == poActionLoggerItemKind.Exception).OrderBy(p => p.Order).ToList();
        }

        public List<poActionLoggerItem> GetWarnings()
        {
            return FindAll(p => p.Kind == poActionLoggerItemKind.Warning).OrderBy(p => p.Order).ToList();
        }

        public List<poActionLoggerItem> GetInfos()
        {
            return FindAll(p => p.Kind == poActionLoggerItemKind.Info).OrderBy(p => p.Order).ToList();
        }

        /// <summary>
        /// Equality is whatever poActionLoggerItem.CompareTo treats as zero.
        /// </summary>
        public bool MessageExists(poActionLoggerItem li)
        {
            return Find(p => p.CompareTo(li) == 0) != null;
        }

        /// <summary>
        /// With no logger attached to the chain, only the innermost exception's message is added;
        /// for a chain A, B, C only C's message becomes an error, with a null signature.
        /// </summary>
        public void Merge(Exception ex)
        {
            var logger = GetFromException(ex);

            if (logger == null)
            {
                while (ex != null)
                {
                    if (ex.InnerException == null) AddError(ex.Message, null);
                    ex = ex.InnerException;
                }
                return;
            }

            Merge(logger);
        }

        /// <summary>
        /// Items that are not yet present are cloned and renumbered, so they come after this
        /// logger's own items of the same kind.
        /// </summary>
        public void Merge(poActionLogger logger)
        {
            foreach (poActionLoggerItem item in logger)
                if (!MessageExists(item))
                    AddMessage(item.Clone() as poActionLoggerItem);
        }

        /// <summary>
        /// The logger is stored in Data under the same key that GetFromException looks for, so
        /// whoever catches the exception can get the messages back.
        /// </summary>
        public void Validate()
        {
            if (HasErrors())
                throw new poException(poExceptionType.Application, "AL0") { Data = { { "MagicWordActionLogger@#!2#$%%^&", this } } };
        }

        /// <summary>
        /// First searches the chain itself; if nothing is found, it looks for a nested exception
        /// stored under the second key and then searches that exception's chain. If the second key
        /// is absent, aux ends up null and the last loop is skipped. Returns null if nothing is
        /// found or the stored value is not a poActionLogger.
        /// </summary>
        public static poActionLogger GetFromException(Exception ex)
        {
            var aux = ex;
            while (aux != null)
            {
                if (aux.Data.Contains("MagicWordActionLogger@#!2#$%%^&"))
                    return aux.Data["MagicWordActionLogger@#!2#$%%^&"] as poActionLogger;
                aux = aux.InnerException;
            }

            aux = ex;
            while (aux != null)
            {
                if (aux.Data.Contains("MagicWordServerException@#!2#$%%^&"))
                {
                    aux = aux.Data["MagicWordServerException@#!2#$%%^&"] as Exception;
                    break;
                }
                aux = aux.InnerException;
            }

            while (aux != null)
            {
                if (aux.Data.Contains("MagicWordActionLogger@#!2#$%%^&"))
                    return aux.Data["MagicWordActionLogger@#!2#$%%^&"] as poActionLogger;
                aux = aux.InnerException;
            }

            return null;
        }

        /// <summary>
        /// Never returns null: either the attached logger instance itself, or a new logger with the
        /// exception's root message as its single error.
        /// </summary>
        public static poActionLogger CreateFromException(Exception ex)
        {
            var logger = GetFromException(ex);
            if (logger == null)
            {
                logger = new poActionLogger();
                logger.AddError(poException.GetRootMessage(ex), null);
            }
            return logger;
        }

        internal Dictionary<string, object> _TempObjects
        {
            get { return _tempObjects; }
        }

        /// <summary>
        /// Joins each item's ToString with ", "; an empty logger yields an empty string.
        /// </summary>
        public string GetMessagesDescriptions()
        {
            string aux = string.Empty;
            foreach (var item in this)
            {
                if (!string.IsNullOrEmpty(aux)) aux += ", ";
                aux += item.ToString();
            }
            return aux;
        }

    }
}
