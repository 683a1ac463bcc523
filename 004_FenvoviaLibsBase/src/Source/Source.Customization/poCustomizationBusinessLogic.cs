/*
 * A customization record is a list of items, each pairing a method name with a raw script byte
 * array and a kind. poCustomizationBusinessLogicData holds that list under a typed Object member.
 * poCustomizationBusinessLogic reads the record with GetEveryone and falls back to an empty record
 * when nothing of this type is stored. Save deletes the stored entry when the list is empty
 * instead of writing an empty record, so a later Get yields a fresh empty record either way.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Customization
{
    [Serializable]
    public class poBusinessLogicCustomizationDataItem
    {

        public poBusinessLogicCustomizationDataItem()
        {
        }

        private string fMethod;
        public string Method
        {
            get { return fMethod; }
            set { fMethod = value; }
        }

        private byte[] fScript;
        public byte[] Script
        {
            get { return fScript; }
            set { fScript = value; }
        }

        private poCustomizationBusinessLogicDataItemKind fKind;
        public poCustomizationBusinessLogicDataItemKind Kind
        {
            get { return fKind; }
            set { fKind = value; }
        }
    }

    [Serializable]
    public class poCustomizationBusinessLogicData : Fenvovia.Libs.Base.Helpers.poCustomizationData
    {
        public poCustomizationBusinessLogicData() : base()
        {
            // Starting with an empty list lets Save read Count on a freshly built record without a
            // null check.
            Object = new List<poBusinessLogicCustomizationDataItem>();
        }

        private List<poBusinessLogicCustomizationDataItem> fObject;
        /// <summary>
        /// 'new' hides the base member, so code reaching this object through a poCustomizationData
        /// reference sees the base Object, not this list.
        /// </summary>
        public new List<poBusinessLogicCustomizationDataItem> Object
        {
            get { return fObject; }
            set { fObject = value; }
        }

    }

    public class poCustomizationBusinessLogic : Fenvovia.Libs.Base.Helpers.poCustomizationServiceBase
    {
        public new poCustomizationBusinessLogicData Get(string objectKey)
        {
            // 'as' turns a missing entry and an entry of another customization type alike into
            // null.
            poCustomizationBusinessLogicData a = GetEveryone(objectKey) as poCustomizationBusinessLogicData;
            if (a == null)
            {
                a = new poCustomizationBusinessLogicData();
            }
            return a;
        }

        public void Save(string objectKey, poCustomizationBusinessLogicData data)
        {
            // An empty list removes the entry, e.g. clearing all items and saving leaves nothing
            // stored for objectKey.
            if (data.Object.Count == 0)
            {
                DeleteEveryone(objectKey);
                return;
            }
            SaveEveryone(objectKey, data);
        }
    }

}
