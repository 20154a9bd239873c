using System;
using System.Transactions;
using CytaNex.ProxyClient;
using Unity;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.Data;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;

namespace ZalbeNex.ClientAccessService
{
    public static class AccessServiceFactory
    {
        /// <summary>
        /// Version of currently connected server. Connection logic *RECOMENDED* to update this
        /// value when connecting to server. It resets on each application restart.
        /// </summary>
        public static Version CurrentServerVersion { get; set; }

        internal static Version DefaultSuppliedVersion { get; private set; }

        private static readonly IDatabaseManager DatabaseManager;

        static AccessServiceFactory()
        {
            DatabaseManager = IoC.Container.Resolve<IDatabaseManager>();
            DefaultSuppliedVersion = new Version(3, 0, 123, 173);
            CurrentServerVersion = null;
        }

        /// <summary>
        /// Creates required service.
        /// </summary>
        /// <param name="profile">Profile of the user to use proxy.</param>
        /// <param name="proxySettings">Proxy stored settings.</param>
        /// <param name="serviceSettings"></param>
        public static IClientAccessService CreateService(IReplicatorOptionsProfile profile, IProxySettings proxySettings, ServiceSettings serviceSettings)
        {
            if (profile.ServerType == ServerType.Scout4)
            {
                return new Scout4AccessService(profile, DatabaseManager);
            }

            // Mono's net.tcp client channel leaves a transaction of its own as the thread's ambient one, which
            // the thread's next database connection would enlist in: the thread's own comes back.
            var ambientTransaction = Transaction.Current;
            IClientAccessService service;
            try
            {
                service = (!proxySettings.ProxyManual || proxySettings.ProxyType == ProxyType.NoProxy) ?
                    (IClientAccessService)new Scout3AccessService(profile, serviceSettings)
                    : new Scout3ProxyAccessService(profile, proxySettings, serviceSettings);
            }
            finally
            {
                Transaction.Current = ambientTransaction;
            }

            if (CurrentServerVersion == null)
            {
                CurrentServerVersion = service.ServerVersion;
            }

            return service;
        }
    }
}
