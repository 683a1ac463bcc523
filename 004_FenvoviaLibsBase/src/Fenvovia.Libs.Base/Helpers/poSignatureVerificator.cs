using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Serialization;

namespace Fenvovia.Libs.Base.Helpers
{
    /// <summary>
    /// Signed XML documents (vendor licences of add-ins): the signature must be valid and made with the X509 certificate
    /// the document carries, and that certificate must be valid for this machine (its chain ends at a trusted root).
    /// </summary>
    public static class poSignatureVerificator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool VerifyXml(XmlDocument doc)
        {
            try
            {
                XmlNodeList nodes = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                if (nodes.Count != 1)
                {
                    return false;
                }

                SignedXml signedXml = new SignedXml(doc);
                signedXml.LoadXml((XmlElement)nodes[0]);

                foreach (KeyInfoClause clause in signedXml.KeyInfo)
                {
                    KeyInfoX509Data x509 = clause as KeyInfoX509Data;
                    if ((x509 == null) || (x509.Certificates == null))
                    {
                        continue;
                    }
                    foreach (X509Certificate2 certificate in x509.Certificates)
                    {
                        if (signedXml.CheckSignature(certificate, false))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
            }
            return false;
        }

        /// <summary>
        /// The object that the document (without its signature) holds, or null when it does not hold a t.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object Deserialize(XmlDocument doc, Type t)
        {
            try
            {
                XmlDocument content = (XmlDocument)doc.Clone();
                XmlNodeList nodes = content.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
                for (int i = nodes.Count - 1; i >= 0; i--)
                {
                    nodes[i].ParentNode.RemoveChild(nodes[i]);
                }
                using (XmlNodeReader reader = new XmlNodeReader(content.DocumentElement))
                {
                    return new XmlSerializer(t).Deserialize(reader);
                }
            }
            catch (Exception ex)
            {
                poSys.SilentException(ex);
                return null;
            }
        }
    }
}
