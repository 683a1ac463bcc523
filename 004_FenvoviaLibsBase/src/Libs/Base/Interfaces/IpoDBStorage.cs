using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.Attributes;
using Fenvovia.Libs.Base.Helpers;

namespace Fenvovia.Libs.Base.Interfaces
{
    [poServiceObjectClient("Fenvovia", typeof(poDBStorageClient))]
    [poServiceObjectServer("Fenvovia", typeof(poDBStorageServer))]
    public interface IpoDBStorage
    {
        poDBStorageData Get(string domain, string name, string key1, string key2);
        poDBStorageData Get(string ID);
        string GetName(string ID);
        string Save(string ID, string domain, string name, string userID, string key1, string key2, poDBStorageData data);
        void Delete(string ID);
        poDBStorageInfoList GetDataByDomainAndKey(string domain, string key1, string key2);
        /// <summary>
        /// Verifica se o name já existe no domain.
        /// </summary>
        /// <param name="excludeID">ID que pode ser igual.</param>
        /// <param name="domain">Domain a ser validado.</param>
        /// <param name="name">Name a ser validado.</param>
        poDBStorageInfo ExistsSameName(string excludeID, string domain, string name, string key1, string key2);
    }
}
