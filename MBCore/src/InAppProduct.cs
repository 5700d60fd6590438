/*
 * Holds one store product's SKU, name, description and two price strings, as plain data with no
 * behaviour.
 */
namespace Bridenex
{
    public class InAppProduct
    {
        public string Sku { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public string FormattedPrice { get; set; }
    }
}
