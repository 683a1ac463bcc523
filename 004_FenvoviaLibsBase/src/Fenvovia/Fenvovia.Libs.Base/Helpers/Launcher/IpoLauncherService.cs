/*
 * A WCF contract with sessions allowed. Every call is keyed by storage name and returns a version
 * number, a list of string triples per mode, or one sized, numbered packet for a triple of that
 * same shape.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace Fenvovia.Libs.Base.Helpers.Launcher
{
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IpoLauncherService
    {
        [OperationContract]
        int GetVersion(string storageName);
        [OperationContract]
        List<Tuple<string, string, string>> FilesMD5(string storageName, int mode);
        [OperationContract]
        Tuple<int, byte[]> GetPacket (string storageName, Tuple<string, string, string> file, int size, int packet);
    }
}
