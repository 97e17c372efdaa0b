// Stand-in for the host system's device message server, reached through the Service Bus relay: its contract, and a
// server that listens through the stand-in relay for each server ID it is started with, writes each message it gets
// to its output and answers with a reply made from that message. Mono's net.tcp gives each endpoint a port of its
// own, so one endpoint takes the relay namespace's paths and answers those of other server IDs with a fault.
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using Microsoft.ServiceBus;

namespace DeviceMessageServer
{
    [ServiceContract]
    public interface IDeviceMessageServer
    {
        [OperationContract]
        string SendMessage(string xmlMessage);
    }

    public interface IDeviceMessageServerChannel : IDeviceMessageServer, IClientChannel { }

    public class DeviceMessageServerStandIn : IDeviceMessageServer
    {
        private static string[] _serverIDs;

        public string SendMessage(string xmlMessage)
        {
            var serverID = OperationContext.Current.IncomingMessageHeaders.To.Segments.Last();
            if (!_serverIDs.Contains(serverID))
                throw new EndpointNotFoundException("No host listens for server ID " + serverID);
            Console.WriteLine(serverID + ": " + xmlMessage);
            return "Host " + serverID + " received: " + xmlMessage;
        }

        public static ServiceHost Open(params string[] serverIDs)
        {
            _serverIDs = serverIDs;
            var host = new ServiceHost(typeof(DeviceMessageServerStandIn));
            host.AddServiceEndpoint(typeof(IDeviceMessageServer), new NetTcpRelayBinding(),
                                    ServiceBusEnvironment.CreateServiceUri("sb", "examplerelay", ""));
            host.Open();
            foreach (var endpoint in host.ChannelDispatchers.Cast<ChannelDispatcher>().SelectMany(d => d.Endpoints))
                endpoint.AddressFilter = new MatchAllMessageFilter();
            return host;
        }
    }
}
