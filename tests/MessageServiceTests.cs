using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using OrderPrintingServer;
using DeviceMessageServer;
using Xunit;

namespace MeridianDevicesServer.Tests
{
    // Through the site that the start command serves; each test hosts the stand-in that it calls.
    public class MessageServiceTests
    {
        public static readonly string Site = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/";

        private static XElement Soap(string operation, string parameters)
        {
            using (var client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                // The quoted action has to name the contract's operation in the default
                // tempuri.org namespace for the service to dispatch the call.
                client.Headers["SOAPAction"] = "\"http://tempuri.org/IMeridianMessageServer/" + operation + "\"";
                // The parameters go in as raw XML, so callers escape the message text: &lt;order
                // id="7"/&gt; arrives as the string <order id="7"/>.
                var envelope = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + operation +
                               " xmlns=\"http://tempuri.org/\">" + parameters + "</" + operation + "></s:Body></s:Envelope>";
                try
                {
                    return XElement.Parse(client.UploadString(Site + "MeridianMessageServer.svc", envelope));
                }
                catch (WebException e) when (e.Response != null)
                {
                    return XElement.Parse(new StreamReader(e.Response.GetResponseStream()).ReadToEnd());
                }
            }
        }

        private static string Result(XElement response, string operation)
        {
            // Single throws unless exactly one Result element exists, for example on a fault.
            return response.Descendants(XName.Get(operation + "Result", "http://tempuri.org/")).Single().Value;
        }

        [Fact]
        public void SendMessageReturnsThePrintingServersReply()
        {
            using (OrderPrintingStandIn.Open(http: false))
            {
                var response = Soap("SendMessage", "<xmlMessage>&lt;order id=\"7\"/&gt;</xmlMessage>");
                Assert.Equal("Printer received SendMessage: <order id=\"7\"/>", Result(response, "SendMessage"));
            }
        }

        [Fact]
        public void DispatchMessageReachesOnlyAListeningHost()
        {
            using (DeviceMessageServerStandIn.Open("host1"))
            {
                var reply = Soap("DispatchMessage", "<xmlMessage>&lt;call/&gt;</xmlMessage><serverID>host1</serverID>");
                Assert.Equal("Host host1 received: <call/>", Result(reply, "DispatchMessage"));

                var fault = Soap("DispatchMessage", "<xmlMessage>&lt;call/&gt;</xmlMessage><serverID>host2</serverID>");
                Assert.Single(fault.Descendants(XName.Get("Fault", "http://schemas.xmlsoap.org/soap/envelope/")));
            }
        }

        [Fact]
        public void PrintOrderReachesThePrintingServerOverHttp()
        {
            using (OrderPrintingStandIn.Open(http: true))
            {
                Assert.Equal("Printer received PrintOrder: <order/>", MeridianMessageServer.OrderPrintingService.PrintOrder("<order/>"));
            }
        }
    }
}
