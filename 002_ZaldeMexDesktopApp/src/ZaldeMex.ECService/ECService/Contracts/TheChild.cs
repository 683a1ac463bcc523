/*
 * A serializable record that carries one shared-account entry between the service and its clients:
 * account, owner, company and child contact details as strings, plus an integer status.
 * ECService.GetAllChildren builds lists of these from two app-server calls and returns them.
 */
using System.Runtime.Serialization;

namespace ZaldeMex.ECService.Contracts
{
    /// <summary>
    /// DataContract serialization is opt-in, so only members marked DataMember go on the wire, each
    /// under its property name, because no Name is given; renaming a property therefore changes the
    /// contract.
    /// </summary>
    [DataContract]
    public class Child : IExtensibleDataObject
    {
        [DataMember]
        public string ACUSERACCOUNTID { get; set; }
        /// <summary>
        /// The only non-string member, so it reads as 0 rather than null when absent from incoming
        /// data.
        /// </summary>
        [DataMember]
        public int ACSTATUS { get; set; }
        [DataMember]
        public string ACVERIFICATIONPIN { get; set; }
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
        public string CHILDFIRSTNAME { get; set; }
        [DataMember]
        public string CHILDLASTNAME { get; set; }
        [DataMember]
        public string CHILDVAT { get; set; }
        [DataMember]
        public string CHILDPHONENUMBER { get; set; }
        [DataMember]
        public string CHILDCELLNUMBER { get; set; }
        [DataMember]
        public string CHILDUSERID { get; set; }
        [DataMember]
        public string CHILDEMAIL { get; set; }
        [DataMember]
        public string CHILDEMAILUNREGISTERED { get; set; }
        [DataMember]
        public string ECUNREGUSERACCSID { get; set; }

        /// <summary>
        /// Not a DataMember. The serializer fills it with incoming elements it cannot map and
        /// writes them back out, so data from a newer contract survives a round trip through this
        /// type.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
