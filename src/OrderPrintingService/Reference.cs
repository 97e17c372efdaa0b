namespace MeridianDevicesServer.OrderPrintingService {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OrderPrintingService.IOrderPrintingService")]
    public interface IOrderPrintingService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOrderPrintingService/PrintOrder", ReplyAction="http://tempuri.org/IOrderPrintingService/PrintOrderResponse")]
        string PrintOrder(string orderDataXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOrderPrintingService/PrintBill", ReplyAction="http://tempuri.org/IOrderPrintingService/PrintBillResponse")]
        string PrintBill(string orderDataXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IOrderPrintingService/SendMessage", ReplyAction="http://tempuri.org/IOrderPrintingService/SendMessageResponse")]
        string SendMessage(string xmlMessage);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class OrderPrintingServiceClient : System.ServiceModel.ClientBase<IOrderPrintingService>, IOrderPrintingService {
        
        public OrderPrintingServiceClient() {
        }
        
        public OrderPrintingServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OrderPrintingServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrderPrintingServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OrderPrintingServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string PrintOrder(string orderDataXML) {
            return base.Channel.PrintOrder(orderDataXML);
        }
        
        public string PrintBill(string orderDataXML) {
            return base.Channel.PrintBill(orderDataXML);
        }
        
        public string SendMessage(string xmlMessage) {
            return base.Channel.SendMessage(xmlMessage);
        }
    }
}
