/*
 * Browser dialogs opened for a domain and alias, with an owner form, a callback, and two query
 * delegates for suggested and fixed filters. They return single or multiple DataRow selections
 * through out parameters. Hidden methods create browser forms by alias, generic type or Type, or
 * resolve the type, and GetBrowserQuery returns the query. The callback interface receives the
 * same poSelectQuery objects.
 */
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.SqlOM;
using System;
using System.ComponentModel;
using System.Data;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", "Fenvovia.Win.Framework" , "Fenvovia.Win.Framework.Dialogs.poDialogs")]
    public interface IpoBrowser
    {
        /// <summary>
        /// The bool comes with the chosen row in the out parameter. Because it is an out parameter,
        /// C# forces every implementation to assign it even when returning false.
        /// </summary>
        bool OpenBrowser(string domain, string alias, IpoForm owner, IpoBrowserCallback callBack, Action<poSelectQuery> suggestedFilters, Action<poSelectQuery> filters, out DataRow row);
        bool OpenMultiSelectBrowser(string domain, string alias, IpoForm owner, IpoBrowserCallback callBack, Action<poSelectQuery> suggestedFilters, Action<poSelectQuery> filters, out DataRow[] rows);
        /// <summary>
        /// These overloads match the shorter ones and add poFormArgs before the out parameter.
        /// </summary>
        bool OpenBrowser(string domain, string alias, IpoForm owner, IpoBrowserCallback callBack, Action<poSelectQuery> suggestedFilters, Action<poSelectQuery> filters, poFormArgs fargs, out DataRow row);
        bool OpenMultiSelectBrowser(string domain, string alias, IpoForm owner, IpoBrowserCallback callBack, Action<poSelectQuery> suggestedFilters, Action<poSelectQuery> filters, poFormArgs fargs, out DataRow[] rows);

        /// <summary>
        /// EditorBrowsable Never only hides these members from IntelliSense. They remain public and
        /// callable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        IpoForm CreateBrowser(string domain, string alias);
        [EditorBrowsable(EditorBrowsableState.Never)]
        IpoForm CreateBrowser<T>() where T : IpoForm;
        [EditorBrowsable(EditorBrowsableState.Never)]
        IpoForm CreateBrowser(Type browserType);
        [EditorBrowsable(EditorBrowsableState.Never)]
        Type GetBrowserType(string domain, string alias);
        poSelectQuery GetBrowserQuery(string domain, string alias);
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IpoBrowserCallback
    {
        void SetSuggestedFilters(poSelectQuery selectQuery);
        void SetFilters(poSelectQuery selectQuery);
    }
}
