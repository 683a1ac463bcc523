/*
 * Validates XML against a set of XSD schemas one fragment at a time. First, namespaces are
 * stripped from the whole document. Then each descendant whose local name matches the first
 * element declared in a loaded schema is put into a namespace built from that name and validated
 * alone. Schemas come in as strings through AddSchema and must be added before validating, because
 * the root names to look for are read from the schema set; with none, nothing is checked and true
 * is returned. The three ValidateDocument overloads differ only in what a failure also does:
 * nothing more, remove the failing fragment, or record it in an error document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace ZaldeMex.Libs.Base.XmlValidation
{
    public class Validator
    {
        /// <summary>
        /// Schemas added so far; each schema contributes one root name, taken from its first
        /// top-level item.
        /// </summary>
        private XmlSchemaSet schemaSet;
        /// <summary>
        /// Keeps only the most recent failure: later events overwrite it, and nothing clears it
        /// between calls.
        /// </summary>
        public ValidationEventArgs validationEventArgs;
        /// <summary>
        /// Sender of that event, which is a node in the validated copy, not in the caller's
        /// document.
        /// </summary>
        public object validationObject;
        /// <summary>
        /// Static, so it is shared by all instances and filled once by GetSchemaList.
        /// </summary>
        private static List<string> schemaList;

        public Validator()
        {
            schemaSet = new XmlSchemaSet();
        }

        public void AddSchema(string strSchema)
        {
            if (!String.IsNullOrEmpty(strSchema))
            {
                // A null target namespace lets the schema's own targetNamespace apply; empty or
                // null text is skipped without error.
                schemaSet.Add(null, XmlReader.Create(new StringReader(strSchema)));
            }
        }
        public bool ValidateDocument(XDocument doc)
        {
            bool valid = true;
            //Remove all namespaces
            doc = createNoNamespaceDocument(doc);

            foreach (string rootname in GetQualifiedRootNames())
            {
                // Descendants excludes the root itself, so a root that matches the name is not
                // checked; ToList fixes the set before any renaming.
                var namespaces = doc.Descendants(rootname).ToList();
                for (int i = 0; i < namespaces.Count(); i++)
                {
                    XElement validationDocument = namespaces.ElementAt(i);
                    // The element and all its descendants stay in this namespace in the caller's
                    // document afterwards; attributes stay unqualified.
                    validationDocument = createNamespacedDocument(validationDocument, String.Format("http://lorlenex.schemas/{0}XmlSchema.xsd", rootname));

                    // Putting an element that already has a parent into a new XDocument copies it,
                    // so validation runs on a detached copy.
                    System.Xml.Schema.Extensions.Validate(new XDocument(validationDocument), schemaSet,
                        (o, e) =>
                        {
                            validationEventArgs = e;
                            validationObject = o;
                            valid = false;
                        });
                }
            }
            return valid;
        }
        public bool ValidateDocument(ref XDocument doc)
        {
            bool valid = true;
            //Remove all namespaces
            doc = createNoNamespaceDocument(doc);

            bool valid_row = true;
            foreach (string rootname in GetQualifiedRootNames())
            {
                var namespaces = doc.Descendants(rootname).ToList();
                for (int i = 0; i < namespaces.Count(); i++)
                {
                    XElement validationDocument = namespaces.ElementAt(i);
                    validationDocument = createNamespacedDocument(validationDocument, String.Format("http://lorlenex.schemas/{0}XmlSchema.xsd", rootname));

                    System.Xml.Schema.Extensions.Validate(new XDocument(validationDocument), schemaSet,
                        (o, e) =>
                        {
                            validationEventArgs = e;
                            validationObject = o;
                            valid = false;
                            // Tracks failure of the current fragment only, so that only failing
                            // fragments are removed.
                            valid_row = false;
                        });

                    if (!valid_row)
                    {
                        // Removes the original element from the caller's document, because the
                        // validated node was a copy.
                        validationDocument.Remove();
                        valid_row = true;
                    }
                }
            }
            return valid;
        }
        public bool ValidateDocument(ref XDocument doc, ref XDocument ErrorDoc)
        {
            bool valid = true;
            XDocument tempErrorDoc = ErrorDoc;
            //Remove all namespaces
            doc = createNoNamespaceDocument(doc);

            List<string> lst = GetQualifiedRootNames();
            // A missing or rootless error document is replaced with one that has an errors root,
            // so appending below never meets a null root.
            if (tempErrorDoc == null || tempErrorDoc.Root == null)
            {
                tempErrorDoc = new XDocument(new XElement("errors"));
            }
            foreach (string rootname in lst)
            {
                var namespaces = doc.Descendants(rootname).ToList();
                for (int i = 0; i < namespaces.Count(); i++)
                {
                    XElement validationDocument = namespaces.ElementAt(i);
                    validationDocument = createNamespacedDocument(validationDocument, String.Format("http://lorlenex.schemas/{0}XmlSchema.xsd", rootname));

                    System.Xml.Schema.Extensions.Validate(new XDocument(validationDocument), schemaSet,
                         (o, e) =>
                         {
                             validationEventArgs = e;
                             validationObject = o;
                             valid = false;
                             // Every event appends its own entry, so one fragment can add several.
                             XElement error = new XElement("error");
                             XElement obj = new XElement("object");
                             XElement msg = new XElement("msg");

                             if (validationObject is XElement)
                             {
                                 // Copies the failing element's parent for context, or the element
                                 // itself when it is the fragment root; attribute failures leave
                                 // object empty.
                                 obj.Add(new XElement((validationObject as XElement).Parent ?? (validationObject as XElement)));
                             }
                             if (validationEventArgs != null &&
                                 !string.IsNullOrWhiteSpace(validationEventArgs.Message))
                             {
                                 msg.SetValue(validationEventArgs.Message);
                             }

                             error.Add(obj);
                             error.Add(msg);

                             tempErrorDoc.Root.Add(error);
                         });
                }
            }
            // Assigned even when everything is valid, in which case the caller gets an errors
            // element that may have no children.
            ErrorDoc = tempErrorDoc;
            return valid;
        }

        public static List<string> GetSchemaList()
        {
            if (schemaList == null)
            {
                schemaList = new List<string>();
                // Runs only on the first call, reading every .xsd file in XmlValidation/Xsd beside
                // the entry assembly; later calls return the cached texts.
                string[] files = System.IO.Directory.GetFiles(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) +
                    "/XmlValidation/Xsd/", "*.xsd");

                foreach (var file in files)
                {
                    using (StreamReader sr = new StreamReader(file))
                    {
                        schemaList.Add(sr.ReadToEnd());
                    }
                }
            }
            return schemaList;
        }
        public List<Dictionary<string, string>> GetSchemaInfo()
        {
            List<Dictionary<string, string>> schemas = new List<Dictionary<string, string>>();

            foreach (XmlSchema file in schemaSet.Schemas())
            {
                // Id is null for a schema without an id attribute; the name comes from the first
                // top-level item, as in GetQualifiedRootNames.
                schemas.Add(new Dictionary<string, string>() { { "id", file.Id }, { "name", (file.Items[0] as XmlSchemaElement).Name } });
            }
            return schemas;
        }
        public List<string> GetQualifiedRootNames()
        {
            List<string> names = new List<string>();
            foreach (XmlSchema schema in schemaSet.Schemas())
            {
                // The first top-level item is assumed to be the root element declaration; any
                // other kind of item makes the cast yield null.
                names.Add((schema.Items[0] as XmlSchemaElement).Name);
            }
            return names;
        }

        private XDocument createNoNamespaceDocument(XDocument doc)
        {
            if (doc.Root != null)
            {
                foreach (XElement el in doc.Root.DescendantsAndSelf())
                {
                    if (el.Name.Namespace != XNamespace.None)
                    {
                        // For example, an element named p:item becomes plain item, whatever
                        // namespace p was bound to.
                        el.Name = XNamespace.None.GetName(el.Name.LocalName);
                    }
                    if (el.Attributes().Where(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None).Any())
                        el.ReplaceAttributes(el.Attributes().Select(a => a.IsNamespaceDeclaration ? null :
                            a.Name.Namespace != XNamespace.None ? new XAttribute(
                                XNamespace.None.GetName(a.Name.LocalName), a.Value) : a));
                }
            }

            return doc;
        }
        private XElement createNamespacedDocument(XElement doc, string nameSpace)
        {
            if (doc != null)
            {
                XNamespace currNamespace = XNamespace.Get(nameSpace);
                // The fragment root and every descendant are renamed, but attributes are left
                // alone and so remain unqualified.
                doc.Name = currNamespace.GetName(doc.Name.LocalName);
                foreach (var el in doc.Descendants())
                {
                    el.Name = currNamespace.GetName(el.Name.LocalName);
                }
            }

            return doc;
        }
    }
}
