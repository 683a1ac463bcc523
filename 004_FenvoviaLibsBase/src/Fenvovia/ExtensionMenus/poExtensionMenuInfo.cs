/*
 * Holds the descriptive fields of one extension menu entry as a serializable data object with
 * plain get/set properties. Every field except TagAction can be assigned directly, while TagAction
 * is changed only through UpdateTagAction.
 */
using System;
using Fenvovia.Libs.Base.Interfaces;


namespace Fenvovia.Libs.Base
{
    [Serializable()]
    public class poExtensionMenuInfo
    {
        private string _id;
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        private Int16 _domain;
        public Int16 Domain
        {
            get { return _domain; }
            set { _domain = value; }
        }

        private Int16 _domainOrder;
        public Int16 DomainOrder
        {
            get { return _domainOrder; }
            set { _domainOrder = value; }
        }

        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _caption;
        public string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        private string _tagAction;
        public string TagAction
        {
            get { return _tagAction; }
            // The private setter keeps outside code from assigning TagAction as a property, so
            // every change goes through UpdateTagAction, which stores the given string as is, null
            // included.
            private set { _tagAction = value; }
        }

        public void UpdateTagAction(string action)
        {
            this.TagAction = action;
        }
    }
}
