/*
 * A contract for reading, saving and deleting access rights per group ID, reading user rights with
 * no argument, and clearing a cache. Only deletion reports a bool result. The client attribute
 * names clsInModules.
 */
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(Fenvovia.Libs.Base.Interfaces.clsInModules))]
    public interface IpoAccessRights
    {
        poAccessRightsList GetGroupAccessRights(string groupID);
        poAccessRightsList GetUserAccessRights();
        void SaveGroupAccessRights(string groupID, poAccessRightsList data);
        bool DeleteGroupAccessRights(string groupID);
        void ClearCache();
    }
}
