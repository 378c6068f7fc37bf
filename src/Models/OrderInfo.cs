/*
 * Order models passed to Pay. OrderInfo holds the amount, customer contacts, language, redirect
 * addresses and an OrderData block. That block carries the hold and debug flags and a fiscal
 * receipt listing the order items. OrderInfo names are PascalCase and nested names are camelCase,
 * and without a naming policy each is serialized exactly as written.
 */
using System.Collections.Generic;

namespace ET.AcquiringConnector.Models
{
    public class FiscalDataReceipt
    {
        public string taxSystem { set; get; }
        public string companyEmail { get; set; }
        public List<OrderItem> items { set; get; }
    }
    
    public class OrderData
    {
        public bool hold { set; get; }
        public FiscalDataReceipt fdReceipt { set; get; }
        public bool debug { set; get; }
    }

    public class OrderInfo
    {
        /// <summary>
        /// Decimal, unlike the double amounts in the payment check response.
        /// </summary>
        public decimal Amount { set; get; }

        public string OrderId { set; get; }

        public string Details { set; get; }

        public string PaymentMethod { set; get; }

        public string CustomerAccount { set; get; }

        public string CustomerEmail { set; get; }

        public string CustomerPhone { set; get; }

        public string DisplayLanguage { set; get; }

        public bool Recurrentable { set; get; }

        public OrderData Data { set; get; }

        public string SuccessUrl { set; get; }
        public string FailUrl { set; get; }
    }

    public class OrderItem
    {
        public string text { set; get; }
        public decimal price { set; get; }
        public decimal quantity { set; get; }
        /// <summary>
        /// Stored separately from price and quantity, with no calculation tying them together here.
        /// </summary>
        public decimal amount { set; get; }
        public string tax { set; get; }
        public string type { set; get; }
        /// <summary>
        /// Declared as object, so System.Text.Json serializes whatever runtime type is assigned.
        /// </summary>
        public object subject { set; get; }
    }
}
