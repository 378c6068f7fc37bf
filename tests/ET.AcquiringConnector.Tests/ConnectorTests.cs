/*
 * Checks the connector base's settings binding and JSON handling through TestConnector, which
 * exposes the protected options and serializer. xUnit builds a new instance per test, so each test
 * gets its own in-memory configuration, container and connector. A change to the configuration in
 * one test therefore never reaches the others.
 */
using System;
using System.Collections.Generic;
using ET.AcquiringConnector.Enums;
using ET.AcquiringConnector.Models;
using ET.AcquiringConnector.Settings;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Xunit;

namespace ET.AcquiringConnector.Tests
{
    public class ConnectorTests
    {
        /// <summary>
        /// The status-check reply shared by the read tests has one refund, one receipt whose amount
        /// is a string, card data and a provider error code of -17.
        /// </summary>
        private const string Reply = @"{""status"":""OK"",""payment"":{""amount"":150.5,""refunds"":[{""amount"":50.5}],
            ""lastError"":{""code"":""-17""},""receipts"":[{""amount"":""150.50""}],""paymentParams"":{""card"":""4111""}}}";

        private readonly IConfigurationRoot _configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["AcquiringConnector:ProviderBaseUrl"] = "http://localhost:5000/api/",
                ["AcquiringConnector:SalePointId"] = "point-1"
            }).Build();

        private readonly ServiceProvider _provider;
        private readonly TestConnector _connector;

        public ConnectorTests()
        {
            var services = new ServiceCollection();
            services.Configure<AcquiringConnectorSettings>(_configuration.GetSection("AcquiringConnector"));
            services.AddTransient<TestConnector>();
            _provider = services.BuildServiceProvider();
            _connector = _provider.GetRequiredService<TestConnector>();
        }

        [Fact]
        public void ConnectorReadsBoundSettingsOnceWhenCreated()
        {
            Assert.Equal(new Uri("http://localhost:5000/api/"), _connector.ProviderBaseUri);

            // After the key changes and the configuration reloads, the monitor reports point-2.
            // The connector created earlier still holds point-1, the value it read when it was
            // constructed.
            _configuration["AcquiringConnector:SalePointId"] = "point-2";
            _configuration.Reload();

            Assert.Equal("point-2", _provider.GetRequiredService<IOptionsMonitor<AcquiringConnectorSettings>>().CurrentValue.SalePointId);
            Assert.Equal("point-1", _connector.Settings.SalePointId);
        }

        [Fact]
        public void PayBodyHoldsOrderDataAndItems()
        {
            var item = new OrderItem { text = "Tea", amount = 5 };
            var receipt = new FiscalDataReceipt { items = new List<OrderItem> { item, item } };
            var order = new OrderInfo { Amount = 10, OrderId = "42", Data = new OrderData { fdReceipt = receipt } };
            // Both list entries are the same object, and each is written out in full. Zero price
            // and quantity still appear because only nulls are left out.
            var itemJson = @"{""text"":""Tea"",""price"":0,""quantity"":0,""amount"":5}";

            // The expected string pins the property names exactly as declared, with no naming
            // policy applied, and pins their order.
            Assert.Equal(@"{""Amount"":10,""OrderId"":""42"",""Recurrentable"":false,""Data"":{""hold"":false,""fdReceipt"":{""items"":["
                + itemJson + "," + itemJson + @"]},""debug"":false}}", _connector.Pay(order));
        }

        [Fact]
        public void CheckPaymentRequestUsesWireNamesAndAsksForNoExtraData()
        {
            // Boolean flags left at their default false are still written.
            Assert.Equal(@"{""orderId"":""42"",""marketPlace"":""point-1"",""requestCardData"":false,""requestFiscalData"":false}",
                _connector.Write(new CheckPaymentRequest { orderId = "42", marketPlace = _connector.Settings.SalePointId }));
        }

        [Fact]
        public void CheckPaymentReplyFillsPaymentAndItsParts()
        {
            var payment = _connector.Read<CheckPaymentResponse>(Reply).payment;

            Assert.Equal(150.5, payment.amount);
            Assert.Equal(50.5, Assert.Single(payment.refunds).amount);
            // The receipt amount arrives as a JSON string and is kept as "150.50" rather than
            // turned into a number.
            Assert.Equal("150.50", Assert.Single(payment.receipts).amount);
            Assert.Equal("4111", payment.paymentParams.card);
        }

        [Fact]
        public void ProviderCodeReadsAsNegativeStatus()
        {
            var code = (PaymentStatusCode)int.Parse(_connector.Read<CheckPaymentResponse>(Reply).payment.lastError.code);

            Assert.Equal(PaymentStatusCode.InvalidSignature, code);
            Assert.True(code < 0);
        }

        [Fact]
        public void NullsAreLeftOutAndReadingIsCaseSensitive()
        {
            // A default OrderInfo writes only Amount and Recurrentable, and the null OrderId and
            // Data are dropped.
            Assert.Equal(@"{""Amount"":0,""Recurrentable"":false}", _connector.Pay(new OrderInfo()));

            // "Status" with a capital S does not bind to status, and an empty payment object
            // leaves every list and nested part null.
            var reply = _connector.Read<CheckPaymentResponse>(@"{""Status"":""OK"",""payment"":{}}");
            Assert.Null(reply.status);
            Assert.Null(reply.payment.refunds);
            Assert.Null(reply.payment.receipts);
            Assert.Null(reply.payment.lastError);
            Assert.Null(reply.payment.paymentParams);
        }

        [Fact]
        public void CodesFromMinusSixToMinusThirteenHaveNoName()
        {
            // Runs from -14 through -5. Only the two ends should be defined members, and the eight
            // values from -13 to -6 should not.
            for (var code = -14; code <= -5; code++)
            {
                Assert.Equal(code < -13 || code > -6, Enum.IsDefined((PaymentStatusCode)code));
            }
        }
    }
}
