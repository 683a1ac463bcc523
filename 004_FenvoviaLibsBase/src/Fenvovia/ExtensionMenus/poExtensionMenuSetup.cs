/*
 * Describes stored extension menu setups: each poExtMenuSetupItem pairs a scope, kind and person
 * ID with an opaque byte payload, and poExtensionMenuSetup is a serializable list of such items
 * with no added behavior.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.SqlOM;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Script;

namespace Fenvovia.Libs.Base
{
    [Serializable()]
    public class poExtMenuSetupItem
    {
        private string _scope;
        public string Scope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        private poExtMenuSetupItemKind _kind;
        public poExtMenuSetupItemKind Kind
        {
            get { return _kind; }
            set { _kind = value; }
        }

        private string _personID;
        public string PersonID
        {
            get { return _personID; }
            set { _personID = value; }
        }

        private byte[] _setup;
        public byte[] Setup
        {
            get { return _setup; }
            set { _setup = value; }
        }
    }
    
    /// <summary>
    /// Deriving from List supplies all list operations, and nothing here enforces ordering or
    /// uniqueness of items.
    /// </summary>
    [Serializable()]
    public class poExtensionMenuSetup : List<poExtMenuSetupItem>
    {
    }
}
