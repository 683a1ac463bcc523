using EvriVex.Repositories;
using System;
using System.Web;
using System.Web.Mvc;

namespace EvriVex.Attributes
{
    /// <summary>
    /// Перезапуск сессии при попадании на модифицирующие экшены (для защиты от session fixation).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class acSessionFixationAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext actionContext)
        {
            base.OnActionExecuting(actionContext);

            acDualContext.Current.Session.SetRecreateSession();
        }
    }
}
