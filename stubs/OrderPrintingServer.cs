// Stand-in for the order printing server, which prints to a kitchen printer (a device): its contract, and a server
// on net.tcp://localhost:8001/OrderPrintingService, or on basic HTTP at http://localhost:8001/OrderPrintingService
// when asked, that writes what it gets to its output and answers with a reply made from it.
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace OrderPrintingServer
{
    [ServiceContract]
    public interface IOrderPrintingService
    {
        [OperationContract]
        string PrintOrder(string orderDataXML);
        [OperationContract]
        string PrintBill(string orderDataXML);
        [OperationContract]
        string SendMessage(string xmlMessage);
    }

    public class OrderPrintingStandIn : IOrderPrintingService
    {
        public string PrintOrder(string orderDataXML) { return Reply("PrintOrder", orderDataXML); }
        public string PrintBill(string orderDataXML) { return Reply("PrintBill", orderDataXML); }
        public string SendMessage(string xmlMessage) { return Reply("SendMessage", xmlMessage); }

        private static string Reply(string operation, string xml)
        {
            Console.WriteLine(operation + ": " + xml);
            return "Printer received " + operation + ": " + xml;
        }

        public static ServiceHost Open(bool http)
        {
            var host = new ServiceHost(typeof(OrderPrintingStandIn));
            Binding binding = http ? (Binding)new BasicHttpBinding() : new NetTcpBinding(SecurityMode.None);
            host.AddServiceEndpoint(typeof(IOrderPrintingService), binding,
                                    binding.Scheme + "://localhost:8001/OrderPrintingService");
            host.Open();
            return host;
        }
    }
}
