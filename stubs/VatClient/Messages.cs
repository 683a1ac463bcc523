// Stand-in for the generated message contracts of the EU VIES service checkVatService (outside):
// checkVat as the client sends and reads it; checkVatApprox only named, as nothing calls it.
using System.ServiceModel;

namespace VatRequestModels
{
    [MessageContract(WrapperName = "checkVat", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class CheckVatRequest
    {
        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;
    }
}

namespace VatResponseModels
{
    [MessageContract(WrapperName = "checkVatResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class CheckVatResponse
    {
        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 0)]
        public string countryCode;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 1)]
        public string vatNumber;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 2)]
        public string requestDate;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 3)]
        public bool valid;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 4)]
        public string name;

        [MessageBodyMember(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", Order = 5)]
        public string address;
    }
}

namespace ApproxVatRequestModels
{
    [MessageContract(WrapperName = "checkVatApprox", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class CheckVatApproxRequest
    {
    }
}

namespace ApproxVatResponseModels
{
    [MessageContract(WrapperName = "checkVatApproxResponse", WrapperNamespace = "urn:ec.europa.eu:taxud:vies:services:checkVat:types", IsWrapped = true)]
    public class CheckVatApproxResponse
    {
    }
}
