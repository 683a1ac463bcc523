// Stand-in for the generated client of the EU VIES service checkVatService (outside, not reachable here):
// a SOAP client of its checkVat operation over the binding and address the caller gives.
using System.ServiceModel;
using System.ServiceModel.Channels;
using VatRequestModels;
using VatResponseModels;

namespace VatClient
{
    [ServiceContract(Namespace = "urn:ec.europa.eu:taxud:vies:services:checkVat")]
    public interface ICheckVatPort
    {
        [OperationContract(Action = "", ReplyAction = "*")]
        CheckVatResponse checkVat(CheckVatRequest request);
    }

    public class VatServiceClient : ClientBase<ICheckVatPort>
    {
        public VatServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public void CheckVatDetails(ref string countryCode, ref string vatNumber, out bool valid, out string name, out string address)
        {
            CheckVatResponse response = Channel.checkVat(new CheckVatRequest() { countryCode = countryCode, vatNumber = vatNumber });
            countryCode = response.countryCode;
            vatNumber = response.vatNumber;
            valid = response.valid;
            name = response.name;
            address = response.address;
        }
    }
}
