/*
 * Runs one payment round from the command line. It binds the AcquiringConnector section of a JSON
 * settings file and resolves the connector from a service container. It then prints the pay body,
 * checks the payment and calls the success or failure handler according to the reply.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using ET.AcquiringConnector.Enums;
using ET.AcquiringConnector.Models;
using ET.AcquiringConnector.Settings;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ET.AcquiringConnector.Example
{
    /// <summary>
    /// Usage: example &lt;settings.json&gt; &lt;order id&gt; &lt;amount&gt; &lt; &lt;reply.json&gt;
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var configuration = new ConfigurationBuilder().AddJsonFile(Path.GetFullPath(args[0])).Build();
            var services = new ServiceCollection();
            services.Configure<AcquiringConnectorSettings>(configuration.GetSection("AcquiringConnector"));
            services.AddTransient<ExampleConnector>();
            var connector = services.BuildServiceProvider().GetRequiredService<ExampleConnector>();

            // The invariant culture makes "150.5" parse the same on any machine locale.
            var order = new OrderInfo { OrderId = args[1], Amount = decimal.Parse(args[2], CultureInfo.InvariantCulture) };
            Console.WriteLine(connector.Pay(order));

            var reply = await connector.CheckPayment(args[1], requestCardData: true);
            var payment = reply.payment;
            Console.WriteLine($"Reply {reply.status}: payment {payment.state}, amount {payment.amount}, "
                + $"card {payment.paymentParams?.card}, refunds {payment.refunds?.Count ?? 0}");
            // A reply with no last error counts as success without any code being read.
            if (payment.lastError == null)
            {
                connector.SuccessPaymentHandler();
                return;
            }
            // int.Parse throws if the provider code is not a plain integer.
            var code = (PaymentStatusCode)int.Parse(payment.lastError.code);
            Console.WriteLine($"Last error code: {code}");
            // Non-negative codes count as success and negative ones as failure. For example, code
            // "-17" maps to InvalidSignature and ends in FailedPaymentHandler.
            if (code >= 0)
            {
                connector.SuccessPaymentHandler();
            }
            else
            {
                connector.FailedPaymentHandler();
            }
        }
    }
}
