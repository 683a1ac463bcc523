using System;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Config
{
    /// <summary>
    /// Base of the items kept by poConfig&lt;T&gt;: one file per item
    /// </summary>
    [Serializable]
    public class poConfigItem
    {
        public poConfigItem()
        {
            CfgFileName = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// File name (without folder and extension) the item is saved to
        /// </summary>
        [XmlElement]
        public string CfgFileName { get; set; }

        /// <summary>
        /// Name the item is looked up by when its type uses aliases
        /// </summary>
        [XmlElement]
        public string CfgAliasFileName { get; set; }

        /// <summary>
        /// Called after the item is read from its file
        /// </summary>
        public virtual void OnDeserialize()
        {
        }
    }
}
