/*
 * Builds one remove-branding selling wizard per purchase form source from long-lived services held
 * by the factory. Each call creates fresh text providers, offers, a discounted unlimited offer and
 * the view-model chain behind a new UI service. It then picks the wizard type: the one-click
 * wizard when the one-click split test is in its Enabled group, and otherwise the state-machine
 * wizard with a new state machine starting at Initial. Analytics, the payment systems and the
 * payment parameters builder are the same instances for every wizard the factory creates.
 */
using System.Linq;
using Analytics;
using Common.Features;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.DesignProviders;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.PackFeatures;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.Wizards
{
    /// <summary>
    /// Holds only dependencies set once in the constructor; no wizard state is kept between
    /// CreateInstance calls.
    /// </summary>
    public class RemoveBrandingPackSellingWizardFactory : IRemoveBrandingPackSellingWizardFactory
    {
        private readonly IPack _removeBrandingPack;
        private readonly INavigator _navigator;
        private readonly ISubscriptionPricesProvider _subscriptionPricesProvider;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private readonly ILicenseChecker _removeBrandingPackLicenseChecker;
        private readonly INotifyDialogShower _packActivationNotifyDialogShower;
        private readonly IExecutor _executor;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPackOffersFactory _packOffersFactory;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;
        private readonly ICountdownModel _discountOfferCountdownModel;
        private readonly IOfferDesignProvider _offerDesignProvider;
        private readonly IDiscountOfferDesignProvider _discountOfferDesignProvider;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        private readonly IAlreadyHaveKeyWizardFactory _alreadyHaveKeyWizardFactory;

        public RemoveBrandingPackSellingWizardFactory(
            IPack removeBrandingPack,
            INavigator navigator,
            ISubscriptionPricesProvider subscriptionPricesProvider,
            IOfferCurrencyProvider offerCurrencyProvider,
            IKeyValidationTextProvider keyValidationTextProvider,
            ILicenseChecker removeBrandingPackLicenseChecker,
            INotifyDialogShower packActivationNotifyDialogShower,
            IExecutor executor,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IPackOffersFactory packOffersFactory,
            IPaymentParametersBuilder paymentParametersBuilder, 
            ICountdownModel discountOfferCountdownModel,
            IOfferDesignProvider offerDesignProvider,
            IDiscountOfferDesignProvider discountOfferDesignProvider,
            IOfferAnalyticsSender offerAnalyticsSender,
            IDiscountOfferAnalyticsSender discountOfferAnalyticsSender,
            IAlreadyHaveKeyWizardFactory alreadyHaveKeyWizardFactory)
        {
            _removeBrandingPack = removeBrandingPack;
            _navigator = navigator;
            _subscriptionPricesProvider = subscriptionPricesProvider;
            _offerCurrencyProvider = offerCurrencyProvider;
            _keyValidationTextProvider = keyValidationTextProvider;
            _removeBrandingPackLicenseChecker = removeBrandingPackLicenseChecker;
            _packActivationNotifyDialogShower = packActivationNotifyDialogShower;
            _executor = executor;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _discountOfferCountdownModel = discountOfferCountdownModel;
            _offerDesignProvider = offerDesignProvider;
            _discountOfferDesignProvider = discountOfferDesignProvider;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
            _alreadyHaveKeyWizardFactory = alreadyHaveKeyWizardFactory;
            _packOffersFactory = packOffersFactory;
            _paymentParametersBuilder = paymentParametersBuilder;
        }

        /// <summary>
        /// Every call returns a new wizard; nothing is cached.
        /// </summary>
        public IRemoveBrandingPackSellingWizard CreateInstance(
            RemoveBrandingPackPurchaseFormSource purchaseFormSource)
        {
            var removeBrandingPackTextProvidersFactory = new RemoveBrandingPackTextProvidersFactory();

            var packFormsTextProvider = removeBrandingPackTextProvidersFactory.CreatePackFormsTextProvider();
            var packFeaturesTextProvider = removeBrandingPackTextProvidersFactory.CreatePackFeaturesTextProvider();

            var currency = _offerCurrencyProvider.GetCurrency();
            // The prices provider must also implement IDiscountPriceProvider, or this cast throws
            // InvalidCastException.
            var discountPriceProvider = (IDiscountPriceProvider)_subscriptionPricesProvider;
            var offers = _packOffersFactory.GetRemoveBrandingPackOffers(_subscriptionPricesProvider);

            // The discounted offer is always Unlimited and priced by GetDiscountPrice, while the
            // regular offers come from the pack offers factory.
            var discountedUnlimitedOffer = new Offer(
                discountPriceProvider.GetDiscountPrice(), Products.RemoveBranding, PackType.RemoveBranding,
                OfferType.Unlimited, currency, null);

            // The discount form text gets the discount, the discounted price and the sign of the
            // same currency the offers use.
            var giraffeTextProvider = new GiraffeOfferTextProvider(
                Resources.Monetization.CarambaForRemoveBrandingPack,
                discountPriceProvider.GetDiscount(),
                discountPriceProvider.GetDiscountPrice(),
                currency.ToCurrencySign());

            // Discount view models are built here and passed into the regular view-model factory,
            // so one UI service shows both the offer and the discount offer.
            var discountOfferViewModelFactory =
                new DiscountOfferViewModelFactory(
                    discountedUnlimitedOffer,
                    giraffeTextProvider,
                    packFormsTextProvider,
                    _discountOfferDesignProvider, 
                    _discountOfferCountdownModel);

            var packSaleUiService = new PackSaleUiService(
                new PackViewModelsFactory(
                    _keyValidationTextProvider,
                    packFormsTextProvider,
                    packFeaturesTextProvider,
                    _offerDesignProvider,
                    discountOfferViewModelFactory,
                    offers,
                    false),
                _navigator,
                _packActivationNotifyDialogShower);

            // One-click applies only when the split test was added and its group is Enabled; any
            // other group, or no test, falls through to the state-machine wizard.
            if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>()
                && SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>() ==
                RemoveBrandingOneClickSplitTest.Groups.Enabled)
            {
                // Takes the first offer from the factory's list; an empty list would make this
                // index throw IndexOutOfRangeException.
                return new RemoveBrandingPackOneClickSellingWizard(
                    offers.ToArray()[0],
                    _inAppCompatibilityChecker,
                    _inAppFastSpringPaymentSystem,
                    _fastSpringPaymentSystem,
                    _alreadyHaveKeyWizardFactory, purchaseFormSource, _paymentParametersBuilder);
            }

            // Each wizard gets its own state machine, starting at Initial and running on the
            // shared executor, so no two wizards share a current state.
            return new RemoveBrandingPackSellingWizard(
                _removeBrandingPack,
                _removeBrandingPackLicenseChecker,
                new RemoveBrandingPackStateMachine(_executor, RemoveBrandingPackSellingState.Initial),
                packSaleUiService,
                _keyActivationStatisticsSender,
                _analytics,
                _payPalPaymentSystem,
                _fastSpringPaymentSystem,
                _inAppFastSpringPaymentSystem,
                _inAppCompatibilityChecker,
                _reactivateKeyService,
                _giraffeDisplayCondition,
                _paymentParametersBuilder,
                purchaseFormSource,
                _offerAnalyticsSender,
                _discountOfferAnalyticsSender);
        }
    }
}
