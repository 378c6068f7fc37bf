/*
 * Defines the shared base for acquiring connectors: each subclass supplies its endpoint paths,
 * pay, payment check and refund operations and success and failure handlers. The base stores one
 * settings snapshot, exposes the provider base address and builds the JSON options kept for
 * subclasses.
 */
#nullable enable

using System;
using System.Text.Json;
using System.Threading.Tasks;
using ET.AcquiringConnector.Models;
using ET.AcquiringConnector.Settings;
using Microsoft.Extensions.Options;

namespace ET.AcquiringConnector
{
    public abstract class BaseAcquiringConnector
    {
        /// <summary>
        /// Read once from CurrentValue in the constructor, so settings changed later in the monitor
        /// do not reach this instance.
        /// </summary>
        protected readonly AcquiringConnectorSettings Options;
        public abstract string PayEndpoint { get; set; }
        public abstract string CheckPaymentEndpoint { get; set; }
        public abstract string RefundEndpoint { get; set; }
        public abstract void SuccessPaymentHandler();
        public abstract void FailedPaymentHandler();
        public abstract string Pay(OrderInfo orderInfo);
        public abstract Task<CheckPaymentResponse> CheckPayment(string orderId, bool requestCardData = false,
            bool requestFiscalData = false);
        public abstract string Refund();

        protected JsonSerializerOptions JsonSerializerOptions { get; set; }

        protected BaseAcquiringConnector(IOptionsMonitor<AcquiringConnectorSettings> options)
        {
            Options = options.CurrentValue;
            // Null properties are left out when serializing, and property names must match in
            // exact case when deserializing.
            JsonSerializerOptions = new JsonSerializerOptions()
            {
                IgnoreNullValues = true,
                PropertyNameCaseInsensitive = false
            };
        }

        public Uri ProviderBaseUri => Options.ProviderBaseUrl;

        public static string SignatureHeaderName = "Signature";
    }
}
