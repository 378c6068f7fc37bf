/*
 * Gives tests a concrete connector whose Pay returns the serialized order. It exposes the base's
 * protected settings and JSON options through Settings, Write and Read, so tests serialize with
 * exactly the options the base uses.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using ET.AcquiringConnector.Models;
using ET.AcquiringConnector.Settings;
using Microsoft.Extensions.Options;

namespace ET.AcquiringConnector.Tests
{
    public class TestConnector : BaseAcquiringConnector
    {
        public TestConnector(IOptionsMonitor<AcquiringConnectorSettings> options) : base(options)
        {
        }

        public override string PayEndpoint { get; set; }
        public override string CheckPaymentEndpoint { get; set; }
        public override string RefundEndpoint { get; set; }
        public override void SuccessPaymentHandler() { }
        public override void FailedPaymentHandler() { }
        public override string Pay(OrderInfo orderInfo) => Write(orderInfo);
        /// <summary>
        /// Endpoints stay null and both calls throw NotSupportedException. The tests here call
        /// neither CheckPayment nor Refund.
        /// </summary>
        public override Task<CheckPaymentResponse> CheckPayment(string orderId, bool requestCardData = false,
            bool requestFiscalData = false) => throw new NotSupportedException();
        public override string Refund() => throw new NotSupportedException();

        public AcquiringConnectorSettings Settings => Options;
        public string Write<T>(T body) => JsonSerializer.Serialize(body, JsonSerializerOptions);
        public T Read<T>(string json) => JsonSerializer.Deserialize<T>(json, JsonSerializerOptions);
    }
}
