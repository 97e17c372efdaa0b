/*
 * Exposes a WCF contract whose two operations pass string messages on to other services and return
 * their replies unchanged. DispatchMessage opens a new Service Bus relay channel for each call,
 * addressed by the caller's serverID, and disposes it afterwards. SendMessage forwards to a local
 * net.tcp order-printing service through a static channel that tcpOrderPrintingService creates
 * lazily. Both operations hold the same static lock, so calls run one at a time and the cached
 * channel is only reset while that lock is held.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Web;
using System.Web.Services;
using DeviceMessageServer;
using Microsoft.ServiceBus;
using OrderPrintingServer;

namespace MeridianDevicesServer
{
    [ServiceContract]
    public interface IMeridianMessageServer
    {
        [OperationContract]
        /// <summary>
        /// Send message from the host system to the device, such as a printer or a mobile food device
        /// </summary>
        string SendMessage(string xmlMessage);
        [OperationContract]
        /// <summary>
        /// Send message from a handheld device to the host system
        /// </summary>
        string DispatchMessage(string xmlMessage, string serverID);
    }

    public class MeridianMessageServer : IMeridianMessageServer
    {
        /// <summary>
        /// This field is static, so the lock serializes calls across all service instances.
        /// </summary>
        static string _lock = "lock";
        /// <summary>
        /// Null means the next read of tcpOrderPrintingService builds a new factory and channel.
        /// </summary>
        private static IOrderPrintingService _tcpOrderPrintingService;
        /// <summary>
        /// The factory is kept so a faulted channel can be torn down together with it.
        /// </summary>
        private static ChannelFactory<IOrderPrintingService> _tcpOrderPrintingFactory;
        private static MeridianDevicesServer.OrderPrintingService.IOrderPrintingService _OrderPrintingService;

        public string DispatchMessage(string xmlMessage, string serverID)
        {
            lock (_lock)
            {
                try
                {
                    // The relay address combines the "sb" scheme, the fixed namespace and
                    // serverID, so each server ID reaches its own listener.
                    var factory = new ChannelFactory<IDeviceMessageServerChannel>(new NetTcpRelayBinding(),

                                                                                 new EndpointAddress(
                                                                                     ServiceBusEnvironment.
                                                                                         CreateServiceUri("sb",
                                                                                                          "examplerelay",
                                                                                                          serverID)));

                    // The relay requires a shared access signature token provider before it
                    // accepts this client.
                    factory.Endpoint.Behaviors.Add(new TransportClientEndpointBehavior { TokenProvider = TokenProvider.CreateSharedAccessSignatureTokenProvider("RootManageSharedAccessKey", "YOUR_SHARED_ACCESS_KEY") });
                    // Disposing at the end of every call means no relay connection is reused
                    // between dispatches.
                    using (factory)
                    using (var proxy = factory.CreateChannel())
                    {
                        if (proxy.State == CommunicationState.Faulted)
                        {
                            proxy.Abort();
                            proxy.Open(new TimeSpan(0, 1, 0));
                        }
                        return proxy.SendMessage(xmlMessage);
                    }
                }
                catch (Exception)
                {
                    // Errors reach the caller with their original stack.
                    throw;
                }
            }
         }

        public string SendMessage(string xmlMessage)
        {
            lock (_lock)
            {
                try
                {
                    // The first call here creates the cached channel.
                    return tcpOrderPrintingService.SendMessage(xmlMessage);
                }
                catch (CommunicationObjectFaultedException)
                {
                    ((ICommunicationObject)_tcpOrderPrintingService).Abort();
                    // Aborting the factory too lets the getter rebuild both from scratch.
                    _tcpOrderPrintingFactory.Abort();
                    _tcpOrderPrintingService = null;
                    //Try again
                    try
                    {
                        // The retry happens only once, so a second failure goes to the caller.
                        return tcpOrderPrintingService.SendMessage(xmlMessage);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        public static IOrderPrintingService tcpOrderPrintingService
        {
            get
            {
                if (_tcpOrderPrintingService == null)
                {
                    // The security mode is None. The size limit is 1024 * 64 * 200 = 13,107,200
                    // bytes, and both timeouts are 120 seconds.
                    var binding = new NetTcpBinding(SecurityMode.None) { MaxReceivedMessageSize = 1024 * 64 * 200, SendTimeout = TimeSpan.FromSeconds(120), ReceiveTimeout = TimeSpan.FromSeconds(120) };



                    //1) Create a .Net channel object:
                    var address = new EndpointAddress("net.tcp://localhost:8001/OrderPrintingService");

                    _tcpOrderPrintingFactory = new ChannelFactory<IOrderPrintingService>(binding, address);
                    _tcpOrderPrintingService = _tcpOrderPrintingFactory.CreateChannel();
                }
                return _tcpOrderPrintingService;
            }
        }

        public static MeridianDevicesServer.OrderPrintingService.IOrderPrintingService OrderPrintingService
        {
            get
            {
                if (_OrderPrintingService == null)
                {
                    var binding = new CustomBinding();
                    binding.SendTimeout = TimeSpan.FromSeconds(120);
                    binding.ReceiveTimeout = TimeSpan.FromSeconds(120);
                    binding.Elements.Add(new BinaryMessageEncodingBindingElement());
                    var basicBinding = new BasicHttpBinding();
                    basicBinding.MaxReceivedMessageSize = 1024 * 64 * 200;



                    //1) Create a .Net channel object:
                    var address = new EndpointAddress("http://localhost:8001/OrderPrintingService");

                    // The generated client uses the HTTP binding with the same 13,107,200-byte
                    // limit.
                    _OrderPrintingService = new MeridianDevicesServer.OrderPrintingService.OrderPrintingServiceClient(basicBinding,address);
                }
                return _OrderPrintingService;
            }
        }
    }
}
