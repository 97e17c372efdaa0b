// Stand-in for the Azure Service Bus relay client library Microsoft.ServiceBus (package WindowsAzure.ServiceBus,
// not served here; the relay is a cloud service). Only the members that MeridianMessageServer calls: the relay's
// namespace and path map onto a net.tcp address on this machine, and sign-in is not rebuilt.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Microsoft.ServiceBus
{
    public class NetTcpRelayBinding : NetTcpBinding
    {
        public NetTcpRelayBinding() : base(SecurityMode.None) { }

        // Mono's NetTcpBinding adds a transaction flow element whose channel factory leaves a TransactionScope on the
        // calling thread and completes it at Close, which breaks the thread's later use of System.Transactions.
        public override BindingElementCollection CreateBindingElements()
        {
            var elements = base.CreateBindingElements();
            elements.Remove<TransactionFlowBindingElement>();
            return elements;
        }
    }

    public static class ServiceBusEnvironment
    {
        public const int RelayPort = 9350;

        public static Uri CreateServiceUri(string scheme, string serviceNamespace, string servicePath)
        {
            return new Uri("net.tcp://localhost:" + RelayPort + "/" + serviceNamespace + "/" + servicePath);
        }
    }

    public class TokenProvider
    {
        public static TokenProvider CreateSharedAccessSignatureTokenProvider(string keyName, string sharedAccessKey)
        {
            return new TokenProvider();
        }
    }

    public class TransportClientEndpointBehavior : IEndpointBehavior
    {
        public TokenProvider TokenProvider { get; set; }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        public void Validate(ServiceEndpoint endpoint) { }
    }
}
