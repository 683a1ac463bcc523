/*
 * Defines a layered set of data objects in which each subclass adds persisted columns, declared by
 * poSchemaDbTableField attributes. Every property reads and writes its value through the base
 * GetValue and SetValue calls, keyed by the property name. Each collection class overrides
 * InitDesigner, calls the base first, and then sets Structure flags: the revision column name and
 * the signature fields. Tree items pick their own sort number when they are initialised, based on
 * the items already in their owner collection.
 */
using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Schema;
using System;
using System.Linq;

namespace EvriVex.Libs.Base.DataObjects
{
    /// <summary>
    /// Adds nullable creation and update dates, creation and update user IDs, and a revision
    /// number, each mapped to an ac-prefixed column.
    /// </summary>
    public class acDataObjectMaster : acDataObject
    {
        [poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Normal, "acCreationDate", true)]
        public DateTime? CreationDate
        {
            get
            {
                return GetValue<DateTime?>(nameof(CreationDate));
            }
            set
            {
                SetValue(nameof(CreationDate), value);
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.DateTime, poSchemaDbFieldKind.Normal, "acUpdateDate", true)]
        public DateTime? UpdateDate
        {
            get
            {
                return GetValue<DateTime?>(nameof(UpdateDate));
            }
            set
            {
                SetValue(nameof(UpdateDate), value);
            }
        }


        /// <summary>
        /// The column is declared as Guid, but the property exposes and stores it as a string.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "acCreationUsrsID", true)]
        public string CreationUsrsID
        {
            get
            {
                return GetValue<string>(nameof(CreationUsrsID));
            }
            set
            {
                SetValue(nameof(CreationUsrsID), value);
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "acUpdateUsrsID", true)]
        public string UpdateUsrsID
        {
            get
            {
                return GetValue<string>(nameof(UpdateUsrsID));
            }
            set
            {
                SetValue(nameof(UpdateUsrsID), value);
            }
        }


        /// <summary>
        /// The column name here must match the string that the collections assign to the
        /// RevisionField flag, because the flag refers to the column only by this text.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Normal, "acRevisionNumber", true, DefaultValue = 1)]
        public int? RevisionNumber
        {
            get
            {
                return GetValue<int?>(nameof(RevisionNumber));
            }
            set
            {
                SetValue(nameof(RevisionNumber), value);
            }
        }
    }


    public class acDataObjectsMasterCollection<T> : acDataObjectsCollection<T> where T : acDataObject
    {
        protected override void InitDesigner()
        {
            // The base setup runs first, so the flag written after it overrides any value the base
            // puts under the same key.
            base.InitDesigner();

            // The flag holds the database column name, not the property name RevisionNumber.
            Structure.Flags[poDataObjectFlags.RevisionField] = "acRevisionNumber";

        }
    }


    /// <summary>
    /// Carries only the revision column, with a default of 1, and none of the master date or user
    /// fields.
    /// </summary>
    public class acDataObjectArray : acDataObject
    {
        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Normal, "acRevisionNumber", true, DefaultValue = 1)]
        public int? RevisionNumber
        {
            get
            {
                return GetValue<int?>(nameof(RevisionNumber));
            }
            set
            {
                SetValue(nameof(RevisionNumber), value);
            }
        }
    }


    public class acDataObjectsArrayCollection<T> : acDataObjectsCollection<T> where T : acDataObjectArray
    {
        protected override void InitDesigner()
        {
            base.InitDesigner();

            Structure.Flags[poDataObjectFlags.RevisionField] = "acRevisionNumber";
        }
    }


    public enum acDataObjectsCollectionFlags
    {
        ArrayAutoCodeField
    }


    public class acDataObjectArrayCodeName : acDataObjectArray
    {
        /// <summary>
        /// Code is capped at 15 characters and Name at 100, as set by the last attribute argument.
        /// </summary>
        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Normal, "acCode", true, 15)]
        public string Code
        {
            get
            {
                return GetValue<string>(nameof(Code));
            }
            set
            {
                SetValue(nameof(Code), value);
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Normal, "acName", true, 100)]
        public string Name
        {
            get
            {
                return GetValue<string>(nameof(Name));
            }
            set
            {
                SetValue(nameof(Name), value);
            }
        }
    }


    public class acDataObjectsArrayCodeNameCollection<T> : acDataObjectsArrayCollection<T> where T : acDataObjectArrayCodeName
    {
        protected override void InitDesigner()
        {
            base.InitDesigner();

            // Signature fields are given as property names joined by a semicolon, unlike the
            // RevisionField flag, which uses a column name.
            Structure.Flags[poDataObjectFlags.SignatureFields] = "Code;Name";
        }
    }


    public class acDataObjectTreeCodeName : acDataObjectArrayCodeName
    {
        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "acParentID", false)]
        public string ParentID
        {
            get
            {
                return GetValue<string>(nameof(ParentID));
            }
            set
            {
                SetValue(nameof(ParentID), value);
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Int32, poSchemaDbFieldKind.Normal, "acSortNumber", true)]
        public int? SortNumber
        {
            get
            {
                return GetValue<int?>(nameof(SortNumber));
            }
            set
            {
                SetValue(nameof(SortNumber), value);
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.VarChar, poSchemaDbFieldKind.Normal, "acInnerCode", true, 255)]
        public string InnerCode
        {
            get
            {
                return GetValue<string>(nameof(InnerCode));
            }
            set
            {
                SetValue(nameof(InnerCode), value);
            }
        }

        /// <summary>
        /// Calls the base init and then sets SortNumber to one more than the highest SortNumber in
        /// Owner. Max over int? skips nulls and returns null when there are no values, so an empty
        /// owner gives 1. For example, existing values 3, 7 and null give 8. Every item in Owner
        /// must be an acDataObjectTreeCodeName, or Cast throws.
        /// </summary>
        protected override void InitValues(Fenvovia.Libs.Base.Interfaces.IpoAppContext appContext)
        {
            base.InitValues(appContext);

            var maxSortNumber = Owner.Cast<acDataObjectTreeCodeName>().Max(p => p.SortNumber);
            
            if (!maxSortNumber.HasValue)
            {
                SortNumber = 1;
            } else
            {
                SortNumber = maxSortNumber.Value + 1;
            }


        }
    }


    /// <summary>
    /// Adds no members of its own; through the InitDesigner chain it gets both the signature-field
    /// flag and the revision-field flag.
    /// </summary>
    public class acDataObjectsTreeCodeNameCollection<T> : acDataObjectsArrayCodeNameCollection<T> where T : acDataObjectTreeCodeName
    {

    }
}
