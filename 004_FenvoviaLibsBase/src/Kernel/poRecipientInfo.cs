/*
 * Holds one message recipient's address, identifiers, type code, role and name as settable
 * properties. It is serializable, and RecptRole starts as To.
 */
using System;

namespace Fenvovia.Libs.Base.Helpers
{
    [Serializable()]
    public class poRecipientInfo
    {
        public poRecipientInfo()
        {
            RecptRole = poRecipientRole.To;
        }
        public string EmailAddr { get; set; }
        public string RecipientID { get; set; }
        public Int16 RecipientType { get; set; }
        public string CntcID { get; set; }
        public string ExtraID { get; set; }
        public poRecipientRole RecptRole { get; set; }
        public string Name { get; set; }
    }
}
