/*
 * Asynchronous in-app purchase contract: buy one product by identifier, fetch details for several
 * identifiers, and check whether one is owned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Bridenex
{
    public interface IIAPService
    {
        Task<NativePurchaseResult> Purchase(string productId);
        Task<IEnumerable<InAppProduct>> GetProducts(IList<string> productsIds);
        Task<bool> IsPurchased(string productId);
    }
}
