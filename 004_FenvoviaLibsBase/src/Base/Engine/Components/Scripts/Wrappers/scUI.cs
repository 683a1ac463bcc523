/*
 * Exposes UI operations to scripts: after Init, scUI holds helper objects for dialogs, forms,
 * actions, form elements and reports, all built from the same app context. scReports writes its
 * inputs into the InArgs dictionary of a caller-supplied scFormArgs, and that dictionary then
 * travels to the action or form that opens the report. Named reports go through the actions
 * factory. Custom and ERG reports are first loaded as a report description, then matched to a form
 * template by the requested kind. Every show or execute entry point that takes a report ID first
 * rejects server and async contexts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Script.Engine;
using Fenvovia.Libs.Base.Localization;

namespace Fenvovia.Libs.Base.Script.Wrappers
{
    /// <summary>
    /// Its VariableKey is null, and every helper property stays null until Init runs.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scUI :scScriptObject
    {
        public scUI() : base(null) { }

        /// <summary>
        /// Calls base.Init first so AppContext is set before the helpers are built. Of the helpers,
        /// only Elements receives namedArgs.
        /// </summary>
        protected internal override void Init(IpoAppContext appContext, string variableName, Dictionary<string, object> namedArgs)
        {
            base.Init(appContext, variableName, namedArgs);
            Dialogs = new scDialogs(appContext);
            Forms =new scFormsFactory(appContext);
            Actions = new scActionsFactory(appContext);
            Elements = new scElementsForm(appContext, namedArgs);
            this.Reports = new scReports(appContext);
        }

        public scDialogs Dialogs { get; private set; }

        public scFormsFactory Forms { get; private set; }

        public scActionsFactory Actions { get; private set; }

        public scElementsForm Elements { get; private set; }

        public scReports Reports { get; private set; }
    }

    /// <summary>
    /// Holds no state except the app context, so all per-call settings live in the scFormArgs
    /// passed to each method.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class scReports
    {
        public scReports(IpoAppContext appContext)
        {
            this._appContext = appContext;
        }

        IpoAppContext _appContext;

        /// <summary>
        /// Gets or creates a shared "ExternalFilters" dictionary in args.InArgs, then adds or
        /// overwrites one entry. For example, adding "Year" = 2020 and then "Year" = 2021 leaves
        /// one entry, Year = 2021. A null args or empty filterName is ignored without error.
        /// </summary>
        [poScriptFieldDescription("GetDescr")]
        public void AddReportFilter(scFormArgs args, string filterName, object filterValue)
        {
            if (args == null || string.IsNullOrEmpty(filterName)) return;
            var externalFilters = new Dictionary<string, object>();
            if (args.InArgs.ContainsKey("ExternalFilters"))
            {
                externalFilters = args.InArgs["ExternalFilters"] as Dictionary<string, object>;
            }
            else
            {
                externalFilters = new Dictionary<string, object>();
                args.InArgs.Add("ExternalFilters", externalFilters);
            }
            if (externalFilters.ContainsKey(filterName)) externalFilters[filterName] = filterValue;
            else externalFilters.Add(filterName, filterValue);
            // Writes the dictionary back under the same key; when it was just created here, it is
            // already stored.
            args.InArgs["ExternalFilters"] = externalFilters;
        }


        /// <summary>
        /// Works like AddReportFilter, but keeps short values in a separate "TextFiltersWhereTypes"
        /// dictionary keyed by filter name. Repeat calls with the same name overwrite the earlier
        /// value.
        /// </summary>
        [poScriptFieldDescription("GetDescr")]
        public void SetReportTextFilterWhereType(scFormArgs args, string filterName, short whereType)
        {
            if (args == null || string.IsNullOrEmpty(filterName)) return;
            Dictionary<string, short> filtersWhereTypes = new Dictionary<string, short>();
            if (args.InArgs.ContainsKey("TextFiltersWhereTypes"))
            {
                filtersWhereTypes = args.InArgs["TextFiltersWhereTypes"] as Dictionary<string, short>;
            }
            else
            {
                filtersWhereTypes = new Dictionary<string, short>();
                args.InArgs.Add("TextFiltersWhereTypes", filtersWhereTypes);
            }

            if (filtersWhereTypes.ContainsKey(filterName)) filtersWhereTypes[filterName] = whereType;
            else filtersWhereTypes.Add(filterName, whereType);

            args.InArgs["TextFiltersWhereTypes"] = filtersWhereTypes;
        }

        /// <summary>
        /// Throws a System-type poException whose localized message names the calling method
        /// whenever the context is server-side or async. Every report show or execute method calls
        /// this before invoking anything.
        /// </summary>
        void _poCheckExecuteInterfaceAccessibility(string method)
        {
            if (_appContext.IsServer || _appContext.IsAsync)
                throw new poException(poExceptionType.System, string.Format(poLocalization.Localization.LOC_REPORT_EXECUTEFROMSCRIPTERROR,method));
        }

        /// <summary>
        /// Stores ViewName only when it is non-empty, so an existing ViewName in args is kept
        /// otherwise. The key is written before the context check, so args keep it even if the
        /// check throws.
        /// </summary>
        public void ShowReport(string domain, string name, string viewName, scFormArgs args)
        {
            if (!string.IsNullOrEmpty(viewName))
                args.InArgs["ViewName"] = viewName;
            _poCheckExecuteInterfaceAccessibility("ShowReport");
            _appContext.GetService<IpoActionsFactory>().Invoke(domain, name, args);
        }

        /// <summary>
        /// Differs from ShowReport only by setting InArgs["Execute"] to true before the same action
        /// invocation. What the action does with that flag is up to the action.
        /// </summary>
        public void ExecuteReport(string domain, string name, string viewName, scFormArgs args)
        {
            args.InArgs["Execute"] = true;
            if (!string.IsNullOrEmpty(viewName))
                args.InArgs["ViewName"] = viewName;
            _poCheckExecuteInterfaceAccessibility("ExecuteReport");
            _appContext.GetService<IpoActionsFactory>().Invoke(domain, name, args);
        }

        #region Custom Reports

        /// <summary>
        /// Each custom pair returns silently on an empty reportID, before the context check. It
        /// passes show = true or false and a kind code: 0 report, 1 grid, 2 pivot, 3 data export.
        /// </summary>
        public void ShowCustomReport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowCustomReport");
            _loadCustomReport(reportID, viewName, true, args, 0);
        }
        public void ExecuteCustomReport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteCustomReport");
            _loadCustomReport(reportID, viewName, false, args, 0);
        }

        /// <summary>
        /// Uses kind code 1, so the report must have IsGrid == 1 or no form is created.
        /// </summary>
        public void ShowCustomGrid(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowCustomGrid");
            _loadCustomReport(reportID, viewName, true, args, 1);
        }
        public void ExecuteCustomGrid(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteCustomGrid");
            _loadCustomReport(reportID, viewName, false, args, 1);
        }

        /// <summary>
        /// Uses kind code 2, which selects the pivot template only when IsPivot == 1.
        /// </summary>
        public void ShowCustomPivot(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowCustomPivot");
            _loadCustomReport(reportID, viewName, true, args, 2);
        }
        public void ExecuteCustomPivot(string reportID, string viewName,scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteCustomPivot");
            _loadCustomReport(reportID, viewName, false, args, 2);
        }

        /// <summary>
        /// Uses kind code 3, which checks IsExport.
        /// </summary>
        public void ShowCustomDataExport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowCustomDataExport");
            _loadCustomReport(reportID, viewName, true, args, 3);
        }
        public void ExecuteCustomDataExport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteCustomDataExport");
            _loadCustomReport(reportID, viewName, false, args, 3);
        }

        /// <summary>
        /// Loads the report description by ID from IpoCustomReport and stores it as
        /// InArgs["Report"]. When show is false, it adds Execute = true.
        /// </summary>
        private void _loadCustomReport(string reportID, string viewName, bool show, scFormArgs args, short reportType)
        {
            poCustomReportInfo reportInfo = _appContext.GetService<IpoCustomReport>().Get(reportID);
           
            args.InArgs["Report"] = reportInfo;
            if (!string.IsNullOrEmpty(viewName))
                args.InArgs["ViewName"] = viewName;
            if (!show)
                args.InArgs["Execute"] = true;
            string templateName = null;
            // Picks a template only if the report supports the requested kind. For example, kind 2
            // with IsPivot == 1 gives "CustomReport.Pivot", while IsPivot == 0 leaves it null. Any
            // code outside 0 to 3 also leaves it null.
            if (reportType == 0)
            {
                if (reportInfo.IsReport == 1)
                    templateName = "CustomReport.Report";
            }
            else if (reportType == 1)
            {
                if (reportInfo.IsGrid == 1)
                    templateName = "CustomReport.Grid";
            }
            else if (reportType == 2)
            {
                if (reportInfo.IsPivot == 1)
                    templateName = "CustomReport.Pivot";
            }
            else if (reportType == 3)
            {
                if (reportInfo.IsExport == 1)
                    templateName = "CustomReport.Export";
            }
            // With no matching template nothing opens, but InArgs has already been changed above.
            if (string.IsNullOrEmpty(templateName)) return;

            // The form is created in both modes but shown only in show mode. In execute mode the
            // created form is not shown.
            var form = _appContext.GetService<IpoFormsFactory>().Create("Fenvovia", templateName, args);
            if (show)
                form.Show();
        }

        #endregion

        #region ERG Reports

        /// <summary>
        /// The ERG entry points mirror the custom ones, with the same early return on an empty ID,
        /// the same context check and the same kind codes.
        /// </summary>
        public void ShowERGReport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowERGReport");
            _loadErgReport(reportID, viewName, true, args, 0);
        }
        public void ExecuteERGReport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteERGReport");
            _loadErgReport(reportID, viewName, false, args, 0);
        }

        public void ShowERGGrid(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowERGGrid");
            _loadErgReport(reportID, viewName, true, args, 1);
        }
        public void ExecuteERGGrid(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteERGGrid");
            _loadErgReport(reportID, viewName, false, args, 1);
        }

        public void ShowERGPivot(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowERGPivot");
            _loadErgReport(reportID, viewName, true, args, 2);
        }
        public void ExecuteERGPivot(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteERGPivot");
            _loadErgReport(reportID, viewName, false, args, 2);
        }

        public void ShowERGDataExport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ShowERGDataExport");
            _loadErgReport(reportID, viewName, true, args, 3);
        }
        public void ExecuteERGDataExport(string reportID, string viewName, scFormArgs args)
        {
            if (string.IsNullOrEmpty(reportID)) return;
            _poCheckExecuteInterfaceAccessibility("ExecuteERGDataExport");
            _loadErgReport(reportID, viewName, false, args, 3);
        }

        /// <summary>
        /// Fetches the design remotely through the ReportGenerator "GetReport" object method and
        /// builds the form the same way as _loadCustomReport, using the "ReportGenerator.*"
        /// templates.
        /// </summary>
        private void _loadErgReport(string reportID, string viewName, bool show, scFormArgs args, short reportType)
        {
            var reportData = _appContext.CallObjectMethod<System.Data.DataSet>(
                "Fenvovia",
                "ReportGenerator", 
                "GetReport",
                reportID);

            // Reads the serialized design bytes from the "poData" column of the first row of the
            // first table. An empty result has no row 0, so indexing throws.
            var ergReport = poSys.Deserialize<Fenvovia.Libs.Base.ReportGenerator.poReportGeneratorDesign>((byte[])reportData.Tables[0].Rows[0]["poData"], true);

            args.InArgs["Report"] = ergReport;
            // Unlike the custom path, this also passes the raw report ID alongside the
            // deserialized design.
            args.InArgs["ReportID"] = reportID;
            if (!show)
                args.InArgs["Execute"] = true;
            if (!string.IsNullOrEmpty(viewName))
                args.InArgs["ViewName"] = viewName;

            string templateName = null;
            // Kind codes map as in the custom path: 0 Report, 1 Grid, 2 Pivot, 3 Export, each
            // gated by the matching flag being 1.
            if (reportType == 0)
            {
                if (ergReport.IsReport == 1)
                    templateName = "ReportGenerator.Report";
            }
            else if (reportType == 1)
            {
                if (ergReport.IsGrid == 1)
                    templateName = "ReportGenerator.Grid";
            }
            else if (reportType == 2)
            {
                if (ergReport.IsPivot == 1)
                    templateName = "ReportGenerator.Pivot";
            }
            else if (reportType == 3)
            {
                if (ergReport.IsExport == 1)
                    templateName = "ReportGenerator.Export";
            }
            if (string.IsNullOrEmpty(templateName)) return;

            // As in the custom path, execute mode creates the form without showing it.
            var form = _appContext.GetService<IpoFormsFactory>().Create("Fenvovia", templateName, args);
            if (show)
                form.Show();
        }
        #endregion

        #region Documentation Info

        /// <summary>
        /// Named by the poScriptFieldDescription attributes on AddReportFilter and
        /// SetReportTextFilterWhereType, and resolved by method name. It returns their localized
        /// descriptions and null for any other name.
        /// </summary>
        [Browsable(false)]
        public static string GetDescr(string name)
        {
            switch (name)
            {
                case ("AddReportFilter"):
                    return poLocalization.Localization.LOC_SCRIPT_SCUI_REPORTS_ADDREPORTFILTERDESCR;
                case ("SetReportTextFilterWhereType"):
                    return poLocalization.Localization.LOC_SCRIPT_SCUI_REPORTS_SETTEXTWHERETYPEREPORT;
            }
            return null;
        }

        #endregion
    }
}
