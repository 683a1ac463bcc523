/*
 * Holds the settings for a second monitor as a serializable config item, stored as the
 * poConfigDirectory attribute describes. The constructor sets the defaults, and each property is
 * serialized as its own XML element.
 */
using Fenvovia.Libs.Config;
using System;

namespace Fenvovia.Libs.Base.Helpers.SecondMonitor
{
    [Serializable]
    [poConfigDirectory("SecondMonitor", "cfg", true, false, true)]
    public class poSecondMonitorCfg : poConfigItem
    {
        public poSecondMonitorCfg()
        {
            // Client and server default to the same endpoint.
            ClientURL = "net.pipe://localhost/pylonsecondmonitor/instance";
            ServerURL = "net.pipe://localhost/pylonsecondmonitor/instance";
            Monitor = 1;
            SlideTimeout = 5000;
            // Layout starts empty rather than null, so it is never missing from the serialized
            // XML.
            Layout = string.Empty;
            TextDisplayFontSize = 20;
        }

        /// <summary>
        /// Active is not set in the constructor, so it starts false.
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public bool Active { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string ServerURL { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string ClientURL { get; set; }

        [System.Xml.Serialization.XmlElement]
        public short Monitor { get; set; }

        /// <summary>
        /// ImagesDirectory has no default and stays null, so XmlSerializer leaves its element out.
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public string ImagesDirectory { get; set; }

        [System.Xml.Serialization.XmlElement]
        public int SlideTimeout { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string Layout { get; set; }

        [System.Xml.Serialization.XmlElement]
        public int TextDisplayFontSize { get; set; }
    }
}
