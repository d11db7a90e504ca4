/*
 * Contracts for the prices an offer uses: a subscription price for each offer type, a discount in
 * percent with its discounted price, and the currency offers are shown in.
 */
using Common.Models;
using Monetization.Model;

namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ISubscriptionPricesProvider
    {
        decimal GetPrice(OfferType offerType);
    }

    public interface IDiscountPriceProvider
    {
        /// <summary>
        /// The discount in percent.
        /// </summary>
        int GetDiscount();

        decimal GetDiscountPrice();
    }

    public interface IOfferCurrencyProvider
    {
        Currency GetCurrency();
    }
}
