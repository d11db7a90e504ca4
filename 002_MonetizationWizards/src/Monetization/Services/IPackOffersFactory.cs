/*
 * Contract that builds the remove branding pack's offers from a provider of subscription prices
 * for each offer type.
 */
using System.Collections.Generic;
using Monetization.Model;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Services
{
    public interface IPackOffersFactory
    {
        IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
    }
}
