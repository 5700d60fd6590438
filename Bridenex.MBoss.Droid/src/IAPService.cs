/*
 * Connects the app's IIAPService to the Xamarin.InAppBilling service connection for Android
 * product purchases, inventory lookups and ownership checks. The first instance creates one static
 * connection, which MainActivity also uses to pass activity results to the billing handler. Each
 * public method first connects if isConnected is false, polling every 250 ms until the OnConnected
 * handler sets it. Purchase stores a TaskCompletionSource in _purchaseTask and returns once one of
 * the billing handler callbacks completes it, after a successful purchase has been consumed.
 */
using System;
using Android.App;
using System.Threading.Tasks;
using Xamarin.InAppBilling;
using Xamarin.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

[assembly: Dependency(typeof(Bridenex.MBoss.Droid.IAPService))]

namespace Bridenex.MBoss.Droid
{
    public class IAPService : IIAPService
    {
        /// <summary>
        /// Static and internal so MainActivity.OnActivityResult can pass the purchase flow's result
        /// to this same billing handler.
        /// </summary>
        internal static InAppBillingServiceConnection _serviceConnection;
        const string playStorePublicKey = "YOUR_PLAY_STORE_PUBLIC_KEY";  
        /// <summary>
        /// Set only by the OnConnected handler wired in the constructor, and cleared after a
        /// consumed purchase so the next call reconnects.
        /// </summary>
        bool isConnected;
        /// <summary>
        /// Holds the pending Purchase result. Each Purchase call replaces it, and the billing
        /// callbacks complete whichever one is current.
        /// </summary>
        TaskCompletionSource<NativePurchaseResult> _purchaseTask;

        public IAPService()
        {
            if (_serviceConnection == null)
            {
                _serviceConnection = new InAppBillingServiceConnection ((Activity) Forms.Context, playStorePublicKey);
                _serviceConnection.OnConnected += () =>
                {
                    isConnected = true;
                };
                _serviceConnection.OnInAppBillingError += _serviceConnection_OnInAppBillingError;    
            }
        }

        private void _serviceConnection_OnInAppBillingError(InAppBillingErrorType error, string message)
        {
            throw new Exception(message);
        } 
       
        void Connect()
        {
            _serviceConnection.Connect();  
        }

        public async Task<NativePurchaseResult> Purchase(string productId)
        {
            NativePurchaseResult nativePurchase = null;

            // The wait and the purchase run on a worker thread. Unlike GetProducts, this wait
            // polls every 250 ms with no retry limit.
            await Task.Run(async () =>
            {
                if (!isConnected)
                {
                    Connect();

                    while (!isConnected)
                    {
                        await Task.Delay(250);
                    }

                }              

                _purchaseTask = new TaskCompletionSource<NativePurchaseResult>();

                // Handlers are added on every call. The three named handlers unsubscribe
                // themselves when they fire, so each one handles a single event.
                _serviceConnection.BillingHandler.OnProductPurchased += BillingHandler_OnProductPurchased;
                _serviceConnection.BillingHandler.OnProductPurchasedError += BillingHandler_OnProductPurchasedError;
                _serviceConnection.BillingHandler.OnPurchaseConsumedError += BillingHandler_OnPurchaseConsumedError;
                _serviceConnection.BillingHandler.OnUserCanceled += () =>
                {
                    if (_purchaseTask != null)
                    {
                        _purchaseTask.TrySetCanceled();
                    }
                };
                // Each request carries a fresh GUID string; the "N" format gives 32 hex digits
                // with no hyphens.
                _serviceConnection.BillingHandler.BuyProduct(productId, ItemType.Product, Guid.NewGuid().ToString("N"));

                // Resumes when a callback sets a result or exception, or when the user cancels. A
                // cancellation surfaces here as a TaskCanceledException.
                nativePurchase = await _purchaseTask.Task;

            });

            return nativePurchase;
        }

        void BillingHandler_OnPurchaseConsumedError(int responseCode, string token)
        {
            _serviceConnection.BillingHandler.OnPurchaseConsumedError -= BillingHandler_OnPurchaseConsumedError;

            if (_purchaseTask != null)
                _purchaseTask.SetException(new Exception("Purchase consuming error " + responseCode + " for token:" + token));
        }

        void BillingHandler_OnProductPurchasedError(int responseCode, string sku)
        {
            _serviceConnection.BillingHandler.OnProductPurchasedError -= BillingHandler_OnProductPurchasedError;

            if (_purchaseTask != null)
                _purchaseTask.SetException(new Exception("Purchase error " + responseCode + " for "+sku));
        }

        void BillingHandler_OnProductPurchased(int response, Purchase purchase, string purchaseData, string purchaseSignature)
        {
            _serviceConnection.BillingHandler.OnProductPurchased -= BillingHandler_OnProductPurchased;
	
			// The product is consumed at once so it can be bought again. Only a successful consume
			// completes the task: the connection is closed and isConnected is cleared, then the
			// purchase token and order ID are returned.
			bool consumeSuccess = _serviceConnection.BillingHandler.ConsumePurchase(purchase.PurchaseToken);

			if (consumeSuccess)
			{
				_serviceConnection.Disconnect();
				isConnected = false;

				_purchaseTask.SetResult(new NativePurchaseResult
				{
					Receipt = purchase.PurchaseToken,
					PaymentId = purchase.OrderId
				});
			}
        }

        public async Task<IEnumerable<InAppProduct>> GetProducts(IList<string> productsIds)
        {
            if (!isConnected)
            {
                await Task.Run(async () =>
                {
                    // Up to 120 tries of 250 ms, about 30 seconds, before the wait ends with an
                    // exception.
                    int retryCount = 0;

                    Connect();

                    do
                    {
                        await Task.Delay(250);
                        retryCount++;
                        if (retryCount == 120)
                        {
                            throw new Exception();
                        }
                    } while (!isConnected);
                });
            }

            // A null inventory is returned to the caller as null, not as an empty list.
            var products = await _serviceConnection.BillingHandler.QueryInventoryAsync(productsIds, ItemType.Product);
            if (products == null)
            {
                return null;
            }

            var list = new List<InAppProduct>();

            foreach (var product in products)
            {
                var inAppProduct = new InAppProduct
                {
                    Sku = product.ProductId,
                    Name = product.Title,
                    Description = product.Description,
                    Price = product.Price,
                };
                // Removes each parenthesised part along with one space before it; for example,
                // "Gold (My App)" becomes "Gold".
                inAppProduct.Name = Regex.Replace(inAppProduct.Name, @" ?\(.*?\)", string.Empty);

                list.Add(inAppProduct);
            } 
            return list;
        }

        public async Task<bool> IsPurchased(string productId)
        {
            List<Purchase> purchases = null;

            if (!isConnected)
            {
                await Task.Run(async () =>
                {
                    // Stops waiting after 500 tries of 250 ms, about 125 seconds. Unlike
                    // GetProducts it does not throw, and goes on to query purchases.
                    int retryCount = 0;

                    Connect();

                    do
                    {
                        await Task.Delay(250);
                        retryCount++;
                    }/// Try connection 2 min
                    while (retryCount != 500 && !isConnected);
                });
            }

            await Task.Run(() =>
            {
                // GetPurchases is called synchronously, so it runs on a worker thread; the lambda
                // writes into the captured list.
                purchases = _serviceConnection.BillingHandler.GetPurchases(ItemType.Product).ToList();
            });
            // Ownership is an exact, case-sensitive match of the product ID against the owned
            // products.
            return purchases.Any(m => m.ProductId.Equals(productId));
        }
	}
}
