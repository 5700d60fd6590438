/*
 * Synchronous contract for buying a product and checking whether it was bought.
 */
namespace Bridenex.MBoss
{
    public interface IPurchasePL
    {
        void BuyProduct(string productId);
        bool IsProdcutBought(string productId);
    }
}
