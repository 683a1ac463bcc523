/*
 * Keeps one XML document per app user on disk, holding import errors, string settings, keyed
 * conflict-style records and per-entity sync version numbers. The constructor loads or creates
 * that file only when the user manager authenticates, and every other method works on the loaded
 * document. Writing methods change the document in memory and then save the whole file, so it
 * always mirrors the last change. Counting methods and the XSLT-based HTML reports only read the
 * in-memory document.
 */
using ZaldeMex.DesktopApp.Helpers;
using ZaldeMex.DesktopApp.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace ZaldeMex.DesktopApp.Classes
{
    public class Storage
    {
        /// <summary>
        /// Whole file held in memory; reads never reload from disk, so edits made to the file
        /// elsewhere after loading are not seen.
        /// </summary>
        XDocument xml;
        public string _storagePath;

        public Storage()
        {
            if (AppHelper.Application.UserManager.Authenticate())
            {
                // CommonApplicationData is shared by all Windows accounts on the machine, so files
                // are kept apart only by the app username, e.g. user1 gives user1_Storage.xml
                // under the Consts.Domain folder.
                _storagePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Consts.Domain, AppHelper.Application.UserManager.Username + "_Storage.xml");
                (new FileInfo(_storagePath)).Directory.Create();
                if (!File.Exists(_storagePath))
                {
                    // A new file starts with the three sections, and general notifications are on
                    // (showgeneral = 1).
                    xml = new XDocument(
                        new XElement("root",
                            new XElement("importerrors"),
                            new XElement("settings"),
                            new XElement("notifications", new XAttribute("showgeneral", 1))
                        ));
                    xml.Save(_storagePath);
                }
                else
                {
                    xml = XDocument.Load(_storagePath);
                    // Files created before the notifications section existed get it added and
                    // saved; other missing sections are added later by the methods that need them.
                    if (xml.Root.Element("notifications") == null)
                    {
                        xml.Root.Add(new XElement("notifications", new XAttribute("showgeneral", 1)));
                        xml.Save(_storagePath);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one error per id: an empty message or an id already recorded leaves the document as
        /// is, so the first message for an id wins. The file is saved in every case, and the tray
        /// count is refreshed only when a new entry was added and notification is true.
        /// </summary>
        internal void AddImportError(string id, string message, bool valid, bool notification = false)
        {
            var xid = id;
            if (xml.Root != null)
            {
                var root = xml.Root;
                if (root.Element("importerrors") == null) root.Add(new XElement("importerrors"));
                var err = root.Element("importerrors");

                if (!string.IsNullOrEmpty(message))
                {
                    if (!err.Elements("importerror").Attributes("id").Any(attr => attr.Value == xid))
                    {
                        // The message goes into a CDATA section so markup in it is kept as text;
                        // the date is local time.
                        var p = new XElement("importerror",
                            new XElement("date", DateTime.Now),
                            new XElement("file", new XCData(message)),
                            new XElement("valid", valid)
                        );
                        p.SetAttributeValue("id", xid);
                        err.Add(p);
                        if(notification)
                        {
                            AppHelper.Application.SystemTray.RefreshErrorCount();
                        }
                    }
                }
            }
            xml.Save(_storagePath);
        }

        /// <summary>
        /// Returns the named attribute of the settings element. A missing attribute makes First
        /// throw, which the catch turns into an empty string, so missing and empty settings look
        /// the same to callers.
        /// </summary>
        internal string Setting(string name)
        {
            try
            {
                if (xml.Root != null)
                {
                    var root = xml.Root;
                    if (root.Element("settings") != null)
                    {
                        return root.Element("settings").Attributes(name).First().Value;
                    }
                }
            }
            catch
            {
                return string.Empty;

            }
            return string.Empty;
        }

        /// <summary>
        /// Creates the settings section if needed. Any error, including a failed save, is swallowed
        /// and the caller gets no signal.
        /// </summary>
        internal void SetSetting(string name, string value)
        {
            try
            {
                if (xml.Root != null)
                {
                    var root = xml.Root;
                    if (root.Element("settings") == null)
                    {
                        root.Add(new XElement("settings"));
                    }
                    root.Element("settings").SetAttributeValue(name, value);
                }
                xml.Save(_storagePath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores a record under a container named name + "s", e.g. name "conflict" gives
        /// conflicts/conflict. The dictionary must hold elementID with a non-empty value. A record
        /// whose elementID child has the same value is removed first, so each key value appears
        /// once.
        /// </summary>
        internal void AddConflict(string elementID, string name, Dictionary<string, object> value)
        {
            if (value.ContainsKey(elementID) && xml.Root != null)
            {
                var root = xml.Root;
                if(root.Element(name + "s") == null)
                {
                    root.Add(new XElement(name + "s"));
                }
                var errors = root.Element(name + "s");
                if (!string.IsNullOrEmpty(value[elementID].ToString()))
                {
                    var val = errors.Elements(name).Where(x => x.Element(elementID).Value == value[elementID].ToString()).SingleOrDefault();
                    if (val != null)
                    {
                        val.Remove();
                    }
                    // Each dictionary entry becomes a child element named by its key, so keys must
                    // be valid XML names; values are written as text.
                    var def = new XElement(name, value.Select(kv => new XElement(kv.Key, kv.Value)));
                    errors.Add(def);
                    xml.Save(_storagePath);
                }
            }
        }

        /// <summary>
        /// Empties the container but keeps it. An empty name clears "conflicts", the container
        /// AddConflict uses for name "conflict". The file is saved even if nothing was found.
        /// </summary>
        internal void RemoveConflicts(string name = "")
        {
            XElement errors = null;
            if (xml.Root != null)
            {
                var root = xml.Root;
                if (!string.IsNullOrEmpty(name))
                {
                    errors = root.Element(name + "s");
                }
                else
                {
                    errors = root.Element("conflicts");
                }
            }
            if (errors != null)
            {
                errors.RemoveNodes();
            }
            xml.Save(_storagePath);
        }

        internal int GetErrorCount()
        {
            // Sum of import error entries and conflict records.
            return this.GetImportErrorCount() + this.GetConflictCount();
        }

        internal int GetImportErrorCount()
        {
            var count = 0;
            var root = xml.Root;
            if (root != null)
            {
                // Descendants counts matching elements anywhere in the tree, not only under
                // importerrors.
                count = root.Descendants("importerror").Count();
            }
            return count;
        }

        internal int GetConflictCount()
        {
            var count = 0;
            var root = xml.Root;
            if (root != null)
            {
                // Counts only elements named "conflict", i.e. records added with name "conflict".
                count = root.Descendants("conflict").Count();
            }
            return count;
        }

        internal string GetErrorsHTML()
        {
            return this.GenerateHTML("Data/importerrors.xslt");
        }


        internal string GetConflictsHTML()
        {
            return this.GenerateHTML("Data/conflicts.xslt");
        }


        /// <summary>
        /// Collects every query element anywhere in the document, such as records written by
        /// AddConflict with name "query". Entity and id are lower-cased and the query text is kept
        /// as is. Returns an empty list when there are none.
        /// </summary>
        internal List<Dictionary<string, string>> GetSyncElements(string entity, ProductTypeEnum product)
        {
            List<Dictionary<string, string>> response = new List<Dictionary<string, string>>();
            var root = xml.Root;
            if (root != null)
            {
                var queries = root.Descendants("query");
                if (queries.Count() > 0)
                {
                    foreach (var p in queries)
                    {
                        // Each query element must have ECSYNCENTITY, ECQUERY and ECID children.
                        var ent = p.Element("ECSYNCENTITY").Value.ToLower();
                        var query = p.Element("ECQUERY").Value;
                        var id = p.Element("ECID").Value.ToLower();
                        
                        response.Add(new Dictionary<string, string>
                        {
                            {"entity",ent },
                            {"query",query },
                            {"id",id }
                        });
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Adds or updates the syncversion for an entity, matched case-sensitively by its entity
        /// attribute. E.g. ("customers", 42) yields &lt;syncversion
        /// entity="customers"&gt;42&lt;/syncversion&gt;, then the file is saved.
        /// </summary>
        internal void UpdateSyncVersion(string Entity, long version)
        {
            var root = xml.Root;
            if (root == null)
            {
                root = new XElement("root");
                xml = new XDocument(root);
            }
            var vers = root.Element("syncversions");
            if(vers == null)
            {
                vers = new XElement("syncversions");
                root.Add(vers);
            }
            var v = vers.Elements("syncversion").Where(p => p.Attribute("entity").Value == Entity).FirstOrDefault();
            if (v == null)
            {
                v = new XElement("syncversion");
                v.SetAttributeValue("entity", Entity);
                vers.Add(v);
            }
            v.SetValue(version);
            xml.Save(_storagePath);
        }

        /// <summary>
        /// Returns null when the entity has no record. Missing root or syncversions elements are
        /// created in memory only; nothing is saved here.
        /// </summary>
        internal long? GetSyncVersion(string Entity)
        {
            long? version = null;
            var root = xml.Root;
            if (root == null)
            {
                root = new XElement("root");
                xml = new XDocument(root);
            }
            var vers = root.Element("syncversions");
            if (vers == null)
            {
                vers = new XElement("syncversions");
                root.Add(vers);
            }
            var v = vers.Elements("syncversion").Where(p => p.Attribute("entity").Value == Entity).FirstOrDefault();
            if (v != null)
            {
                // The stored text is parsed back to a long.
                version = Convert.ToInt64(v.Value);
            }
            return version;
        }

        /// <summary>
        /// Loads and compiles the stylesheet on each call from a path relative to the working
        /// directory, then transforms the whole in-memory document into a string.
        /// </summary>
        private string GenerateHTML(string file)
        {
            var result = "";
            using (TextWriter w = new StringWriter())
            {
                XslCompiledTransform tran = new XslCompiledTransform();
                tran.Load(System.Xml.XmlReader.Create(file));
                tran.Transform(xml.CreateReader(), null, w);
                result = w.ToString();
            }
            return result;
        }
    }
}
