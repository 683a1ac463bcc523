/*
 * Exposes action operations to scripts by forwarding each call to the IpoActionsFactory service
 * taken from the app context. A guard runs first and throws when the context reports server-side
 * or asynchronous execution, so no service lookup happens in those cases. FormCreate wraps the
 * returned form in a new scForm, and the other methods pass the service's results straight back.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scActionsFactory
    {
        /// <summary>
        /// Set once by the constructor and read on every call, because each method fetches the
        /// service from it again instead of caching it.
        /// </summary>
        private IpoAppContext AppContext;

        /// <summary>
        /// The constructor is internal, so instances are created only inside this assembly.
        /// </summary>
        internal scActionsFactory(IpoAppContext appContext)
        {
            AppContext = appContext;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureLocal()
        {
            // Either flag being true is enough to throw a System-type poException.
            if (AppContext.IsServer || AppContext.IsAsync)
                throw new poException(poExceptionType.System, "AQACcwwAACoAAABMAG8AYwBhAGwAIABmAG8AcgBtAHMAIABvAG4AbAB5AAAA");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FormShow(String domain, String name, scFormArgs args)
        {
            EnsureLocal();
            AppContext.GetService<IpoActionsFactory>().FormShow(domain, name, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FormShowDialog(String domain, String name, scFormArgs args)
        {
            EnsureLocal();
            // The fourth argument is always passed as null, so only domain, name and args come
            // from the caller.
            AppContext.GetService<IpoActionsFactory>().FormShowDialog(domain, name, args, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Type FormGetType(String domain, String name)
        {
            EnsureLocal();
            return AppContext.GetService<IpoActionsFactory>().FormGetType(domain, name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public scForm FormCreate(String domain, String name, scFormArgs args)
        {
            EnsureLocal();
            // Each call builds a new scForm wrapper around whatever the factory returns.
            return new scForm(AppContext.GetService<IpoActionsFactory>().FormCreate(domain, name, args));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Object Invoke(String domain, String name, params Object[] args)
        {
            EnsureLocal();
            return AppContext.GetService<IpoActionsFactory>().Invoke(domain, name, args);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean IsEnabled(String domain, String name)
        {
            EnsureLocal();
            return AppContext.GetService<IpoActionsFactory>().IsEnabled(domain, name);
        }
    }
}
