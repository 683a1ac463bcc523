/*
 * Disposable telephony server contract that posts and reads phone messages keyed by client ID,
 * computer name and phone line address.
 */
using System;
using Fenvovia.Libs.Base.Attributes;

namespace Fenvovia.Libs.Base.Interfaces
{
    public interface IpoTapiServer : IDisposable
    {
        object PostPhoneMessage(string clientID, string computerName, string phoneLineAddress, string phoneNumber, int action);

        object GetPhoneMessage(string clientID, string computerName, string phoneLineAddress);

    }
}
