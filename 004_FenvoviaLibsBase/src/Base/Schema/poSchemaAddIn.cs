/*
 * Base class that an extension derives from to describe itself and to hook into the application's
 * lifecycle: before and after a database sync, at login, and when the metadata model is built.
 * LicenceIsValid parses the Licence string as XML, checks its signature through
 * poSignatureVerificator and deserializes a poVendorLicence. It compares that licence's expiry
 * with the link timestamp read from the PE header of the extension's own DLL, which is cached
 * after the first read. The two AssemblyIsValid overloads deserialize the same licence and match
 * an assembly name against its semicolon-separated list. IsValidSN checks a serial number against
 * the SerialNumbers table that subclasses override.
 */
using System;
using System.Collections.Generic;
using Fenvovia.Libs.Base.Interfaces;
using Fenvovia.Libs.Base.Helpers;

using System.Security.Cryptography.X509Certificates;
using System.IO;
using Newtonsoft.Json;
using Fenvovia.Libs.Base.Extensibility;


namespace Fenvovia.Libs.Base.Schema
{
    /// <summary>
    /// Eventuali metodi invocati dall'applicazione
    /// </summary>
    #region "poSchemaAddIn"
    public abstract class poSchemaAddIn
    {
        public abstract string Version { get; }
        public abstract int DbVersion { get; }
        public abstract string Description { get; }
        public abstract Guid ID { get; }
        public abstract DateTime VersionDate { get; }
        public abstract string Vendor { get; }




        public abstract string Licence { get; }


