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
        private const string Reply = @"{""status"":""OK"",""requestId"":""r1"",""payment"":{""orderId"":""42"",
            ""paymentId"":""p1"",""amount"":150.5,""state"":""COMPLETED"",""stateDate"":""2026-12-01T10:00:00"",
            ""refunds"":[{""refundId"":""f1"",""state"":""COMPLETED"",""amount"":50.5}],
            ""lastError"":{""code"":""-17"",""description"":""Invalid signature""},
            ""receipts"":[{""type"":""sale"",""amount"":""150.50"",""date"":""2026-12-01T10:00:01""}],
            ""paymentParams"":{""card"":""411111******1111"",""card_type"":""VISA""}}}";

        private readonly IConfigurationRoot _configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["AcquiringConnector:ProviderBaseUrl"] = "http://localhost:5000/api/",
                ["AcquiringConnector:SalePointId"] = "point-1",
                ["AcquiringConnector:ApiSecretKey"] = "secret"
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
            Assert.Equal("point-1", _connector.Settings.SalePointId);
            Assert.Equal("secret", _connector.Settings.ApiSecretKey);

            _configuration["AcquiringConnector:SalePointId"] = "point-2";
            _configuration.Reload();

            var monitor = _provider.GetRequiredService<IOptionsMonitor<AcquiringConnectorSettings>>();
            Assert.Equal("point-2", monitor.CurrentValue.SalePointId);
            Assert.Equal("point-1", _connector.Settings.SalePointId);
        }

        [Fact]
        public void PayBodyHoldsOrderDataAndItemsUnderDeclaredNames()
        {
            var item = new OrderItem { text = "Tea", price = 50.5m, quantity = 2, amount = 101m };
            var order = new OrderInfo
            {
                Amount = 101m, OrderId = "42", Data = new OrderData
                {
                    hold = true, fdReceipt = new FiscalDataReceipt { taxSystem = "osn", items = new List<OrderItem> { item, item } }
                }
            };
            var itemJson = @"{""text"":""Tea"",""price"":50.5,""quantity"":2,""amount"":101}";

            Assert.Equal(@"{""Amount"":101,""OrderId"":""42"",""Recurrentable"":false,""Data"":{""hold"":true,"
                + @"""fdReceipt"":{""taxSystem"":""osn"",""items"":[" + itemJson + "," + itemJson + @"]},""debug"":false}}",
                _connector.Pay(order));
        }

        [Fact]
        public void CheckPaymentRequestUsesWireNamesAndAsksForNoExtraData()
        {
            var request = new CheckPaymentRequest { orderId = "42", marketPlace = _connector.Settings.SalePointId };

            Assert.Equal(@"{""orderId"":""42"",""marketPlace"":""point-1"",""requestCardData"":false,""requestFiscalData"":false}",
                _connector.Write(request));
        }

        [Fact]
        public void CheckPaymentReplyFillsPaymentAndItsParts()
        {
            var reply = _connector.Read<CheckPaymentResponse>(Reply);

            Assert.Equal("OK", reply.status);
            Assert.Equal(150.5, reply.payment.amount);
            Assert.Equal(50.5, Assert.Single(reply.payment.refunds).amount);
            Assert.Equal("150.50", Assert.Single(reply.payment.receipts).amount);
            Assert.Equal("Invalid signature", reply.payment.lastError.description);
            Assert.Equal("411111******1111", reply.payment.paymentParams.card);
            Assert.Equal("VISA", reply.payment.paymentParams.card_type);
        }

        [Fact]
        public void ProviderCodeReadsAsStatusWithItsSign()
        {
            var code = (PaymentStatusCode)int.Parse(_connector.Read<CheckPaymentResponse>(Reply).payment.lastError.code);

            Assert.Equal(PaymentStatusCode.InvalidSignature, code);
            Assert.True(code < 0);
        }

        [Fact]
        public void NullsAreLeftOutAndReadingIsCaseSensitive()
        {
            Assert.Equal(@"{""Amount"":0,""OrderId"":""42"",""Recurrentable"":false}", _connector.Pay(new OrderInfo { OrderId = "42" }));

            var reply = _connector.Read<CheckPaymentResponse>(@"{""Status"":""OK"",""payment"":{""orderId"":""42""}}");
            Assert.Null(reply.status);
            Assert.Equal("42", reply.payment.orderId);
            Assert.Null(reply.payment.refunds);
            Assert.Null(reply.payment.receipts);
            Assert.Null(reply.payment.lastError);
            Assert.Null(reply.payment.paymentParams);
        }

        [Fact]
        public void CodesFromMinusSixToMinusThirteenHaveNoName()
        {
            for (var code = -13; code <= -6; code++)
            {
                Assert.False(Enum.IsDefined((PaymentStatusCode)code));
            }
            Assert.True(Enum.IsDefined((PaymentStatusCode)(-5)));
            Assert.True(Enum.IsDefined((PaymentStatusCode)(-14)));
        }
    }
}
