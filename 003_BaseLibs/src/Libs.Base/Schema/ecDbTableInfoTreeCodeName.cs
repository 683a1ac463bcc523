/*
 * Limits the inherited table-info class to tree code-name collection and item types, and adds only
 * a constructor that passes its three strings straight to the base class.
 */
using ZaldeMex.Libs.Base.DataObjects;
using System.Runtime.CompilerServices;

namespace ZaldeMex.Libs.Base.Schema
{
    public class ecDbTableInfoTreeCodeName<T, K> : ecDbTableInfoArrayCodeName<T, K>
        where T : ecDataObjectsTreeCodeNameCollection<K>
        where K : ecDataObjectTreeCodeName
    {
        #region Constructor
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ecDbTableInfoTreeCodeName(string keyAlias, string caption, string refCaption)
            : base(keyAlias, caption, refCaption)
        {
        }
        #endregion
    }
}
