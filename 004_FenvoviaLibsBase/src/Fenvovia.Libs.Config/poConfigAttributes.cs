using System;

namespace Fenvovia.Libs.Config
{
    /// <summary>
    /// Folder (under the global or the user config directory) and file extension of a config item type (read by poConfig&lt;T&gt;)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class poConfigDirectoryAttribute : Attribute
    {
        public poConfigDirectoryAttribute(string directory, string extension, bool global, bool useAliases, bool shared)
        {
            Directory = directory;
            Extension = extension;
            Global = global;
            UseAliases = useAliases;
            Shared = shared;
        }

        public string Directory { get; private set; }
        public string Extension { get; private set; }
        public bool Global { get; private set; }
        public bool UseAliases { get; private set; }
        public bool Shared { get; private set; }
    }

    /// <summary>
    /// Config items of this type are saved encrypted (while poConfigSetup.IsEncrypted is on)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class poConfigEncryptedAttribute : Attribute
    {
    }

    /// <summary>
    /// Config items of this type are saved as JSON instead of XML
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class poConfigJsonFormattedAttribute : Attribute
    {
    }

    /// <summary>
    /// Switches the encryption of the config items marked with poConfigEncryptedAttribute
    /// </summary>
    public static class poConfigSetup
    {
        static poConfigSetup()
        {
            IsEncrypted = true;
        }

        public static bool IsEncrypted { get; set; }
    }
}
