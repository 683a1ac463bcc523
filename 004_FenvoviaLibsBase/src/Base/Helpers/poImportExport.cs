/*
 * Base for import and export operations whose Import and Export do nothing until a subclass
 * overrides them. Instances come from Create<T>, which builds the subclass, stores the context and
 * arguments, then runs the overridable Init hook.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    public class poImportExport
    {
        private IpoAppContext fAppContext;
        private object[] fArgs;

        protected poImportExport()
        {
        }

        public virtual void Import(poImportParser parser, poModelImportExport model, Action<int> readRowsCount)
        {
        }

        public virtual void Export(poExportParser parser, poModelImportExport model, Action<int> writeRowsCount)
        {
        }

        public IpoAppContext AppContext
        {
            get => fAppContext;
            private set => fAppContext = value;
        }

        private void Init(IpoAppContext pAppContext, params object[] pArgs)
        {
            AppContext = pAppContext;
            // Context and Args are set before Init() runs, so an override can read both.
            Args = pArgs;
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

        public static poImportExport Create<T>(IpoAppContext appContext, params object[] args) where T : poImportExport
        {
            // Passing true lets Activator use a protected parameterless constructor; a T without
            // one fails here.
            T parser = (T)Activator.CreateInstance(typeof(T), true);
            parser.Init(appContext, args);
            return parser;
        }
    }
}
