using System;
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// A kind of customization (pocustomization.pocusttype = ID), got through IpoCustomization.GetService&lt;T&gt;.
    /// Its records are read and written through the customization that created it.
    /// </summary>
    public abstract class poCustomizationService : IpoAppContextInit
    {
        private string fID;
        private string fDescription;
        private poCustomizationBase fCustomization;
        private IpoAppContext fAppContext;

        /// <summary>
        /// A service known by its type: the type's full name is its ID.
        /// </summary>
        protected poCustomizationService()
        {
            fID = poSys.TypeFullNameToUniqueName(GetType());
            fDescription = GetType().Name;
        }

        protected poCustomizationService(Guid id, string description)
        {
            fID = id.ToString();
            fDescription = description;
        }

        public string ID
        {
            get { return fID; }
        }

        public string Description
        {
            get { return fDescription; }
        }

        public poCustomizationBase Customization
        {
            get { return fCustomization; }
            internal set { fCustomization = value; }
        }

        public IpoAppContext AppContext
        {
            get { return fAppContext; }
        }

        void IpoAppContextInit.Init(IpoAppContext appContext)
        {
            fAppContext = appContext;
        }

        protected poCustomizationData Get(string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            return Customization.Get(ID, objectKey, groupID, userID, key3, key4, key5, name, false);
        }

        protected poCustomizationData GetOrDefault(string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            return Customization.Get(ID, objectKey, groupID, userID, key3, key4, key5, name, true);
        }

        protected void Save(string objectKey, string groupID, string userID, string key3, string key4, string key5, string name, poCustomizationData data)
        {
            Customization.Save(ID, objectKey, groupID, userID, key3, key4, key5, name, data);
        }

        protected void Delete(string objectKey, string groupID, string userID, string key3, string key4, string key5, string name)
        {
            Customization.Delete(ID, objectKey, groupID, userID, key3, key4, key5, name);
        }

        /// <summary>
        /// Forgets the cached records of an object key (all of the service's with null).
        /// </summary>
        protected void Clear(string objectKey)
        {
            Customization.ClearObject(ID, objectKey);
        }
    }
}
