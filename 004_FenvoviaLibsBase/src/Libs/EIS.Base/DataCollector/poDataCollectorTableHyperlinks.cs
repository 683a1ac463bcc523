using Fenvovia.Libs.Base.DataCollector;
using Fenvovia.Libs.Base.Script;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

namespace Fenvovia.Libs.Base.DataCollector
{
    /// <summary>
    /// A table hyperlink object (class that defines hyperlink and cell link)
    /// </summary>
    [Serializable()]
    public class poDataCollectorTableHyperlinkItem
    {
        /// <summary>
        /// Field name that will act as hyperlink
        /// </summary>
        public string FieldName { get; set; }
        /// <summary>
        /// Cell Extra Link Data that holds script id.
        /// </summary>
        public string ExtraData { get; set; }
        /// <summary>
        /// Key Field of the table
        /// </summary>
        public string KeyField { get; set; }
    }

    /// <summary>
    /// Table Hyperlink Items collection
    /// </summary>
    [Serializable()]
    public class poDataCollectorTableHyperlinks : System.Collections.ObjectModel.ReadOnlyCollection<poDataCollectorTableHyperlinkItem>
    {
        /// <summary>
        /// Create a new object from a list of hyperlink objecst
        /// </summary>
        /// <param name="list"></param>
        public poDataCollectorTableHyperlinks(IList<poDataCollectorTableHyperlinkItem> list) : base(list)
        {

        }

        /// <summary>
        /// Adds a new item to be as hyperlink
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="keyField"></param>
        /// <param name="extraData"></param>
        public void AddItem(string fieldName, string keyField, string extraData)
        {
            Items.Add(new poDataCollectorTableHyperlinkItem() { KeyField  = keyField, FieldName = fieldName, ExtraData = extraData });
        }
    }
}
