/*
 * Stores configuration objects of type T as one file each in a per-type directory, written as XML
 * or, when T carries poConfigJsonFormattedAttribute, as JSON, and optionally encrypted. Attributes
 * on T set the format and encryption in the constructor, and ProcessAttribute sets the root
 * directory, extension, global or user scope and alias mode; it must run before any file path is
 * built. Every public read or write runs inside poSys.InterprocessLock, keyed on the closed
 * generic type name, so all callers working with the same T share one lock. Reads detect
 * encryption file by file, while writes encrypt only when IsEncrypted is set. With aliases on,
 * items are found by CfgAliasFileName by loading the whole list rather than by opening one file.
 */
using Newtonsoft.Json;
using Fenvovia.Libs.Config;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Config
{
    /// <summary>
    /// T must derive from poConfigItem, which supplies the CfgFileName, CfgAliasFileName and
    /// OnDeserialize members used below.
    /// </summary>
    public class poConfig<T> where T : poConfigItem
    {
        #region Private Properties
        private string _subFolder;
        private bool _isEncrypted;
        private bool _jsonFormat;
        private string _root;
        private string _extension;
        private bool _global;
        private bool _useAliases;
        #endregion

        /// <summary>
        /// Encryption is switched on only when T itself carries poConfigEncryptedAttribute and
        /// poConfigSetup.IsEncrypted is also true. The false argument means attributes inherited
        /// from base types are ignored, both here and for the JSON attribute.
        /// </summary>
        private poConfig ()
        {
            var customEncrypted = typeof(T).GetCustomAttributes(typeof(poConfigEncryptedAttribute), false);
            IsEncrypted = customEncrypted.Length > 0 && poConfigSetup.IsEncrypted;
            customEncrypted = typeof(T).GetCustomAttributes(typeof(poConfigJsonFormattedAttribute), false);
            IsJsonFormat = customEncrypted.Length > 0;
        }

        #region Public Properties
        public bool IsEncrypted
        {
            get
            {
                return _isEncrypted;
            }
            private set
            {
                _isEncrypted = value;
            }
        }
        public bool IsJsonFormat
        {
            get
            {
                return _jsonFormat;
            }
            private set
            {
                _jsonFormat = value;
            }
        }
        public string Root
        {
            get
            {
                return _root;
            }
            private set
            {
                _root = value;
            }
        }
        public string Extension
        {
            get
            {
                return _extension;
            }
            private set
            {
                _extension = value;
            }
        }
        public bool Global
        {
            get
            {
                return _global;
            }
            private set
            {
                _global = value;
            }
        }
        public bool UseAliases
        {
            get
            {
                return _useAliases;
            }
            private set
            {
                _useAliases = value;
            }
        }
        /// <summary>
        /// Setting a subfolder moves every later path built by FileName, GetList and SaveList under
        /// Root, and the directory is created at once. Null or empty points back to Root itself.
        /// </summary>
        public String SubFolder
        {
            get
            {
                return _subFolder;
            }
            set
            {
                _subFolder = value;
                if (!Directory.Exists(RealRoot))
                {
                    Directory.CreateDirectory(RealRoot);
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Example: with Root ending in Printers and _subFolder "Site1", the result is
        /// Printers\Site1. With a null or empty subfolder, it is Root unchanged.
        /// </summary>
        private string RealRoot
        {
            get
            {
                return !String.IsNullOrEmpty(_subFolder) ? Path.Combine(Root, _subFolder) : Root;
            }
        }
        #endregion
        /// <summary>
        /// Reads the directory settings from poConfigDirectoryAttribute on T. The attribute must be
        /// present, or indexing [0] throws. The attribute's Directory is combined under either the
        /// global or the per-user config directory, depending on Global, and is created if it is
        /// missing. Until this runs, Root and Extension are null.
        /// </summary>
        internal void ProcessAttribute ()
        {
            var directoryProps = (poConfigDirectoryAttribute[])typeof(T).GetCustomAttributes(typeof(poConfigDirectoryAttribute), false);
            Root = directoryProps[0].Directory;
            Extension = directoryProps[0].Extension;
            Global = directoryProps[0].Global;
            UseAliases = directoryProps[0].UseAliases;
            if (Global)
            {
                Root = Path.Combine(poSys.GetDirectory(poSysDirectoryType.GlobalConfig), Root);
            }
            else
            {
                Root = Path.Combine(poSys.GetDirectory(poSysDirectoryType.UserConfig), Root);
            }
            if (!Directory.Exists(Root))
            {
                Directory.CreateDirectory(Root);
            }
        }

        /// <summary>
        /// Example: name "main" with Extension "xml" gives RealRoot\main.xml.
        /// </summary>
        public string FileName(string name)
        {
            return Path.Combine(RealRoot,  name) + "." + Extension;
        }

        /// <summary>
        /// Loads every file in the current directory while holding the lock; see GetListWithoutLock
        /// for how broken files are handled.
        /// </summary>
        public List<T> GetList()
        {
            return poSys.InterprocessLock(GetType().FullName, () => GetListWithoutLock());
        }

        /// <summary>
        /// Makes the directory hold exactly the given items. Each item is saved, then every
        /// existing file with the extension that no item maps to is deleted. An empty list
        /// therefore deletes all of them.
        /// </summary>
        public void SaveList(List<T> items)
        {
            poSys.InterprocessLock(GetType().FullName, () => 
            {
                // Paths are compared upper-cased, so an existing file Main.XML and an item whose
                // file name is main with extension xml count as the same file, and that file is
                // kept.
                var sysFiles = Directory.GetFiles(RealRoot, "*." + Extension, SearchOption.TopDirectoryOnly).ToList();
                var sourcePathList = new List<string>();
                foreach (var path in sysFiles)
                {
                    sourcePathList.Add(path.ToUpper());
                }

                foreach (var item in items)
                {
                    var fileName = FileName(item.CfgFileName);
                    var indexInList = sourcePathList.IndexOf(fileName.ToUpper());

                    // remove the (eventually) existing path so we don't delete the files we want to save!
                    if (indexInList != -1)
                    {
                        sourcePathList.RemoveAt(indexInList);
                    }

                    // Save takes its own InterprocessLock on the same key inside this one.
                    Save(item);
                }

                foreach (var path in sysFiles.Where(p => sourcePathList.Contains(p.ToUpper())))
                {
                    // Clears attributes such as read-only first, since File.Delete refuses
                    // read-only files.
                    File.SetAttributes(path, FileAttributes.Archive);
                    File.Delete(path);
                }
            });
        }

        /// <summary>
        /// Without aliases, this opens the single file for name. A missing file, or any error while
        /// reading or deserializing, gives null, and errors go to poSys.SilentException. With
        /// aliases, the whole list is loaded and the first item whose CfgAliasFileName equals name
        /// with case-sensitive comparison is returned, or null if none matches.
        /// </summary>
        public T Get(string name)
        {
            return poSys.InterprocessLock(GetType().FullName, () =>
            {
                if (!_useAliases)
                {
                    try
                    {
                        var fileName = FileName(name);
                        if (File.Exists(fileName))
                        {
                            var serializer = new ConfigSerializer(IsJsonFormat);
                            // Encryption is detected from the file itself, so plain and encrypted
                            // files can both be read whatever IsEncrypted says.
                            using (TextReader reader = poConfigFactory.IsEncryptedFile(fileName) ? poConfigFactory.DecryptFile(fileName) : new StreamReader(fileName))
                            {
                                var item = serializer.Deserialize(reader);
                                // OnDeserialize runs on the loaded item before it is returned.
                                item.OnDeserialize();
                                return item;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        poSys.SilentException(e);
                    }
                    return null;
                }
                else
                {
                    return GetList().FirstOrDefault(p => p.CfgAliasFileName == name);
                }
            });
        }

        /// <summary>
        /// Builds a new T in memory without writing it. A null or empty name leaves both file names
        /// at T's defaults. With aliases, only the alias is set, and CfgFileName keeps whatever T
        /// assigns.
        /// </summary>
        public T Create(string name)
        {
            return poSys.InterprocessLock(GetType().FullName, () =>
                {
                    var item = Activator.CreateInstance<T>();
                    if (!String.IsNullOrEmpty(name))
                    {
                        item.CfgAliasFileName = name;
                        if (!_useAliases)
                        {
                            item.CfgFileName = name;
                        }
                    }
                    return item;
                });
        }

        /// <summary>
        /// With aliases, the item is first looked up by alias to find its real file name. If
        /// nothing matches, fileName stays empty, File.Exists returns false and nothing is deleted.
        /// </summary>
        public void Delete(string name)
        {
            poSys.InterprocessLock(GetType().FullName, () =>
            {
                var fileName = String.Empty;
                if (!_useAliases)
                {
                    fileName = FileName(name);
                }
                else
                {
                    var item = GetList().Find(p => p.CfgAliasFileName == name);
                    if(item != null)
                    {
                        fileName = FileName(item.CfgFileName);                        
                    }
                }
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                return default(T);
            });
        }

        /// <summary>
        /// Returns the stored item or a fresh one that has not been saved, so the caller must call
        /// Save to keep it.
        /// </summary>
        public T GetOrCreate(string name)
        {
            return poSys.InterprocessLock(GetType().FullName, () =>
            {
                var item = Get(name);
                if (item != null)
                    return item;
                else
                {
                    return Create(name);
                }
            });
        }

        /// <summary>
        /// Same as GetOrCreate, but a newly created item is written at once, so the next Get with
        /// the same name finds it.
        /// </summary>
        public T GetOrCreateAndSave(string name)
        {
            return poSys.InterprocessLock(GetType().FullName, () =>
            {
                var item = Get(name);
                if (item != null)
                    return item;
                else
                {
                    item = Create(name);
                    Save(item);
                }
                return item;
            });
        }

        /// <summary>
        /// Writes the item to FileName(graph.CfgFileName), replacing any file already there.
        /// </summary>
        public void Save(T graph)
        {
            poSys.InterprocessLock(GetType().FullName, () =>
            {
                var fileName = FileName(graph.CfgFileName);
                var serializer = new ConfigSerializer(IsJsonFormat);
                if (!IsEncrypted)
                {
                    using (TextWriter writer = new StreamWriter(fileName))
                    {
                        serializer.Serialize(writer, graph);
                    }

                }
                else
                {
                    // Encrypted items are serialized into memory first, and the text is handed to
                    // poConfigFactory.EncryptFile together with the target path.
                    using (TextWriter writer = new StringWriter())
                    {
                        serializer.Serialize(writer, graph);
                        poConfigFactory.EncryptFile(fileName, writer.ToString());
                    }
                }
            });
        }
        #region Private Methods
        /// <summary>
        /// Reads each top-level file that matches the extension. A file that fails to open or
        /// deserialize is reported through SilentException and skipped, so one broken file does not
        /// stop the rest. The caller must already hold the lock.
        /// </summary>
        private List<T> GetListWithoutLock()
        {
            var graphList = new List<T>();

            foreach (var fileName in Directory.GetFiles(RealRoot, "*." + Extension, SearchOption.TopDirectoryOnly))
            {
                var serializer = new ConfigSerializer(IsJsonFormat);
                try
                {
                    using (var reader = poConfigFactory.IsEncryptedFile(fileName) ? poConfigFactory.DecryptFile(fileName) : new StreamReader(fileName))
                    {
                        var item = serializer.Deserialize(reader);
                        item.OnDeserialize();
                        graphList.Add(item);
                    }
                }
                catch (Exception e)
                {
                    poSys.SilentException(e);
                }
            }
            return graphList;
        }
        #endregion

        /// <summary>
        /// Chooses Newtonsoft's JsonSerializer or XmlSerializer for T once per instance, and
        /// Serialize and Deserialize dispatch on whichever was stored.
        /// </summary>
        private class ConfigSerializer
        {
            private object _serializer;

            public ConfigSerializer(bool forceJson = false)
            {
                if (forceJson)
                {
                    _serializer = new JsonSerializer();
                }
                else
                {
                    _serializer = new XmlSerializer(typeof(T));
                }
            }

            public void Serialize(TextWriter writer, T item)
            {
                if(_serializer is JsonSerializer jsonParser)
                {
                    jsonParser.Serialize(writer, item);
                }
                else if(_serializer is XmlSerializer xmlParser)
                {
                    xmlParser.Serialize(writer, item);
                }
            }

            public T Deserialize(TextReader reader)
            {
                if (_serializer is JsonSerializer jsonParser)
                {
                    return (T)jsonParser.Deserialize(reader, typeof(T));
                }
                else if (_serializer is XmlSerializer xmlParser)
                {
                    return (T)xmlParser.Deserialize(reader);
                }
                return default(T);
            }
        }
    }
}
