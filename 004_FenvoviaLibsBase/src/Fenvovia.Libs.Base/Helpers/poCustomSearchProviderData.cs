/*
 * Serializable settings for a custom search provider: a query text, the column names read for each
 * result's key, header and two display lines, a form action and a short format parameter, plus a
 * field-by-field equality check.
 */
using System;
using System.Data.OleDb;


namespace Fenvovia.Libs.Base.Helpers {
    [Serializable]
    public class poCustomSearchProviderData {
        public string Query {
            get;
            set;
        }
        public string KeyColumn {
            get;
            set;
        }
        public string HeaderColumn {
            get;
            set;
        }
        public string Line1Column {
            get;
            set;
        }
        public string Line2Column {
            get;
            set;
        }
        public string FormAction {
            get;
            set;
        }
        public short FormatParameter {
            get;
            set;
        }
        /// <summary>
        /// Returns the fixed placeholder token for the search value, the same on every call.
        /// </summary>
        public static string GetSearchQryParameter() {
            return "@$SearchParameter$";
        }
        /// <summary>
        /// Compares all seven properties through poSys.IsEquals; other must not be null, since its
        /// members are read directly.
        /// </summary>
        public bool IsEqualTo(poCustomSearchProviderData other) {
            return poSys.IsEquals(KeyColumn, other.KeyColumn)
                && poSys.IsEquals(HeaderColumn, other.HeaderColumn)
                && poSys.IsEquals(Line1Column, other.Line1Column)
                && poSys.IsEquals(Line2Column, other.Line2Column)
                && poSys.IsEquals(FormAction, other.FormAction)
                && poSys.IsEquals(Query, other.Query)
                && poSys.IsEquals(FormatParameter, other.FormatParameter);
        }
    }
}
