/*
 * An immutable offer whose six values are set once in the constructor and exposed through
 * read-only public properties.
 */
using Common.Models;

namespace Monetization.Model
{
    public class Offer : IOffer
    {
        public decimal Price { get; private set; }

        public string Product { get; private set; }

        public PackType PackType { get; private set; }

        public OfferType Type { get; private set; }

        public Currency Currency { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// Stores every argument as given, with no check, so a negative price or a null product
        /// passes through unchanged.
        /// </summary>
        public Offer(decimal price, string product, PackType packType, OfferType type, Currency currency, string description)
        {
            Price = price;
            Product = product;
            PackType = packType;
            Type = type;
            Currency = currency;
            Description = description;
        }
    }
}
