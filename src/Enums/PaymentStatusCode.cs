/*
 * Payment status codes: zero and positive values are success or in-progress states, and negative
 * values are rejections or errors.
 */
namespace ET.AcquiringConnector.Enums
{
    public enum PaymentStatusCode
    {
        Success = 0,
        Processing = 1,
        AwaitsConfirmation = 2,
        OnHold = 3,
        /// <summary>
        /// Negative codes skip -6 through -13, so casting one of those numbers gives an unnamed
        /// value.
        /// </summary>
        RejectedByProcessingCenter = -1,
        RejectedBySystem = -2,
        InvalidParametrs = -3,
        CardNotLinked = -4,
        UnknownError = -5,
        InvalidSmsConfirmationCode = -14,
        RecurringPaymentsUnsupported = -15,
        InvalidParametrsForRecurringPayment = -16,
        InvalidSignature = -17,
        SystemLimitsOverflow = -18,
        FraudAttempt = -19,
    }
}
