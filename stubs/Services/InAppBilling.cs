// Stand-in for Plugin.InAppBilling (the iOS store path), which NuGet does not serve here: it
// compiles the iOS branch and answers unpaid; a purchase never succeeds.
using System;
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType { InAppPurchase, Subscription }

    public enum PurchaseError { AppStoreUnavailable, BillingUnavailable, PaymentInvalid, PaymentNotAllowed }

    public interface IInAppBillingVerifyPurchase
    {
    }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string PurchaseToken { get; set; }
        public string State { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error) : base(error.ToString())
        {
            PurchaseError = error;
        }

        public PurchaseError PurchaseError { get; }
    }
}

namespace Plugin.InAppBilling
{
    using Plugin.InAppBilling.Abstractions;

    public class InAppBillingImplementation
    {
        public Task<bool> ConnectAsync(ItemType itemType)
        {
            return Task.FromResult(true);
        }

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload, IInAppBillingVerifyPurchase verifyPurchase)
        {
            // Every purchase fails at once with PaymentNotAllowed, whatever the arguments. The
            // plugin instead asks the store and returns the purchase when it succeeds.
            throw new InAppBillingPurchaseException(PurchaseError.PaymentNotAllowed);
        }

        public Task DisconnectAsync()
        {
            return Task.CompletedTask;
        }
    }

    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();
    }
}
