/*
 * Adds designer hooks to poDbTableInfo. Init calls InitDesigner after the base setup, and each
 * UpdateField call runs UpdateFieldDesigner after the base update. Both hooks are empty, for
 * subclasses to override.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Schema;

namespace ZaldeMex.Libs.Base.Schema
{
    public class ecDbTableInfo : poDbTableInfo
    {
        protected override void Init()
        {
            base.Init();

            this.InitDesigner();
        }

        protected virtual void InitDesigner()
        {
        }

        protected override void UpdateField(poDbTableFieldInfo fld)
        {
            base.UpdateField(fld);

            UpdateFieldDesigner(fld);
        }

        protected virtual void UpdateFieldDesigner(poDbTableFieldInfo fld)
        {
        }
    }
}
