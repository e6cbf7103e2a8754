using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Net;
using System.IO;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.Core.v5
{
    public static partial class EndpointHelper
    {
        public static Uri ServiceUri { get; private set; }
        internal static string hostnameCache;
        public static string Hostname
        {
            get
            {
                if (hostnameCache == null)
                {
                    hostnameCache = Settings.Nlm.Service.Hostname;
                    if (hostnameCache == null)
                        hostnameCache = Dns.GetHostName();
                    if (hostnameCache == null)
                        hostnameCache = "localhost";
                }
                return hostnameCache;
            }
        }
        /// <summary>
        /// Creates a <see cref="Binding"/> for the supplied endpoint address.
        /// </summary>
        /// <param name="address">The <see cref="Uri"/> containing the URL information for the endpoint.</param>
        /// <returns>A <see cref="Binding"/> that can be used to connect to the endpoint.</returns>
        public static Binding CreateBinding(Uri address)
        {
            if (address == null)
                throw new ArgumentNullException("address");

            switch(address.Scheme)
            {
                case "http":
                case "https":
                    var http = new BasicHttpBinding();
                    http.Security.Mode = BasicHttpSecurityMode.None;
                    return http;

                case "net.tcp":
                    var tcp = new NetTcpBinding(SecurityMode.None, false);
                    tcp.PortSharingEnabled = (int.MaxValue == address.Port);
                    return tcp;

                case "net.pipe":
                    var pipe = new NetNamedPipeBinding();
                    pipe.Security.Mode = NetNamedPipeSecurityMode.Transport;
                    return pipe;
            }
            throw new NotSupportedException("BindingNotSupported".Localize(null, address.Scheme));
        }
        /// <summary>
        /// Creates a <see cref="ChannelFactory{TChannel}"/> for a Proxy/Channle of <typeparamref name="T"/>
        /// </summary>
        /// <typeparam name="T">The type of <see cref="Proxy"/> to create.</typeparam>
        /// <param name="address">The endpoint address to connect to.</param>
        /// <returns>A channel of <typeparamref name="T"/>.</returns>
        public static T CreateChannel<T>(Uri address)
        {
            var factory = new ChannelFactory<T>(EndpointHelper.CreateBinding(address), address.ToString());
            return factory.CreateChannel();
        }
        /// <summary>
        /// Closes the <see cref="ICommunicationObject"/> if possible.  If the channel is already closed, faulted, or aborted, no
        /// action is performed for that channel, since it's theoretically already dead.
        /// </summary>
        /// <param name="obj">A <see cref="ICommunicationObject"/> to try to close.</param>
        public static void CloseClient<TChannel>(TChannel channel) where TChannel : class
        {
            if (channel == null)
                throw new ArgumentNullException("channel");
            var obj = channel as ICommunicationObject;
            if (obj == null)
                throw new ArgumentException("ChannelIsntReferenceFormat".Localize(), "channel");

            if (obj.State == CommunicationState.Opened)
            {
                try
                {
                    obj.Close();
                }
                catch (Exception e)
                {
                    if (!IsCommunicationFault(e))
                        throw;
                }
            }
        }
        /// <summary>
        /// Creates a <see cref="NetworkLicenseMonitorController"/> proxy for the controller running on the specified endpoint.
        /// </summary>
        /// <param name="host">The URI where the controller is located.</param>
        /// <returns>A <see cref="NetworkLicenseMonitorControllerClient"/>.</returns>
        public static NetworkLicenseMonitorControllerClient ConnectMonitor(Uri host)
        {
            Uri[] tcps = GetAddresses(host, NlmEndpointType.Nlm);
            if (tcps == null || tcps.Length == 0)
                return null;

            for (int i = 0; i < 3; i++)
            {
                try
                {
                    var proxy = new NetworkLicenseMonitorControllerClient();
                    proxy.Connect(tcps[0]);
                    return proxy;
                }
                catch (EndpointNotFoundException)
                {
                    //sleep for a bit and retry.  It may just be in the process of starting up
                    System.Threading.Thread.Sleep(1000);
                    continue;
                }
            }
            return null;
        }

        public static string BuildLogFilePath(string prefix)
        {
            var now = DateTime.Now;
            var timeStamp = now.ToString("yyyy-MM-dd_HH-mm-ss_fff");
            var logFolder = Settings.Nlm.Shared.LogFolder;
            var fileName = String.Format(Settings.Nlm.Shared.LogFileName, timeStamp, prefix);
            return Path.Combine(logFolder, fileName);
        }
        public static Stream OpenLogStream(string prefix)
        {
            string tmp;
            return OpenLogStreamAt(prefix, out tmp);
        }
        public static Stream OpenLogStreamAt(string prefix, out string fileName)
        {
            fileName = BuildLogFilePath(prefix);

            string folder = Path.GetDirectoryName(fileName);
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            return new FileStream(fileName, FileMode.Create);
        }

        public static bool IsCommunicationFault(Exception e)
        {
            return (e is TimeoutException) || (e is FaultException) || (e is CommunicationObjectFaultedException) ||
                        (e is System.IO.IOException) || (e is System.Net.Sockets.SocketException) || (e is CommunicationException) ||
                        (e is System.Net.Sockets.SocketException) || (e is ObjectDisposedException);
        }

        public static Uri[] GetServiceUris(ServiceHost host)
        {
            var result = new List<Uri>();

            foreach (var endpoint in host.Description.Endpoints)
            {
                if (endpoint.Contract.ContractType != typeof(IMetadataExchange))
                    result.Add(endpoint.Address.Uri);
            }
            var addrs = result.Distinct().ToArray();
            return addrs;
        }
    }
}
