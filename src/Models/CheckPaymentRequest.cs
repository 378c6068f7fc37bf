/*
 * Request body for a payment status check, with card and fiscal data flags that default to false.
 */
namespace ET.AcquiringConnector.Models
{
    public class CheckPaymentRequest
    {
        public string orderId { set; get; }
        public string marketPlace { set; get; }
        public bool requestCardData { set; get; } = false;
        public bool requestFiscalData { set; get; } = false;
    }
}
