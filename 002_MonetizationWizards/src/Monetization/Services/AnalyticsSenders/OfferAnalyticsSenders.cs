/*
 * Contracts for reporting offer analytics: when a pack's regular or discount offer is shown, and
 * when a payment system is chosen for an offer.
 */
using Monetization.Model;

namespace Monetization.Services.AnalyticsSenders
{
    public interface IOfferAnalyticsSender
    {
        void SendShowOfferEvent(string packName, string source);

        void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source);
    }

    public interface IDiscountOfferAnalyticsSender
    {
        void SendShowDiscountOfferEvent(string packName);

        void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem);
    }
}
