/*
 * Holds the settings for one export as a plain property bag: the export type, delimiter, whether
 * to write column captions, whether to show a save-as dialog, the master-detail layout, the file
 * name, the text encoding and a list of per-column options. Each property reads and writes its
 * backing field directly, with no validation.
 */
using System.Collections.Generic;
using System;

namespace Fenvovia.Libs.Base.AppExports
{
    /// <summary>
    /// Because the class is marked serializable, every field, including the column options list, is
    /// included when an instance is serialized.
    /// </summary>
    [Serializable]
    public class poAppExportOptions
    {
        private poExportType mExportType;

        /// <summary>
        /// The delimiter, file name and encoding have no initial value, so they stay null until a
        /// caller sets them.
        /// </summary>
        private string mDelimiter;
        private bool mExportColCaptions = false;
        private bool mShowSaveAsDialog = false;
        private poMasterDetailLayout mMasterDetailLayout;
        private string mExportFilename;
        private string mTextEncoding;

        /// <summary>
        /// The null initializer is replaced in the constructor, but the ColumnsOptions setter still
        /// accepts null afterwards.
        /// </summary>
        private List<poAppExpColumnOptions> mColumnsOptions = null;

        public poExportType ExportType
        {
            get
            {
                return mExportType;
            }

            set
            {
                mExportType = value;
            }
        }

        public string Delimiter
        {
            get
            {
                return mDelimiter;
            }

            set
            {
                mDelimiter = value;
            }
        }

        public bool ExportColCaptions
        {
            get
            {
                return mExportColCaptions;
            }

            set
            {
                mExportColCaptions = value;
            }
        }

        public bool ShowSaveAsDialog
        {
            get
            {
                return mShowSaveAsDialog;
            }

            set
            {
                mShowSaveAsDialog = value;
            }
        }

        public poMasterDetailLayout MasterDetailLayout
        {
            get
            {
                return mMasterDetailLayout;
            }

            set
            {
                mMasterDetailLayout = value;
            }
        }

        public string ExportFilename
        {
            get
            {
                return mExportFilename;
            }

            set
            {
                mExportFilename = value;
            }
        }

        public string TextEncoding
        {
            get
            {
                return mTextEncoding;
            }

            set
            {
                mTextEncoding = value;
            }
        }

        public List<poAppExpColumnOptions> ColumnsOptions
        {
            get
            {
                return mColumnsOptions;
            }

            set
            {
                mColumnsOptions = value;
            }
        }

        /// <summary>
        /// Creating the list here means a newly built instance can take column options without a
        /// null check.
        /// </summary>
        public poAppExportOptions()
        {
            ColumnsOptions = new List<poAppExpColumnOptions>();
        }
    }
}
