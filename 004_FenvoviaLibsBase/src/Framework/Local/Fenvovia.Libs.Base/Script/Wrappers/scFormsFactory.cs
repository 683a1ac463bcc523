/*
 * Gives scripts form creation and form-type lookup by forwarding each call to the IpoFormsFactory
 * service from the app context. Every call first passes the same local-only guard used by the
 * other wrappers. Create and VisualViewerCreate each have a domain-and-name overload and a Type
 * overload, and both wrap the created form in a new scForm. The two type lookups return the
 * service's Type unchanged, and the service is resolved again on every call.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scFormsFactory
    {
        private IpoAppContext AppContext;

        internal scFormsFactory(IpoAppContext appContext)
        {
            AppContext = appContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureLocal()
        {
            // Either flag being true makes every public member below throw a System-type
            // poException before the service is touched.
            if (AppContext.IsServer || AppContext.IsAsync)
                throw new poException(poExceptionType.System, "AQACcwwAACoAAABMAG8AYwBhAGwAIABmAG8AcgBtAHMAIABvAG4AbAB5AAAA");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scForm Create(String domain, String name, scFormArgs args)
        {
            EnsureLocal();
            // Each call yields a new scForm wrapper around the form the service returns.
            return new scForm(AppContext.GetService<IpoFormsFactory>().Create(domain, name, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scForm Create(Type t, scFormArgs args)
        {
            EnsureLocal();
            // This overload picks the form by t instead of domain and name, with the same guard
            // and wrapping.
            return new scForm(AppContext.GetService<IpoFormsFactory>().Create(t, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type GetFormType(String domain, String name)
        {
            EnsureLocal();
            return AppContext.GetService<IpoFormsFactory>().GetFormType(domain, name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scForm VisualViewerCreate(String domain, String name, scFormArgs args)
        {
            EnsureLocal();
            // Follows the same pattern as Create, but goes through the service's
            // VisualViewerCreate.
            return new scForm(AppContext.GetService<IpoFormsFactory>().VisualViewerCreate(domain, name, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scForm VisualViewerCreate(Type t, scFormArgs args)
        {
            EnsureLocal();
            return new scForm(AppContext.GetService<IpoFormsFactory>().VisualViewerCreate(t, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type VisualViewerGetFormType(String domain, String name)
        {
            EnsureLocal();
            // Returns the viewer's form Type straight from the service without wrapping it.
            return AppContext.GetService<IpoFormsFactory>().VisualViewerGetFormType(domain, name);
        }
    }
}
