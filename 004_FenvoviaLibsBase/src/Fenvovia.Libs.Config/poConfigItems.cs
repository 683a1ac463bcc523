using System;
using Fenvovia.Libs.Base.Config;

namespace Fenvovia.Libs.Config
{
    /// <summary>
    /// A work area (server the explorer connects to)
    /// </summary>
    [Serializable]
    [poConfigDirectory("WorkAreas", "cfg", false, true, false)]
    public class poWorkArea : poConfigItem
    {
        public poWorkArea()
        {
            CfgID = Guid.NewGuid().ToString();
            ServerAddress = "http://localhost:7001/";
        }

        [System.Xml.Serialization.XmlElement]
        public string CfgID { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string ServerAddress { get; set; }
    }

    /// <summary>
    /// Explorer defaults of the user
    /// </summary>
    [Serializable]
    [poConfigDirectory("Explorer", "cfg", false, false, false)]
    public class poExplorerConfigItem : poConfigItem
    {
        [System.Xml.Serialization.XmlElement]
        public string LastWorkArea { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string CultureUIName { get; set; }
    }

    /// <summary>
    /// Credentials of the file (FTP) server of the external storage
    /// </summary>
    [Serializable]
    [poConfigEncrypted]
    [poConfigDirectory("FileServer", "cfg", true, false, false)]
    public class poFileServerConfigItem : poConfigItem
    {
        [System.Xml.Serialization.XmlElement]
        public string Username { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string Password { get; set; }

        /// <summary>
        /// Username and Password kept encrypted with the secret key of the external storage
        /// </summary>
        public void LoadCredentials(string secretKey, out string username, out string password)
        {
            username = String.IsNullOrEmpty(Username) ? Username : poConfigFactory.DecryptText(Username, secretKey);
            password = String.IsNullOrEmpty(Password) ? Password : poConfigFactory.DecryptText(Password, secretKey);
        }
    }

    /// <summary>
    /// Address of the launcher service
    /// </summary>
    [Serializable]
    [poConfigDirectory("Broker", "cfg", true, false, false)]
    public class poBrokerConfigItem : poConfigItem
    {
        public poBrokerConfigItem()
        {
            LauncherServer = "net.tcp://localhost:7002/pylonlauncher";
        }

        [System.Xml.Serialization.XmlElement]
        public string LauncherServer { get; set; }
    }

    /// <summary>
    /// End point of the hub service
    /// </summary>
    [Serializable]
    [poConfigDirectory("HubService", "cfg", true, false, false)]
    public class poHubServiceConfigEndPoint : poConfigItem
    {
        public poHubServiceConfigEndPoint()
        {
            DefaultPort = 7003;
            ChannelAddress = "http://localhost:7003";
        }

        [System.Xml.Serialization.XmlElement]
        public bool Active { get; set; }

        [System.Xml.Serialization.XmlElement]
        public bool ChannelAutoDiscovery { get; set; }

        [System.Xml.Serialization.XmlElement]
        public string ChannelAddress { get; set; }

        [System.Xml.Serialization.XmlElement]
        public int DefaultPort { get; set; }
    }
}
