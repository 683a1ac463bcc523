using System;
using System.IO;
using System.Linq;

namespace Fenvovia.Libs.Base
{
    /// <summary>
    /// poSys: data directories and file names.
    /// All data lives under DiskDataFolder: app setting "poDiskDataFolder", else environment variable
    /// FENVOVIA_DISK_DATA_FOLDER, else &lt;common application data&gt;/Fenvovia. The User* directories are per user
    /// (Users/&lt;user name&gt;/...), the others shared (GlobalConfig -> Config, Temp -> Temp, ...).
    /// </summary>
    public partial class poSys
    {
        public static string DiskDataFolder
        {
            get
            {
                return Setting("poDiskDataFolder", "FENVOVIA_DISK_DATA_FOLDER",
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Fenvovia"));
            }
        }

        public static string GetDirectory(poSysDirectoryType type)
        {
            string name = type.ToString();
            if (name.StartsWith("User"))
            {
                return Path.Combine(DiskDataFolder, "Users", FilenameRemoveInvalidChars(CurrentUserName), name.Substring(4));
            }
            if (name.StartsWith("Global"))
            {
                name = name.Substring(6);
            }
            return Path.Combine(DiskDataFolder, name);
        }

        public static string GetDirectoryAndCreate(poSysDirectoryType type)
        {
            string dir = GetDirectory(type);
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string GetDirectoryFileName(poSysDirectoryType type, string fileName)
        {
            return Path.Combine(GetDirectory(type), fileName);
        }

        /// <summary>
        /// New file name for a big data block kept on disk until the client has read it
        /// </summary>
        public static string BigDataFileName()
        {
            return Path.Combine(GetDirectoryAndCreate(poSysDirectoryType.TempFiles), "bd" + SequentialGuid() + ".dat");
        }

        /// <summary>
        /// Removes the characters that are not allowed in a file name (on any system)
        /// </summary>
        public static string FilenameRemoveInvalidChars(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }
            char[] invalid = Path.GetInvalidFileNameChars().Concat("\\/:*?\"<>|").ToArray();
            return new string(fileName.Where(c => c >= ' ' && Array.IndexOf(invalid, c) < 0).ToArray());
        }
    }
}
