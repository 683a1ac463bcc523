/*
 * Defines a WCF service contract whose operations greet the caller and share account data for a
 * company VAT number and a user name or VAT. They also stop account or data sharing for a user
 * account and list all children. The sharing operations take a language string. Each operation
 * declares ECServiceError as a fault contract, so a failure can reach clients as a typed SOAP
 * fault rather than a generic one.
 */
namespace ZaldeMex.ECService
{
    using ZaldeMex.ECService.Contracts;
    using System.Collections.Generic;
    using System.ServiceModel;

    /// <summary>
    /// WCF exposes only interface members marked OperationContract, so a new method needs that
    /// attribute to be callable.
    /// </summary>
    [ServiceContract]

    public interface IECService
    {            
        [FaultContract(typeof(ECServiceError))]                   
        [OperationContract]       
        string Hello();

        [FaultContract(typeof(ECServiceError))]
        [OperationContract]        
        List<ShareAccountDataResult> ShareAccountData(string companyvat, string usernameorvat, string language);
        
        [FaultContract(typeof(ECServiceError))]                            
        [OperationContract]        
        string StopAccountSharing(string userid, string unreguseraccid, string language);

        [FaultContract(typeof(ECServiceError))]                    
        [OperationContract]        
        string StopDataSharing(string userid, string unreguseraccid, string companyvat, string language);

        [FaultContract(typeof(ECServiceError))]                    
        [OperationContract]        
        List<Child> GetAllChildren();
    }
}
