/*
 * Serializable record naming a send target by domain and object-type codes, an object string and a
 * recipient ID.
 */
namespace Fenvovia.Libs.Base.Mail
{
    using System;

    [Serializable]
    public class poSendEmailInfo
    {
        public short Domain { get; set; }

        public short ObjectType { get; set; }

        public string Object { get; set; }

        public string RecipientID { get; set; }
    }
}
