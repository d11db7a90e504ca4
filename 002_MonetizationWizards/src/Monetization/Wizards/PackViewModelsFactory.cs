/*
 * Holds a pack's texts, design, offers and discount factory, and creates the offer, discount offer
 * and key entry view models for the result handlers it is given. The offer and key entry view
 * models are built here directly, while the discount one is left to its own factory. The form
 * texts are public because the UI service reads the success message from them.
 */
using System.Collections.Generic;
using Monetization.Model;
using Monetization.ResultHandlers;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.Wizards
{
    /// <summary>
    /// Creates the three windows of a pack's selling wizard.
    /// </summary>
    public class PackViewModelsFactory
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly PackFeaturesTextProvider _packFeaturesTextProvider;
        private readonly IOfferDesignProvider _offerDesignProvider;
        private readonly DiscountOfferViewModelFactory _discountOfferViewModelFactory;
        /// <summary>
        /// Kept as given and enumerated again by every OfferViewModel created, each of which copies
        /// it into its own list.
        /// </summary>
        private readonly IEnumerable<IOffer> _offers;
        private readonly bool _isAlreadyHaveKeyHidden;

        public PackFormsTextProvider PackFormsTextProvider { get; private set; }

        public PackViewModelsFactory(
            IKeyValidationTextProvider keyValidationTextProvider,
            PackFormsTextProvider packFormsTextProvider,
            PackFeaturesTextProvider packFeaturesTextProvider,
            IOfferDesignProvider offerDesignProvider,
            DiscountOfferViewModelFactory discountOfferViewModelFactory,
            IEnumerable<IOffer> offers,
            bool isAlreadyHaveKeyHidden)
        {
            _keyValidationTextProvider = keyValidationTextProvider;
            PackFormsTextProvider = packFormsTextProvider;
            _packFeaturesTextProvider = packFeaturesTextProvider;
            _offerDesignProvider = offerDesignProvider;
            _discountOfferViewModelFactory = discountOfferViewModelFactory;
            _offers = offers;
            _isAlreadyHaveKeyHidden = isAlreadyHaveKeyHidden;
        }

        /// <summary>
        /// Each call returns a new view model, and the same offers, texts and design go into every
        /// one.
        /// </summary>
        public OfferViewModel CreateOfferViewModel(IOfferResultHandler offerResultHandler)
        {
            return new OfferViewModel(
                offerResultHandler, _offers, PackFormsTextProvider, _packFeaturesTextProvider,
                _offerDesignProvider, _isAlreadyHaveKeyHidden);
        }

        public DiscountOfferViewModel CreateDiscountOfferViewModel(IOfferResultHandler offerResultHandler)
        {
            return _discountOfferViewModelFactory.Create(offerResultHandler);
        }

        public EnterKeyViewModel CreateEnterKeyViewModel(IEnterKeyResultHandler enterKeyResultHandler)
        {
            // Every key entry view model shares the same validation text provider, and only the
            // handler differs from call to call.
            return new EnterKeyViewModel(enterKeyResultHandler, _keyValidationTextProvider);
        }
    }
}
