/*
 * Base for exporters that write a DataSet to a file: subclasses implement ExportData, get the app
 * context through the interface Init, which then calls the overridable Init hook, and use
 * CreateFileName for the target name.
 */
using System;
using System.Data;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.AppExports
{
    /// <summary>
    /// Base exporter
    /// </summary>
    public abstract class poAppExport : IpoAppContextInit
    {
        protected IpoAppContext AppContext;
        protected poExportFilenameHelper FlHelper;
        protected string FileExtension;

        public abstract string ExportData(DataSet ds, poAppExportOptions options, string expFileName);

        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            AppContext = appContext;
            Init();
        }

        protected virtual void Init()
        {
        }

        protected string CreateFileName(string fileNameMacro)
        {
            // Build fileName
            String filename = poExportFilenameHelper.ResolveFilenameMacro(fileNameMacro);
            // The extension is appended only when it appears nowhere in the name, so with
            // FileExtension ".csv" the name "report" becomes "report.csv"; a blank result is
            // returned unchanged.
            if (!String.IsNullOrWhiteSpace(filename) && (filename.LastIndexOf(FileExtension) < 0))
            {
                filename += FileExtension;
            }

            return filename;
        }
    }
}
