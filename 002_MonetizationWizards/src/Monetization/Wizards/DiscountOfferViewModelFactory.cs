/*
 * Holds everything the discount offer window needs except its result handler, and builds the
 * window's view model once a handler is known. The title comes from the pack's form texts. The
 * body comes from the Giraffe text provider, whose text is already formatted when this factory
 * receives it.
 */
using Common.Models;
using Monetization.Model;
using Monetization.ResultHandlers;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Wizards
{
    public class DiscountOfferViewModelFactory
    {
        private readonly IOffer _discountedOffer;
        /// <summary>
        /// Its Text is formatted in its own constructor, so the discount and price shown are fixed
        /// at that point.
        /// </summary>
        private readonly GiraffeOfferTextProvider _giraffeOfferTextProvider;
        private readonly PackFormsTextProvider _packFormsTextProvider;
        private readonly IDiscountOfferDesignProvider _discountOfferDesignProvider;
        private readonly ICountdownModel _countdownModel;

        public DiscountOfferViewModelFactory(
            IOffer discountedOffer,
            GiraffeOfferTextProvider giraffeOfferTextProvider,
            PackFormsTextProvider packFormsTextProvider,
            IDiscountOfferDesignProvider discountOfferDesignProvider,
            ICountdownModel countdownModel)
        {
            _discountedOffer = discountedOffer;
            _giraffeOfferTextProvider = giraffeOfferTextProvider;
            _packFormsTextProvider = packFormsTextProvider;
            _discountOfferDesignProvider = discountOfferDesignProvider;
            _countdownModel = countdownModel;
        }

        /// <summary>
        /// Each call creates a new view model, but every one of them shares the offer, design and
        /// countdown instances passed to this factory.
        /// </summary>
        public DiscountOfferViewModel Create(IOfferResultHandler offerResultHandler)
        {
            return new DiscountOfferViewModel(
                offerResultHandler,
                _discountedOffer,
                _packFormsTextProvider.Title,
                _giraffeOfferTextProvider.Text,
                _discountOfferDesignProvider,
                _countdownModel);
        }
    }
}