        /// <summary>
        /// Array di Tuple <numeroseriale, chiave autorizzazione, data scadenza>
        /// </summary>
        protected virtual Tuple<string, string, string>[] SerialNumbers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get 
            {
                // The base table is empty, and IsValidSN treats an empty table as accepting any
                // serial, so serials are only enforced by subclasses that override this.
                return new Tuple<string, string, string>[0];
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsValidSN(string serialNumber)
        {
            // Convert.ToString turns a null domain name into an empty string, so ToUpper does not
            // throw; when the upper-cased domain equals the fixed name, the table is not consulted
            // at all.
            if (System.Convert.ToString(System.Environment.UserDomainName).ToUpper() == "VALNOLIO")
            {
                return true;
            }

            // With no entries, any input is accepted, null included.
            if (SerialNumbers.Length == 0)
                return true;

            Boolean valid = false;

            foreach (var tuple in SerialNumbers)
            {
                // Only the serial in Item1 is compared, ignoring case, so "ab-12" matches "AB-12";
                // the key and expiry items are not read, and the loop stops at the first match.
                if (string.Compare(tuple.Item1, serialNumber, true) == 0)
                {
                    valid = true;
                    break;
                }
            }

            return valid;
        }

        /// <summary>
        /// cb eseguita prima di sincronizzare il bd da una versione x ad una superiore
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="errors"></param>
        /// <param name="fromVer"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void BeforeSync(IpoAppContext appContext, List<string> errors, int fromVer) { }

        /// <summary>
        /// cb eseguita dopo aver sincronizzato il bd da una versione x ad una superiore
        /// </summary>
        /// <param name="appContext"></param>
        /// <param name="errors"></param>
        /// <param name="fromVer"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void AfterSync(IpoAppContext appContext, List<string> errors, int fromVer) { }

        /// <summary>
        /// classe che contiene le eventuali classi aggiuntive della business logic
        /// </summary>
        /// <param name="appContext"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual poDataMetadataModel BuildMetadataModel(IpoAppContext appContext)
        {
            // Subclasses override this to supply a model holding their extra business classes.
            return poSys.Create<poDataMetadataModel>(appContext);
        }


        /// <summary>
        /// Cb chiamato quando l'operatore si logga ma non è stata ancora inizializzata l'applicazione
        /// </summary>
        /// <param name="appContext"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void Login(IpoAppContext appContext)
        {

        }


        /// <summary>
        /// Estrae epoch time da formato PE
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DateTime GetLinkerTime(string filePath)
        {
            // Offset 60 in the DOS header holds the file position of the PE signature; the COFF
            // timestamp sits 8 bytes past it, after the 4-byte signature, machine and section
            // count.
            const int peHeaderOffset = 60;
            const int linkerTimestampOffset = 8;
            // Only the first 2048 bytes are read; if the PE header lies beyond them, ToInt32
            // throws.
            byte[] b = new byte[2048];
            // Starting from Stream.Null lets the finally block close something harmlessly when the
            // FileStream constructor throws.
            Stream s = Stream.Null;
            try
            {
                s = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                    s.Close();
            }
            int i = System.BitConverter.ToInt32(b, peHeaderOffset);
            // The stamp counts seconds from the Unix epoch in UTC; 86400 lands exactly one day
            // after it.
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + linkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // Only the Hours part of the local offset is added, so a +05:30 zone shifts the result
            // by 5 hours.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }

        /// <summary>
        /// Data di compilazione del dll che definisce l'estensione
        /// </summary>
        DateTime? _versionDate = null;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DateTime GetVersionDate()
        {
            // Cached per instance, so the DLL is read at most once per add-in object.
            if (!_versionDate.HasValue)
                _versionDate =  GetLinkerTime(this.GetType().Assembly.Location);

            return _versionDate.Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool LicenceIsValid()
        {
            var valid = false;

            var doc = new System.Xml.XmlDocument();
            // Whitespace is part of the signed content; dropping it would change what the
            // signature check sees.
            doc.PreserveWhitespace = true;
            // Licence must be well-formed XML; LoadXml throws otherwise.
            doc.LoadXml(Licence);
            if (poSignatureVerificator.VerifyXml(doc))
            {
                var obj = poSignatureVerificator.Deserialize(doc, typeof(poVendorLicence));
                if (obj != null)
                {
                    // Expires is taken as ticks and compared with the DLL's build time, not the
                    // current time, so a build made before expiry keeps passing afterwards.
                    valid = new DateTime(((poVendorLicence)obj).Expires) >= GetVersionDate();
                }
            }

            return valid;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AssemblyIsValid(poExtensionItem extItem)
        {
            // Starting from true means that a licence which fails to deserialize, or lists no
            // assemblies, allows every assembly.
            bool retVal = true;

            var doc = new System.Xml.XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(Licence);

            var vendorLic = (poVendorLicence)poSignatureVerificator.Deserialize(doc, typeof(poVendorLicence));
            if (vendorLic != null && !string.IsNullOrEmpty(vendorLic.Assemblies))
            {
                foreach (var s in vendorLic.Assemblies.Split(';'))
                {
                    // An entry matches the exact name, or, when it ends in "*", acts as a prefix:
                    // "Plugins.*" becomes "Plugins." and accepts "Plugins.Sales", ignoring case.
                    // If nothing matches, the last entry's false is returned.
                    retVal = s.Equals(extItem.AssemblyName, StringComparison.OrdinalIgnoreCase)
                        || (s.EndsWith("*")
                             && extItem.AssemblyName.StartsWith(s.Replace('*', ' ').Trim(), StringComparison.OrdinalIgnoreCase));
                    if (retVal)
                        break;
                }
            }

            return retVal;
        }


        /// <summary>
        /// Applies the same matching rules as the overload above, using the file name of
        /// asm.Location without its extension.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Boolean AssemblyIsValid(System.Reflection.Assembly asm)
        {
            bool retVal = true;

            var doc = new System.Xml.XmlDocument();
            doc.PreserveWhitespace = true;
            doc.LoadXml(Licence);

            var vendorLic = (poVendorLicence)poSignatureVerificator.Deserialize(doc, typeof(poVendorLicence));
            if (vendorLic != null && !string.IsNullOrEmpty(vendorLic.Assemblies))
            {
                foreach (var s in vendorLic.Assemblies.Split(';'))
                {
                    retVal = s.Equals(System.IO.Path.GetFileNameWithoutExtension(asm.Location), StringComparison.OrdinalIgnoreCase)
                        || (s.EndsWith("*")
                             && System.IO.Path.GetFileNameWithoutExtension(asm.Location).StartsWith(s.Replace('*', ' ').Trim(), StringComparison.OrdinalIgnoreCase));
                    if (retVal)
                        break;
                }
            }

            return retVal;
        }
    }

    #endregion //poSchemaAddIn

}
