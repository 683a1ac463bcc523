/*
 * Serializable settings object with one Active flag, false on construction and written by
 * XmlSerializer as an XML element.
 */
using System;

namespace Fenvovia.Libs.Base.Daemons
{
    [Serializable]
    public class poDaemonSetup
    {

        public poDaemonSetup()
        {
            Active = false;
        }

        private bool fActive;
        [System.Xml.Serialization.XmlElement]
        public bool Active
        {
            get { return fActive; }
            set { fActive = value; }
        }

    }
}
