/*
 * Holds what the discount offer window shows and turns its button presses into calls on the offer
 * result handler. Both payment calls pass the one offer the view model was built with. Every value
 * is set in the constructor, so the window cannot change the offer or its texts.
 */
using Common.Models;
using Monetization.Model;
using Monetization.ResultHandlers;
using Monetization.Services.DesignProviders;

namespace Monetization.Wizards
{
    /// <summary>
    /// The discount ("Giraffe") offer window: one discounted offer for a limited time.
    /// </summary>
    public class DiscountOfferViewModel
    {
        /// <summary>
        /// When the view model is built through PackSaleUiService, this is the same handler the
        /// regular offer window reports to.
        /// </summary>
        private readonly IOfferResultHandler _offerResultHandler;

        public IOffer Offer { get; private set; }

        public string Title { get; private set; }

        public string Text { get; private set; }

        public IDiscountOfferDesignProvider Design { get; private set; }

        public ICountdownModel Countdown { get; private set; }

        public DiscountOfferViewModel(
            IOfferResultHandler offerResultHandler,
            IOffer offer,
            string title,
            string text,
            IDiscountOfferDesignProvider design,
            ICountdownModel countdown)
        {
            _offerResultHandler = offerResultHandler;
            Offer = offer;
            Title = title;
            Text = text;
            Design = design;
            Countdown = countdown;
        }

        public void PayWithPayPal()
        {
            _offerResultHandler.HandlePayWithPayPal(Offer);
        }

        public void PayWithFastSpring()
        {
            _offerResultHandler.HandlePayWithFastSpring(Offer);
        }

        /// <summary>
        /// Close is only reported to the handler, and the view model does no navigation of its own.
        /// </summary>
        public void Close()
        {
            _offerResultHandler.HandleClose();
        }
    }
}
