/*
 * Stores ext-rules customizations per object key as a poExtRulesCollection wrapped in a
 * serializable record. Two services, Simple and Complex, carry identical Get and Save logic and
 * differ only by class. Get returns the stored record when it is of this type, otherwise a new
 * record with an empty collection. Save removes the entry when the collection has no items instead
 * of persisting an empty one.
 */
using System;
using Fenvovia.Libs.Base.Helpers;
using Fenvovia.Libs.Base;
using Fenvovia.Libs.Base.ExtRules;

namespace Fenvovia.Libs.Base.Customization
{
    [Serializable]
    public class poCustomizationExtRulesData : Fenvovia.Libs.Base.Helpers.poCustomizationData
    {

        public poCustomizationExtRulesData()
            : base()
        {
            // Creating the collection here lets Save read Rules.Items.Count on new records.
            Rules = new poExtRulesCollection();
        }

        private poExtRulesCollection fRules;
        public poExtRulesCollection Rules
        {
            get { return fRules; }
            set { fRules = value; }
        }

    }

    public class poCustomizationExtRulesSimple : Fenvovia.Libs.Base.Helpers.poCustomizationServiceBase
    {
        public new poCustomizationExtRulesData Get(string objectKey)
        {
            // Anything stored under the key that is not this record type is treated as absent.
            poCustomizationExtRulesData a = GetEveryone(objectKey) as poCustomizationExtRulesData;
            if (a == null)
            {
                a = new poCustomizationExtRulesData();
            }
            return a;
        }

        public void Save(string objectKey, poCustomizationExtRulesData data)
        {
            // Zero rules deletes the stored entry, so Get afterwards returns a fresh empty record.
            if (data.Rules.Items.Count == 0)
            {
                DeleteEveryone(objectKey);
                return;
            }
            SaveEveryone(objectKey, data);
        }
    }

    public class poCustomizationExtRulesComplex : Fenvovia.Libs.Base.Helpers.poCustomizationServiceBase
    {
        public new poCustomizationExtRulesData Get(string objectKey)
        {
            poCustomizationExtRulesData a = GetEveryone(objectKey) as poCustomizationExtRulesData;
            if (a == null)
            {
                a = new poCustomizationExtRulesData();
            }
            return a;
        }

        public void Save(string objectKey, poCustomizationExtRulesData data)
        {
            // Same empty-means-delete rule as the Simple service.
            if (data.Rules.Items.Count == 0)
            {
                DeleteEveryone(objectKey);
                return;
            }
            SaveEveryone(objectKey, data);
        }
    }

}
