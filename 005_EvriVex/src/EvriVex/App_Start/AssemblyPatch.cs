/*
 * Declares a WCF client contract for a SOAP VAT-number check service. checkVat and checkVatApprox
 * each take a generated request wrapper and return the matching response wrapper, and
 * ConfigurationName ties the contract to endpoint configuration.
 */
using System;

namespace VatServices {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [global::System.ServiceModel.ServiceContractAttribute(Namespace="urn:ec.europa.eu:taxud:vies:services:checkVat", ConfigurationName="checkVatService.checkVatPortType")]
    internal interface ICheckVatService {
        
        [global::System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        VatResponseModels.CheckVatResponse checkVat(VatRequestModels.CheckVatRequest request);
        
        [global::System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        ApproxVatResponseModels.CheckVatApproxResponse checkVatApprox(ApproxVatRequestModels.CheckVatApproxRequest request);
    }
}
