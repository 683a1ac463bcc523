using System;
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.ExtRules
{
    /// <summary>
    /// Rule added to a table by customization (poCustomizationExtRulesData)
    /// </summary>
    [Serializable]
    public abstract class poExtRuleBase
    {
    }

    /// <summary>
    /// The field must have a value
    /// </summary>
    [Serializable]
    public class poExtRuleRequiredValue : poExtRuleBase
    {
        public string FieldName { get; set; }
    }

    /// <summary>
    /// A warning is given when the field has no value
    /// </summary>
    [Serializable]
    public class poExtRuleWarningIfEmtpy : poExtRuleBase
    {
        public string FieldName { get; set; }
    }

    [Serializable]
    public class poExtRulesCollection
    {
        public poExtRulesCollection()
        {
            Items = new List<poExtRuleBase>();
        }

        public List<poExtRuleBase> Items { get; set; }
    }
}
