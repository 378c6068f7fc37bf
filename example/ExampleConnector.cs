/*
 * Builds a connector for a console run. It serializes payment bodies and status-check requests
 * with the base class's JSON options and prints them, then parses the status-check reply from
 * whatever is piped to standard input. Program resolves it from a service container and calls Pay,
 * then CheckPayment, then one of the two handlers.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using ET.AcquiringConnector.Models;
using ET.AcquiringConnector.Settings;
using Microsoft.Extensions.Options;

namespace ET.AcquiringConnector.Example
{
    /// <summary>
    /// A caller's connector. The status-check reply is read from standard input, which stands in
    /// for the acquiring service: nothing goes over the network.
    /// </summary>
    public class ExampleConnector : BaseAcquiringConnector
    {
        public ExampleConnector(IOptionsMonitor<AcquiringConnectorSettings> options) : base(options)
        {
        }

        public override string PayEndpoint { get; set; } = "pay";
        public override string CheckPaymentEndpoint { get; set; } = "check";
        public override string RefundEndpoint { get; set; } = "refund";

        public override void SuccessPaymentHandler() => Console.WriteLine("Payment succeeded.");
        public override void FailedPaymentHandler() => Console.WriteLine("Payment failed.");

        public override string Pay(OrderInfo orderInfo) => JsonSerializer.Serialize(orderInfo, JsonSerializerOptions);

        public override async Task<CheckPaymentResponse> CheckPayment(string orderId, bool requestCardData = false,
            bool requestFiscalData = false)
        {
            var request = new CheckPaymentRequest
            {
                orderId = orderId,
                marketPlace = Options.SalePointId,
                requestCardData = requestCardData,
                requestFiscalData = requestFiscalData
            };
            Console.WriteLine($"POST {new Uri(ProviderBaseUri, CheckPaymentEndpoint)} with a {SignatureHeaderName} header");
            Console.WriteLine(JsonSerializer.Serialize(request, JsonSerializerOptions));
            // This reads until standard input ends, so the reply must be piped in or the input
            // closed before the call returns.
            var reply = await Console.In.ReadToEndAsync();
            return JsonSerializer.Deserialize<CheckPaymentResponse>(reply, JsonSerializerOptions);
        }

        public override string Refund() => throw new NotSupportedException();
    }
}
