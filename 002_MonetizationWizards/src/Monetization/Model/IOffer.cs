/*
 * Read-only view of an offer: its price and currency, the product and pack it sells, its offer
 * type and a description.
 */
using Common.Models;

namespace Monetization.Model
{
    public interface IOffer
    {
        decimal Price { get; }

        string Product { get; }

        PackType PackType { get; }

        OfferType Type { get; }

        Currency Currency { get; }

        string Description { get; }
    }
}
