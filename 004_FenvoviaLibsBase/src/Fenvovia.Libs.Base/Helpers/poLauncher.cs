/*
 * Builds WCF channel factories for the launcher service over TCP, taking the server address from
 * the "data" broker configuration item. poLauncher is a lazily created single instance reached
 * through Instance. CreateTcpFactory returns a new, unopened factory on each call.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Fenvovia.Libs.Base.Config;
using Fenvovia.Libs.Config;

namespace Fenvovia.Libs.Base.Helpers.Launcher
{
    public class poLauncher
    {
        private static poLauncher _instance = null;

        private poLauncher()
        {
        }

        public static poLauncher Instance
        {
            get
            {
                // The first access creates the instance; later accesses return the same one.
                if( _instance == null )
                {
                    _instance = new poLauncher();
                }
                return _instance;
            }
        }

        public ChannelFactory<IpoLauncherService> CreateTcpFactory()
        {
            // GetOrCreate("data") supplies LauncherServer, which becomes the endpoint address.
            poBrokerConfigItem b = poConfigFactory.Instance.Create<poBrokerConfigItem>()
            .GetOrCreate("data");
            ChannelFactory<IpoLauncherService> _tcpFactory;

            var binding = new NetTcpBinding()
            {
                MaxConnections = 1000,
                MaxBufferPoolSize = 0x7fffffff,
                MaxReceivedMessageSize = 0x7fffffff,
                MaxBufferSize = int.MaxValue,
                ListenBacklog = 500,
                ReaderQuotas =
          {
            MaxDepth = int.MaxValue,
            MaxStringContentLength = int.MaxValue,
            MaxArrayLength = int.MaxValue,
            MaxBytesPerRead = int.MaxValue,
            MaxNameTableCharCount = int.MaxValue
          },
                Security = {Mode = SecurityMode.None}
            };
            // The TCP binding is rebuilt as a CustomBinding from its elements, which keeps its
            // quotas and no-security setting. The 30-minute receive and send timeouts are then set
            // on that CustomBinding.
            var customBinding = new CustomBinding(binding.CreateBindingElements());
            customBinding.ReceiveTimeout = TimeSpan.FromMinutes(30);
            customBinding.SendTimeout = TimeSpan.FromMinutes(30);

            // poLauncher does not store the factory; the caller owns opening, using and closing
            // it.
            _tcpFactory = new ChannelFactory<IpoLauncherService>(
            new ServiceEndpoint(
                ContractDescription.GetContract(typeof(IpoLauncherService)),
                customBinding,
                new EndpointAddress(b.LauncherServer))
            );
            return _tcpFactory;
        }
    }
}
