using System.ServiceModel;

namespace Fenvovia.Libs.Base.Helpers.SecondMonitor
{
    public partial class poSecondMonitorClient
    {
        private partial class poSecondMonitorClientWCF
        {
            /// <summary>
            /// Client of the second monitor service listening on the named pipe given by the configuration (poSecondMonitorCfg.ClientURL)
            /// </summary>
            public poSecondMonitorClientWCF(string url)
                : base(new NetNamedPipeBinding(), new EndpointAddress(url))
            {
            }
        }
    }
}
