/*
 * Plain result of a purchase: a receipt, a payment id and a success flag.
 */
namespace Bridenex
{
    public class NativePurchaseResult
    {
        public string Receipt { get; set; }
        public string PaymentId { get; set; }
        public bool Result { get; set; }
    }
}
