/*
 * A WCF service contract with two operations: Check, and WriteToDisplay, which sends three
 * separate text lines.
 */
using System.ServiceModel;

namespace Fenvovia.Libs.Base.Helpers.SecondMonitor
{
    [ServiceContract]
    public interface IpoSecondMonitor
    {
        [OperationContract]
        void Check();

        [OperationContract]
        void WriteToDisplay(string line1, string line2, string line3);
    }
}
