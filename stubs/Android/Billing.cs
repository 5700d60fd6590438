// Stand-in for the Google Play billing library of the Android head (Xamarin.InAppBilling), the
// store: it connects, lists no purchases and answers every purchase unpaid, with a purchase error;
// only a test's own call to ApproveNextPurchase makes one purchase succeed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Xamarin.InAppBilling
{
    public static class ItemType
    {
        public const string Product = "inapp";
        public const string Subscription = "subs";
    }

    public enum InAppBillingErrorType { UnknownError, BillingNotSupported, VerificationFailed }

    public class Purchase
    {
        public string OrderId { get; set; }
        public string ProductId { get; set; }
        public string PurchaseToken { get; set; }
    }

    public class Product
    {
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
    }

    public class BillingHandler
    {
        const int BillingResponseResultError = 6;
        static bool s_approveNext;

        public event Action<int, Purchase, string, string> OnProductPurchased;
        public event Action<int, string> OnProductPurchasedError;
        public event Action<int, string> OnPurchaseConsumedError;
        public event Action OnUserCanceled;

        /// <summary>For a test only: the store accepts the next purchase.</summary>
        public static void ApproveNextPurchase()
        {
            s_approveNext = true;
        }

        public void BuyProduct(string sku, string itemType, string payload)
        {
            if (!s_approveNext)
            {
                OnProductPurchasedError?.Invoke(BillingResponseResultError, sku);
                return;
            }
            s_approveNext = false;
            var token = Guid.NewGuid().ToString("N");
            var purchase = new Purchase { OrderId = "order-" + token, ProductId = sku, PurchaseToken = token };
            OnProductPurchased?.Invoke(0, purchase, payload, "");
        }

        /// <summary>
        /// Reports every token consumed without calling any store, unlike the real library, which
        /// asks Google Play to consume it.
        /// </summary>
        public bool ConsumePurchase(string purchaseToken)
        {
            return true;
        }

        public Task<IList<Product>> QueryInventoryAsync(IList<string> skuList, string itemType)
        {
            return Task.FromResult<IList<Product>>(new List<Product>());
        }

        public IList<Purchase> GetPurchases(string itemType)
        {
            return new List<Purchase>();
        }

        /// <summary>
        /// Ignores the result, where the real handler reads the purchase returned by the Play
        /// purchase screen.
        /// </summary>
        public void HandleActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }

    public class InAppBillingServiceConnection
    {
        public InAppBillingServiceConnection(Activity activity, string publicKey)
        {
        }

        public event Action OnConnected;
        public event Action<InAppBillingErrorType, string> OnInAppBillingError;

        public BillingHandler BillingHandler { get; } = new BillingHandler();

        /// <summary>
        /// Raises OnConnected at once on the calling thread, where the real connection first binds
        /// to the Play billing service.
        /// </summary>
        public void Connect()
        {
            OnConnected?.Invoke();
        }

        public void Disconnect()
        {
        }
    }
}
