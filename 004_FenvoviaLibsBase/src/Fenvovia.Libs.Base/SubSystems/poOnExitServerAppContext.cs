using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.GlobalResources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Callback to be called on server App domain exit.
    /// </summary>
    public class poOnExitServerAppContextCallback
    {
        /// <summary>
        /// Allows to run the context is a background thread at the end of fenvovia processing.
        /// </summary>
        internal bool RunThread { get; set; }
        /// <summary>
        /// Override this to create your own callBack.
        /// </summary>
        /// <param name="appContext">App Context</param>
        /// <param name="result">Result</param>
        public virtual void Invoke(IpoAppContext appContext, object result) { }
    }
    /// <summary>
    /// Allows to run the context is a background thread at the end of fenvovia processing.
    /// </summary>
    public class poOnExitServerAppContextCallbackThreaded : poOnExitServerAppContextCallback
    {
        /// <summary>
        /// CTOR
        /// </summary>
        public poOnExitServerAppContextCallbackThreaded()
        {
            RunThread = true;

        }
    }
    /// <summary>
    /// Call back functionality for on exit process.
    /// </summary>
    public class poOnExitServerAppContext
    {
        private List<poOnExitServerAppContextCallback> _callList;
        private List<poOnExitServerAppContextCallback> _asyncCallList;

        /// <summary>
        /// Constructor.
        /// </summary>
        private poOnExitServerAppContext()
        {
            _callList = new List<poOnExitServerAppContextCallback>();
            _asyncCallList = new List<poOnExitServerAppContextCallback>();
        }
        /// <summary>
        /// Return from a context.
        /// </summary>
        /// <param name="appContext">The context</param>
        /// <returns>Functionality object</returns>
        private static poOnExitServerAppContext GetInstance(IpoAppContext appContext)
        {
            if (!appContext.IsServer)
                throw new System.NotSupportedException();
            poOnExitServerAppContext result = ((IpoObjectServices)appContext).GetService<poOnExitServerAppContext>();
            if (result == null)
            {
                appContext.RegisterService(new poOnExitServerAppContext());
                result = ((IpoObjectServices)appContext).GetService<poOnExitServerAppContext>();
            }
            return result;
        }
        /// <summary>
        /// Register a callback to be called on exit.
        /// </summary>
        /// <param name="appContext">Current context.</param>
        /// <param name="callBack">The Callback object.</param>
        public static void Register(IpoAppContext appContext, poOnExitServerAppContextCallback callBack)
        {

            poOnExitServerAppContext c = GetInstance(appContext);
            if (callBack.RunThread)
                c._asyncCallList.Add(callBack);
            else
                c._callList.Add(callBack);
        }
        /// <summary>
        /// Invoke the callback on exit.
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="result"></param>
        /// <param name="isSuccess"></param>
        public static void Invoke(IpoAppContext appContext, object result, bool isSuccess)
        {
            poOnExitServerAppContext context = GetInstance(appContext);
            if (isSuccess)
            {
                if (context._asyncCallList.Count > 0)
                {
                    poSys.ThreadRun((args) =>
                    {
                        poOnExitServerAppContext ctx = ((object[])args)[2] as poOnExitServerAppContext;
                        try {

                            using (IpoAppContext parentCtx = ((object[])args)[0] as IpoAppContext)
                            {
                                for (int i = 0; i < ctx._asyncCallList.Count; i++)
                                {
                                    using (IpoAppContext childCtx = parentCtx.Clone())
                                    {
                                        try
                                        {
                                            ctx._asyncCallList[i].Invoke(childCtx, ((object[])args)[1]);
                                        }
                                        catch (Exception ex)
                                        {
                                            poSys.SilentException(ex);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            ctx._asyncCallList.Clear();
                        }
                    }, new object[] { appContext.Clone(), result, context });
                }
                for (int i = 0; i < context._callList.Count; i++)
                {
                    try
                    {
                        context._callList[i].Invoke(appContext, result);
                    }
                    catch (Exception ex)
                    {
                        poSys.SilentException(ex);
                    }
                }
            }
            context._callList.Clear();
        }

        /// <summary>
        /// Clear callback function.
        /// </summary>
        /// <param name="appContext">Context to clear with.</param>
        public static void Clear(IpoAppContext appContext)
        {
            poOnExitServerAppContext c = GetInstance(appContext);
            c._callList.Clear();
        }
    }
}
