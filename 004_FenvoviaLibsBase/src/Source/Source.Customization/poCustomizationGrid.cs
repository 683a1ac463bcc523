/*
 * Describes detail views linked to a parent: each item gives an order, caption, parent and detail
 * tables, the fields joining them, a parent binding source name and a display kind.
 * poCustomizationCustomDetailObjects keeps the list in the Graph of a generic customization record
 * per object key. Get returns the stored list, or a new empty one when no record or no graph
 * exists. Save reuses any stored record so only Graph changes, deletes the entry when the list is
 * empty, and then calls Clear for the key in both cases.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Customization
{
    [Serializable]
    public class poCustomDetailItem
    {

        public poCustomDetailItem()
        {
            // Grid is the default; the kind is nullable, so a caller can set it to null.
            DisplayKind = poCustomDetailDisplayEnum.Grid;
        }

        private short fOrder;
        public short Order
        {
            get { return fOrder; }
            set { fOrder = value; }
        }

        private string fCaption;
        public string Caption
        {
            get { return fCaption; }
            set { fCaption = value; }
        }

        private string fParentTable;
        public string ParentTable
        {
            get { return fParentTable; }
            set { fParentTable = value; }
        }

        private string fDetailTable;
        public string DetailTable
        {
            get { return fDetailTable; }
            set { fDetailTable = value; }
        }

        private string fParentField;
        public string ParentField
        {
            get { return fParentField; }
            set { fParentField = value; }
        }

        private string fDetailField;
        public string DetailField
        {
            get { return fDetailField; }
            set { fDetailField = value; }
        }

        private string fParentBindingSource;
        public string ParentBindingSource
        {
            get { return fParentBindingSource; }
            set { fParentBindingSource = value; }
        }

        private poCustomDetailDisplayEnum? fDisplayKind;
        public poCustomDetailDisplayEnum? DisplayKind
        {
            get { return fDisplayKind; }
            set { fDisplayKind = value; }
        }

    }

    public class poCustomizationCustomDetailObjects : Fenvovia.Libs.Base.Helpers.poCustomizationServiceBase
    {
        public new List<poCustomDetailItem> Get(string objectKey)
        {
            poCustomizationData a = GetEveryone(objectKey);
            List<poCustomDetailItem> b = null;
            // Both the record and its Graph must exist before casting; either one missing gives an
            // empty list.
            if ((a != null) && (a.Graph != null))
            {
                b = a.Graph as List<poCustomDetailItem>;
            }
            else
                b = new List<poCustomDetailItem>();
            return b;
        }

        public void Save(string objectKey, List<poCustomDetailItem> data)
        {
            // Loading the existing record first keeps whatever else it holds when the graph is
            // replaced.
            poCustomizationData a = GetEveryone(objectKey);
            if (a == null)
            {
                a = new poCustomizationData();
            }
            a.Graph = data;
            if (data.Count == 0)
            {
                DeleteEveryone(objectKey);
            }
            else
                SaveEveryone(objectKey, a);
            // Runs after both delete and save.
            Clear(objectKey);
        }
    }
}
