/*
 * Describes a schema table field for editing and display, and picks a UI control kind and column
 * width from the field's data type. Caption, ControlType and ProviderName each keep a private
 * backing value. Each time one of them is set, the value is also written into a DisplayInfo
 * object, which is created first if it is null. The copy constructor copies the source field's
 * schema values and display info. For fields that are not user-defined, it then derives the
 * control type from FieldType.
 */
using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Schema
{
    [Serializable]
    public class poDbTableFieldInfo : poSchemaDbTableField
    {
        public poDbTableFieldInfo()
        {
            this.ControlType = poDbTableInfoControlType.Unknown;
            this.Flags = new Dictionary<Enum, object>();
            this.DisplayInfo = new poSchemaDbTableFieldDisplayInfo();
        }

        /// <summary>
        /// Width starts at 80 here, and only the Guid, VarChar and Int16 cases below change it.
        /// </summary>
        public poDbTableFieldInfo(poSchemaDbTableField fld) : this()
        {
            this.ControlType = poDbTableInfoControlType.Unknown;
            this.Caption = fld.Name;
            this.Name = fld.Name;
            this.DefaultValue = fld.DefaultValue;
            this.DecimalsDriver = fld.DecimalsDriver;
            this.FieldType = fld.FieldType;
            this.Kind = fld.Kind;
            this.Required = fld.Required;
            this.Size = fld.Size;
            this.Width = 80;
            this.MinValue = fld.MinValue;
            this.MaxValue = fld.MaxValue;
            this.ForwardTableName = fld.ForwardTableName;
            this.ForwardFieldName = fld.ForwardFieldName;
            this.DecimalsDriver = fld.DecimalsDriver;
            this.IsUserDefined = fld.IsUserDefined;
            this.IsExtension = fld.IsExtension;

            bool createDisplayInfo = false;

            // A property copy replaces the DisplayInfo that the Caption setter above wrote into.
            // The backing values are then set directly, not through the setters, so the copy keeps
            // its own values. As a result Caption ends up as the source's display caption rather
            // than fld.Name.
            if (fld.DisplayInfo != null)
            {
                this.DisplayInfo = Fenvovia.Libs.Base.Helpers.PropertyCopy<poSchemaDbTableFieldDisplayInfo>.CopyFrom(fld.DisplayInfo);
                CaptionBuffer = fld.DisplayInfo.Caption;
                ControlTypeBuffer = fld.DisplayInfo.ControlType;
                MyProviderName = fld.DisplayInfo.ProviderName;
            }
            else
            {
                this.DisplayInfo = new poSchemaDbTableFieldDisplayInfo();
                createDisplayInfo = true;
            }

            // Only fields whose IsUserDefined is 0 get a type-derived control. For example,
            // VarChar gives EditText and width 120, Int16 gives CheckBox and width 50, and Decimal
            // gives CalcEdit with width 80. Types not listed keep Unknown. Because this goes
            // through the ControlType setter, it also overwrites the ControlType in a copied
            // DisplayInfo.
            if (fld.IsUserDefined == 0)
            {

                switch (this.FieldType)
                {
                    case poSchemaDbFieldType.Guid:
                    case poSchemaDbFieldType.VarChar:
                        this.ControlType = poDbTableInfoControlType.EditText;
                        this.Width = 120;
                        break;
                    case poSchemaDbFieldType.Int16:
                        this.ControlType = poDbTableInfoControlType.CheckBox;
                        this.Width = 50;
                        break;
                    case poSchemaDbFieldType.Int64:
                    case poSchemaDbFieldType.Int32:
                    case poSchemaDbFieldType.Decimal:
                        this.ControlType = poDbTableInfoControlType.CalcEdit;
                        break;
                    case poSchemaDbFieldType.DateTime:
                        this.ControlType = poDbTableInfoControlType.DateTime;
                        break;
                    case poSchemaDbFieldType.Memo:
                        this.ControlType = poDbTableInfoControlType.MemoEdit;
                        break;

                }
            }

            // Only a DisplayInfo created empty in this constructor is filled from the caption and
            // control type derived above.
            if (createDisplayInfo)
            {
                this.DisplayInfo.ControlType = this.ControlType;
                this.DisplayInfo.Caption = this.Caption;
                this.ProviderName = this.ProviderName;

            }

        }

        /// <summary>
        /// Creates DisplayInfo only when it is null and seeds it from the current values; an
        /// existing instance is left alone. Each setter calls this before writing into DisplayInfo,
        /// so none of them dereference null.
        /// </summary>
        private void CreateDisplayInfo()
        {

            if (this.DisplayInfo == null)
            {
                this.DisplayInfo = new poSchemaDbTableFieldDisplayInfo();
                this.DisplayInfo.ControlType = this.ControlType;
                this.DisplayInfo.ProviderName = this.ProviderName;
                this.DisplayInfo.Caption = this.Caption;
            }
        }
        /// <summary>
        /// Private backing value that the constructor writes directly, so that a copied DisplayInfo
        /// is not changed.
        /// </summary>
        poDbTableInfoControlType ControlTypeBuffer
        {
            get;
            set;
        }
        public poDbTableInfoControlType ControlType
        {
            get
            {
                return ControlTypeBuffer;
            }
            set
            {
                this.ControlTypeBuffer = value;
                CreateDisplayInfo();
                this.DisplayInfo.ControlType = value;
            }
        }

        string CaptionBuffer
        {
            get;
            set;
        }
        public string Caption
        {
            get
            {
                return CaptionBuffer;
            }
            set
            {
                this.CaptionBuffer = value;
                CreateDisplayInfo();
                this.DisplayInfo.Caption = value;
            }
        }

        string MyProviderName
        {
            get;
            set;
        }
        public string ProviderName
        {
            get
            {
                return this.MyProviderName;
            }
            set
            {
                this.MyProviderName = value;
                CreateDisplayInfo();
                this.DisplayInfo.ProviderName = value;
            }
        }

        public int Width
        {
            get;
            set;
        }

        /// <summary>
        /// Keys are Enum values, so members of different enum types can share this one map. Both
        /// constructors start it empty.
        /// </summary>
        public Dictionary<Enum, object> Flags
        {
            get;
            set;
        }
    }
}
