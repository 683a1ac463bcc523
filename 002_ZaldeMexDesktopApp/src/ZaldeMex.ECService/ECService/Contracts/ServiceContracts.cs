/*
 * Defines the data contracts the service exchanges: an error message, a parent record with owner,
 * company and parent contact fields, and two result shapes for account-sharing calls. Parent,
 * ShareAccountDataResult and ShareAccountResult implement IExtensibleDataObject, so members the
 * receiver does not know are kept in ExtensionData and written back when the object is serialized
 * again. Parent also has two computed display properties that are left out of the contract.
 */
using EvriVex;
using System.Runtime.Serialization;
using System.ServiceModel;
using ZaldeMex.DesktopApp;

namespace ZaldeMex.ECService.Contracts
{
    [DataContract]
    public class ECServiceError
    {
        [DataMember]
        public string Message { get; set; }    
    }

    [DataContract]
    public class Parent : IExtensibleDataObject
    {
        [DataMember]
        public string ACUSERACCOUNTID { get; set; }

        [DataMember]
        public int ACSTATUS { get; set; }

        [DataMember]
        public string ECOWNERID { get; set; }

        [DataMember]
        public string ECCOMPANYID { get; set; }

        [DataMember]
        public string ECACCOUNTDATAID { get; set; }

        [DataMember]
        public string ECOWNERFIRSTNAME { get; set; }

        [DataMember]
        public string ECOWNERLASTNAME { get; set; }

        [DataMember]
        public string ECOWNERVAT { get; set; }

        [DataMember]
        public string ECOWNERPHONENUMBER { get; set; }

        [DataMember]
        public string ECOWNERCELLNUMBER { get; set; }

        [DataMember]
        public string ECCOMPANYNAME { get; set; }

        [DataMember]
        public string ECCOMPANYFIRSTNAME { get; set; }

        [DataMember]
        public string ECCOMPANYLASTNAME { get; set; }

        [DataMember]
        public string ECCOMPANYVAT { get; set; }

        [DataMember]
        public string ECCOMPANYPHONENUMBER { get; set; }

        [DataMember]
        public string ECCOMPANYCELLNUMBER { get; set; }

        [DataMember]
        public string PARENTFIRSTNAME { get; set; }

        [DataMember]
        public string PARENTLASTNAME { get; set; }

        [DataMember]
        public string PARENTVAT { get; set; }

        [DataMember]
        public string PARENTPHONENUMBER { get; set; }

        [DataMember]
        public string PARENTCELLNUMBER { get; set; }

        /// <summary>
        /// Marked IgnoreDataMember, so this value is never sent; it is rebuilt from the three
        /// company name fields on each read.
        /// </summary>
        [IgnoreDataMember]
        public string ECCOMPANYNAME2
        {
            get {
                    var ret = "";
                    // Length > 1 means a one-character value counts as missing and is skipped.
                    if (ECCOMPANYLASTNAME != null && ECCOMPANYLASTNAME.Length > 1)
                    {
                        ret = ECCOMPANYLASTNAME;
                    }

                    if (ECCOMPANYFIRSTNAME != null && ECCOMPANYFIRSTNAME.Length > 1)
                    {
                        // With no usable last name, the result starts with a space, e.g. first
                        // "Ann" alone gives " Ann".
                        ret += " " + ECCOMPANYFIRSTNAME;
                    }

                    if (ECCOMPANYNAME != null && ECCOMPANYNAME.Length > 1)
                    {
                        // Example: last "Smith", first "Ann", company "Acme" gives "Smith Ann
                        // (Acme)".
                        ret += " (" + ECCOMPANYNAME + ")";
                    }

                    // When both personal names are null or empty, the company name replaces the
                    // earlier " (Acme)" form with plain "Acme". This also covers a one-character
                    // company name that the length check above skipped.
                    if(string.IsNullOrEmpty(ECCOMPANYLASTNAME) && string.IsNullOrEmpty(ECCOMPANYFIRSTNAME) && !string.IsNullOrEmpty(ECCOMPANYNAME))
                    {
                        ret = ECCOMPANYNAME;
                    }

                    return ret;


                }
        }

        [IgnoreDataMember]
        public string PARENTDETAILS
        {
            // String concatenation treats null as empty, so with both fields null this returns
            // "()".
            get { return this.PARENTLASTNAME + "(" + this.PARENTVAT + ")"; }
        }

        /// <summary>
        /// Holds members that were received but are not declared here, so they survive a round
        /// trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract]
    public class ShareAccountDataResult : IExtensibleDataObject
    {
        [DataMember]
        public string STATUS { get; set; }

        [DataMember]
        public string PIN { get; set; }

        [DataMember]
        public string OWNERID { get; set; }

        [DataMember]
        public string USERID { get; set; }

        [DataMember]
        public string UNREGUSERACCID { get; set; }

        [DataMember]
        public string CMPVAT { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

    [DataContract]
    public class ShareAccountResult : IExtensibleDataObject
    {
        [DataMember]
        public string CODE { get; set; }

        [DataMember]
        public string MSG { get; set; }

        [DataMember]
        public string PIN { get; set; }

        [DataMember]
        public string EMAIL { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }

}
