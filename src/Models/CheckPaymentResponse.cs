/*
 * Response model for a payment status check. A status and request id wrap one Payment, which nests
 * its refunds, last error, receipts and card parameters. Property names are written exactly as the
 * JSON fields are named, because the base serializer options match names case-sensitively.
 * Snake_case names in PaymentParams are kept as is for the same reason.
 */
using System.Collections.Generic;

namespace ET.AcquiringConnector.Models
{
    public class CheckPaymentResponse
    {
        public string status { set; get; }
        public string requestId { set; get; }
        public Payment payment { set; get; }
    }

    public class Refund
    {
        public string refundId { set; get; }
        public string state { set; get; }
        public double amount { set; get; }
    }

    public class LastError
    {
        public string code { set; get; }
        public string subCode { set; get; }
        public string description { set; get; }
    }

    public class Receipt
    {
        public string type { set; get; }
        public string docNumber { set; get; }
        /// <summary>
        /// System.Text.Json reads this from ISO 8601 text; any other format makes deserialization
        /// fail.
        /// </summary>
        public System.DateTime date { set; get; }
        /// <summary>
        /// Receipt amount is text, while Payment and Refund amounts are numbers.
        /// </summary>
        public string amount { set; get; }
        public string kkt { set; get; }
        public string fiscalNumber { set; get; }
        public string shiftNumber { set; get; }
        public string receiptNumber { set; get; }
        public string receiptId { set; get; }
    }

    public class PaymentParams
    {
        public string card_bank { set; get; }
        public string state_desc { set; get; }
        public string card_country_name { set; get; }
        public string card_country_isoa3 { set; get; }
        public string card_exp { set; get; }
        public string card_type { set; get; }
        public string card { set; get; }
        public string rrn { set; get; }
    }

    public class Payment
    {
        public string orderId { set; get; }
        public string showOrderId { set; get; }
        public string paymentId { set; get; }
        /// <summary>
        /// Held as a double, so a value such as 0.1 is stored only approximately.
        /// </summary>
        public double amount { set; get; }
        public string state { set; get; }
        public string marketPlace { set; get; }
        public string paymentMethod { set; get; }
        public System.DateTime stateDate { set; get; }
        public string email { set; get; }
        public string recurrencyToken { set; get; }
        /// <summary>
        /// Left null when the field is absent from the response.
        /// </summary>
        public List<Refund> refunds { set; get; }
        public LastError lastError { set; get; }
        public List<Receipt> receipts { set; get; }
        public PaymentParams paymentParams { set; get; }
    }
}
