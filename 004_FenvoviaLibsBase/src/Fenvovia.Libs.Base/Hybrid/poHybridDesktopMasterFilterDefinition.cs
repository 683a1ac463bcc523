/*
 * Describes one filter on a master: the column it applies to, a caption, a value, a provider name,
 * a filter type and a Reeb.SqlOM comparison operator. Each property is an unchecked get and set
 * over its field. Data-contract serialization is opt-in per member, so only the four string
 * properties marked DataMember travel. Type and Operant come back at their enum defaults after
 * such a round trip.
 */
using System;
using Reeb.SqlOM;
using System.Runtime.Serialization;

namespace Fenvovia.Libs.Base.Hybrid
{
    /// <summary>
    /// Maintain the filter definition on a given master
    /// </summary>
    [Serializable]
    [DataContract()]
    public class poHybridDesktopMasterFilterDefinition
    {
        private string columnName;
        private string caption;
        /// <summary>
        /// CreateFitler on the lookup definition does not fill this field, so it stays null until a
        /// caller assigns it.
        /// </summary>
        private string filterValue;
        private string provider;
        private poHybridMasterFilterType type;
        /// <summary>
        /// Comparison operator from Reeb.SqlOM; like type, it has no DataMember, so it survives
        /// only in memory or through formatter-based serialization, which [Serializable] allows and
        /// which writes all fields.
        /// </summary>
        private Reeb.SqlOM.CompareOperator operant;

        [DataMember]
        public string ColumnName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return columnName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                columnName = value;
            }
        }

        [DataMember]
        public string Caption
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return caption;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                caption = value;
            }
        }

        [DataMember]
        public string FilterValue
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return filterValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                filterValue = value;
            }
        }

        [DataMember]
        public string Provider
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return provider;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                provider = value;
            }
        }

        /// <summary>
        /// No DataMember here, so DataContractSerializer and DataContractJsonSerializer both skip
        /// Type; a deserialized instance needs it set again.
        /// </summary>
        public poHybridMasterFilterType Type
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return type;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                type = value;
            }
        }

        public Reeb.SqlOM.CompareOperator Operant
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return operant;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                operant = value;
            }
        }

        /// <summary>
        /// Leaves every string null and both enums at zero, their default value.
        /// </summary>
        public poHybridDesktopMasterFilterDefinition()
        {
        }
    }
}
