/*
 * Abstract data-center service that looks up database aliases by name or as a full list;
 * GetWorkArea returns null unless a subclass overrides it.
 */
using System.Collections.Generic;
using Fenvovia.Libs.Config;
using Fenvovia.Libs.Base.DataCenter.Helpers;

namespace Fenvovia.Libs.Base.DataCenter.Config
{
    public abstract class poDatabasesAliasesDCService : Fenvovia.Libs.Base.DataCenter.poDataCenterServiceBase
    {

        public abstract poDatabaseAlias Get(string name);
        public abstract List<poDatabaseAlias> GetList();

        public virtual poDCWorkArea GetWorkArea(string name)
        {
            return null;
        }

    }
}
