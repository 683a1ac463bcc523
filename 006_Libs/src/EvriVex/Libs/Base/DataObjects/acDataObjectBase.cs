using Fenvovia.Libs.Base.DataObjects;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Schema;

namespace EvriVex.Libs.Base.DataObjects
{
    [poSchemaDbTablePkey("acID")]
    public class acDataObject : poDataObject
    {
        protected override void InitValues(IpoAppContext appContext)
        {
            base.InitValues(appContext);

            if (Owner.Structure.Flags.ContainsKey(acDataObjectsCollectionFlags.ArrayAutoCodeField)
                && appContext.GetService<acSystemParams>().IsAutoCodeArray(Owner.Structure.TableName))
            {
                SetValue(Owner.Structure.Flags[acDataObjectsCollectionFlags.ArrayAutoCodeField].ToString(), "*");
            }
        }

        [poSchemaDbTableField(poSchemaDbFieldType.Guid, poSchemaDbFieldKind.Normal, "acID", true, DefaultValue = "@@NewGuid")]
        public string ID
        {
            get
            {
                return GetValue<string>(nameof(ID));
            }
            set
            {
                SetValue(nameof(ID), value);
            }
        }
    }


    public class acDataObjectsCollection<T> : poDataObjectsCollection<T> where T : acDataObject
    {
        protected override void Init()
        {
            base.Init();

            InitDesigner();
        }

        protected virtual void InitDesigner()
        {
        }
    }
}
