using System;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Egyedi riport hozzáférési jogosultságát leíró sorosítható osztály
    /// </summary>
    [Serializable()]
    public class poCustomReportAccessRight
    {
        string id;
        /// <summary>
        /// A hozzáférés azonosítója (GUID-ként kerül generálásra)
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        short type;
        /// <summary>
        /// Típus (Engedély=0; Tiltása=1;)
        /// </summary>
        public short Type
        {
            get { return type; }
            set { type = value; }
        }
        string usrsID;
        /// <summary>
        /// Felhasználó azonosítója null ha az jogosultság egy csoporthoz tarozzik
        /// </summary>
        public string UsrsID
        {
            get { return usrsID; }
            set { usrsID = value; }
        }
        string usgrID;
        /// <summary>
        /// a Felhasználói csoport azonosítója null ha az jogosultság egy felhasználóhoz tartozik
        /// </summary>
        public string UsgrID
        {
            get { return usgrID; }
            set { usgrID = value; }
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        public poCustomReportAccessRight()
        {
            ID = poSys.SequentialGuid();
        }
    }
}
