/*
 * Abstract import source that exposes fields, sequential rows, lookup by a five-part key, a
 * preview flag and a satellite import list, with its public methods forwarding to protected
 * overrides. Instances come from Create<T>, which builds the subclass through a possibly
 * non-public parameterless constructor, stores the context and arguments, then calls the Init
 * hook.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public abstract class poImportParser
    {
        private IpoAppContext fAppContext;
        private object[] fArgs;

        public abstract bool IsPreview { get; set; }
        #region [ API ]

        protected abstract poParserRow GetNextRow();

        public poParserRow NextRow()
        {
            return GetNextRow();
        }

        /// <summary>
        /// Lets a subclass find a row by a five-part key rather than by reading rows in sequence.
        /// </summary>
        protected abstract poParserRow FindRowByKey(poTupleKeys5<object, object, object, object, object> TupleKey);

        public poParserRow FindRow(poTupleKeys5<object, object, object, object, object> TupleKey)
        {
            return FindRowByKey(TupleKey);
        }

        protected abstract List<poImportExportField> GetFields();

        public List<poImportExportField> Fields()
        {
            return GetFields();
        }

        public abstract poImportPreviewResList GetSatelliteImportList();
        #endregion

        public IpoAppContext AppContext
        {
            get => fAppContext;
            private set => fAppContext = value;
        }
        private void Init(IpoAppContext pAppContext, params object[] pArgs)
        {
            AppContext = pAppContext;
            Args = pArgs;
            // Runs last, so an override of Init already sees AppContext and Args.
            Init();
        }

        protected virtual void Init()
        {
        }

        protected object[] Args
        {
            get => fArgs;
            private set => fArgs = value;
        }

        public static poImportParser Create<T>(IpoAppContext appContext, params object[] args) where T : poImportParser
        {
            T parser = (T)Activator.CreateInstance(typeof(T), true);
            parser.Init(appContext, args);
            return parser;
        }
    }
}
