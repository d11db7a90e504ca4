/*
 * Runs the remove-branding pack sale. Start and the public Handle* methods turn user actions into
 * triggers on the state machine. The state machine answers by raising events, and the private
 * handlers here turn those events into UI calls, payments and analytics. The current state is also
 * read back through State to tell a regular offer from the discounted one when a payment button is
 * pressed, so each payment handler sends its analytics before firing UrlOpened. Showing the offer
 * stores sales-pipeline parameters on the payment parameters builder before any payment starts,
 * while key entry validates, activates and reports keys through the license checker, pack and
 * reactivation service.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Analytics.Events.FVC.SplitTests.HalfVideo;
using Common.Features;
using Common.Models;
using Common.Tools;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.ResultHandlers;
using Monetization.Services;
using Monetization.Services.AnalyticsSenders;
using Monetization.Services.ReactivateKey;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.Wizards
{
    /// <summary>
    /// Implements the offer, close and enter-key result handler interfaces, so one object receives
    /// every UI result and exposes its state and UI service through the spy interface.
    /// </summary>
    public class RemoveBrandingPackSellingWizard :
        IRemoveBrandingPackSellingWizard,
        IOfferResultHandler,
        ICloseHandler,
        IEnterKeyResultHandler,
        IPackSellingWizardSpy
    {
        private readonly IPack _removeBrandingPack;
        private readonly ILicenseChecker _licenseChecker;
        private readonly IRemoveBrandingPackStateMachine _stateMachine;
        private readonly IPackSaleUiService _packSaleUiService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IPaymentSystem _payPalPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IBusinessFeature _giraffeDisplayCondition;
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly RemoveBrandingPackPurchaseFormSource _purchaseFormSource;
        private readonly IOfferAnalyticsSender _offerAnalyticsSender;
        private readonly IDiscountOfferAnalyticsSender _discountOfferAnalyticsSender;
        /// <summary>
        /// One id per wizard instance, so the show-wizard, purchase-form and discount-form events
        /// it sends all carry the same value.
        /// </summary>
        private readonly Guid _wizardSessionId = Guid.NewGuid();

        /// <summary>
        /// Raised with the form source each time the state machine reports completion.
        /// </summary>
        public event Action<RemoveBrandingPackPurchaseFormSource> Completed;

        public RemoveBrandingPackSellingWizard(
            IPack removeBrandingPack,
            ILicenseChecker licenseChecker, 
            IRemoveBrandingPackStateMachine stateMachine,
            IPackSaleUiService packSaleUiService,
            IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics,
            IPaymentSystem payPalPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IPaymentSystem inAppFastSpringPaymentSystem,
            ICompatibilityChecker inAppCompatibilityChecker,
            IReactivateKeyService reactivateKeyService,
            IBusinessFeature giraffeDisplayCondition,
            IPaymentParametersBuilder paymentParametersBuilder,
            RemoveBrandingPackPurchaseFormSource purchaseFormSource,
            IOfferAnalyticsSender offerAnalyticsSender,
            IDiscountOfferAnalyticsSender discountOfferAnalyticsSender)
        {
            _removeBrandingPack = removeBrandingPack;
            _licenseChecker = licenseChecker;
            _stateMachine = stateMachine;
            _packSaleUiService = packSaleUiService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _analytics = analytics;
            _payPalPaymentSystem = payPalPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;

            // Passes this wizard for both arguments, as the handler for UI results; the
            // subscriptions below wire each state machine event to its handler.
            _packSaleUiService.InitializeViewModels(this, this);
            _stateMachine.OfferShow += ShowOffer;
            _stateMachine.DiscountOfferShow += ShowDiscountOffer;
            _stateMachine.EnterKeyShow += KeyEnter;
            _stateMachine.UrlPayPalOpening += UrlPayPalOpening;
            _stateMachine.UrlFastspringOpening += UrlFastspringOpening;
            _stateMachine.EnterKeyTyping += KeyEnterTyping;
            _stateMachine.EnterKeyAccept += KeyEnterAccept;
            _stateMachine.SuccessDialog += ShowSuccessDialog;
            _stateMachine.EnterKeyInstalled += EnterKeyInstalled;
            // The lambda reads _purchaseFormSource when completion fires, not when it subscribes,
            // so it still gets the value assigned a few lines below.
            _stateMachine.Completed += () => Completed?.Invoke(_purchaseFormSource);
            _reactivateKeyService = reactivateKeyService;
            _giraffeDisplayCondition = giraffeDisplayCondition;
            _paymentParametersBuilder = paymentParametersBuilder;
            _purchaseFormSource = purchaseFormSource;
            _offerAnalyticsSender = offerAnalyticsSender;
            _discountOfferAnalyticsSender = discountOfferAnalyticsSender;
        }

        private void ShowOffer(object sender, EventArgs e)
        {
            // Analytics and the pipeline parameters are recorded before the offer window is shown.
            SendShowOfferEvent(PackType.RemoveBranding.ToString());
            _packSaleUiService.ShowOffer();
        }

        private void ShowDiscountOffer(object sender, EventArgs e)
        {
            // When the discount feature does not apply, the discount step is skipped by firing
            // CloseClicked, the same trigger a user close sends.
            if (_giraffeDisplayCondition.IsApplicable())
            {
                SendShowDiscountOfferEvent(PackType.RemoveBranding.ToString());
                _packSaleUiService.ShowDiscountOffer();
            }
            else
            {
                HandleClose();
            }
        }

        private void KeyEnter(object sender, EventArgs e)
        {
            _packSaleUiService.ShowEnterKey();
        }

        private void UrlPayPalOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Each payment gets a fresh Guid, so every click produces its own PaymentInfo.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            _payPalPaymentSystem.Pay(paymentInfo);

            // Analytics run before UrlOpened is fired because they read State to tell
            // OpenPayPalUrl from OpenPayPalUrlFromDiscount.
            SendAnalyticsOnPaypalButtonClicked(offerAcceptedEventArgs);

            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.UrlOpened);
        }

        private void UrlFastspringOpening(object sender, OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), offerAcceptedEventArgs.Offer);

            // Only OpenFastSpringUrl takes the regular path; every other state, including
            // OpenFastSpringUrlFromDiscount, takes the discount path.
            if (State == RemoveBrandingPackSellingState.OpenFastSpringUrl)
            {
                HandleFastspringRegularPayment(paymentInfo);
            }
            else
            {
                HandleFastSpringDiscountPayment(paymentInfo);
            }

            SendAnalyticsOnFastspringButtonClicked(offerAcceptedEventArgs);

            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.UrlOpened);
        }

        /// <summary>
        /// Pays through the in-app FastSpring system when the compatibility checker allows it and
        /// through the plain FastSpring system otherwise, then logs the click. Any offer type other
        /// than OneYear is logged with the unlimited event, and a generic payment-system event adds
        /// the type and form source.
        /// </summary>
        private void HandleFastspringRegularPayment(IPaymentInfo paymentInfo)
        {
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }

            if (paymentInfo.Offer.Type == OfferType.OneYear)
            {
                _analytics.HandleEvent(new RemoveBrandingFastSpringOneYearClickEvent(paymentInfo.Offer.Price));
            }
            else
            {
                _analytics.HandleEvent(new RemoveBrandingFastSpringUnlimitedClickEvent(paymentInfo.Offer.Price));
            }

            _analytics.HandleEvent(new RemoveBrandingPaymentSystemClickEvent(
                "fastspring",
                paymentInfo.Offer.Type.ToString(), _purchaseFormSource.ToString()));
        }

        /// <summary>
        /// Chooses the payment system the same way as the regular path but logs only the discount
        /// click event, with no price or offer type.
        /// </summary>
        private void HandleFastSpringDiscountPayment(IPaymentInfo paymentInfo)
        {
            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);
            }

            _analytics.HandleEvent(new GiraffeRemoveBrandingFastSpringClickEvent());
        }

        private void KeyEnterTyping(object sender, KeyChangedEventArgs e)
        {
            // Filled by the closure while key entry is disabled, and stays null if the delegate is
            // not run; the result then goes to the reactivation service first and the UI second.
            KeyValidationResult keyValidationResult = null;

            _packSaleUiService.ExecuteInDisabledKeyEnterContext(() =>
            {
                keyValidationResult = _licenseChecker.CheckKey(e.Key, true);
            });

            _reactivateKeyService.HandleKeyValidationResult(keyValidationResult);

            _packSaleUiService.ApplyKeyValidationResult(keyValidationResult);
        }

        /// <summary>
        /// Activates the key on the pack, reports it if a statistics sender was given (it may be
        /// null), and moves to the success dialog before closing the key-entry view.
        /// </summary>
        private void KeyEnterAccept(object sender, KeyChangedEventArgs e)
        {
            _removeBrandingPack.Activate(e.Key);

            _keyActivationStatisticsSender?.SendKeyActivation(e.Key);

            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.SuccessDialogShow);
            _packSaleUiService.CloseEnterKey();
        }

        private void ShowSuccessDialog(object sender, EventArgs e)
        {
            _packSaleUiService.ShowSuccessDialog();
        }

        private void EnterKeyInstalled(object sender, KeyChangedEventArgs e)
        {
            _packSaleUiService.ShowEnterKeyInstalled(e.Key);
        }

        public void HandleClose()
        {
            // Public handlers only fire triggers; the work happens in the event handlers the state
            // machine calls back.
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.CloseClicked);
        }

        public void HandleAlreadyHaveKey()
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferAlreadyHaveKeyClicked);
        }

        /// <summary>
        /// The chosen offer travels with the trigger as its argument.
        /// </summary>
        public void HandlePayWithPayPal(IOffer offer)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferPayPalButtonClicked, offer);
        }

        public void HandlePayWithFastSpring(IOffer offer)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferFastSpringButtonClicked, offer);
        }

        public void HandleKeyChanged(string key)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyTyping, key);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyAccept, key);
        }

        public void HandleGetKeyLink()
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyGetKey);
        }

        /// <summary>
        /// Bypasses the state machine: if reactivation succeeds, the key is activated and reported
        /// and key entry closes with no success dialog; on failure nothing happens here.
        /// </summary>
        public void HandleReactivateKeyLink(string key)
        {
            var activated = _reactivateKeyService.TryReactivateKey(key);

            if (activated)
            {
                _removeBrandingPack.Activate(key);

                _keyActivationStatisticsSender?.SendKeyActivation(key);

                _packSaleUiService.CloseEnterKey();
            }
        }

        public void HandleGetFreeKeyLink(string key)
        {
            _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyGetFreeKey, key);
        }

        /// <summary>
        /// An installed pack goes straight to the installed-key view with its current license key;
        /// otherwise the offer is shown.
        /// </summary>
        public void Start()
        {
            if (_removeBrandingPack.IsInstalled)
            {
                _stateMachine.Fire(
                    RemoveBrandingPackStateMachineTrigger.EnterKeyInstalledShow, _removeBrandingPack.GetLicense().Key);
            }
            else
            {
                _stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.OfferShow);
            }
        }

        public RemoveBrandingPackSellingState State => _stateMachine.CurrentState;

        /// <summary>
        /// The cast throws InvalidCastException if the UI service does not also implement
        /// IPackSaleUiServiceSpy.
        /// </summary>
        public IPackSaleUiServiceSpy PackSaleUiService => (IPackSaleUiServiceSpy)_packSaleUiService;

        /// <summary>
        /// packName reaches only the offer analytics sender; the generic show event uses a fixed
        /// label. The switch picks the show-wizard event and the sales_pipeline value by form
        /// source, and it adds the one-click origin only when the one-click split test was added,
        /// for every source except FromAfterConversionPopup.
        /// </summary>
        private void SendShowOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Remove Branding"));

            IEvent eventForShow = null;
            switch (_purchaseFormSource)
            {
                case RemoveBrandingPackPurchaseFormSource.FromMenu:
                    eventForShow = new RemoveBrandingPackShowWizardFromMenuEvent(_wizardSessionId);
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_sales_pipeline", "from_help_menu");

                    if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
                    {
                        _paymentParametersBuilder.SetAdditionalParameter(
                            "fvc_remove_branding_oneclick_from", "Help");
                    }
                    break;
                case RemoveBrandingPackPurchaseFormSource.FromOutputProperties:
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_sales_pipeline", "from_format_properities");

                    if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
                    {
                        _paymentParametersBuilder.SetAdditionalParameter(
                            "fvc_remove_branding_oneclick_from", "Properties");
                    }

                    eventForShow = new RemoveBrandingPackShowWizardFromOutputProperties(_wizardSessionId);
                    break;
                case RemoveBrandingPackPurchaseFormSource.FromPopupNotification:
                    // Uses the same event type as FromOutputProperties but sets its own pipeline
                    // value.
                    eventForShow = new RemoveBrandingPackShowWizardFromOutputProperties(_wizardSessionId);
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_sales_pipeline",
                        "from_notification_popup");

                    if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
                    {
                        _paymentParametersBuilder.SetAdditionalParameter(
                            "fvc_remove_branding_oneclick_from", "Popup");
                    }
                    break;
                case RemoveBrandingPackPurchaseFormSource.FromAfterConversionPopup:
                    eventForShow = new RemoveBrandingPackShowWizardFromMenuEvent(_wizardSessionId);
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_sales_pipeline",
                        "from_banner_after_conversion");
                    break;
            }

            // For a form source outside the four cases, eventForShow is still null here.
            _analytics.HandleEvent(eventForShow);
            _analytics.HandleEvent(new RemoveBrandingPackShowPurchaseFormEvent(_wizardSessionId));
            _offerAnalyticsSender.SendShowOfferEvent(packName, null);
        }

        /// <summary>
        /// Discount form counterpart of SendShowOfferEvent, with fixed discount labels and no
        /// pipeline parameters.
        /// </summary>
        private void SendShowDiscountOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowPackOfferEvent("Giraffe Remove Branding"));
            _analytics.HandleEvent(new GiraffeRemoveBrandingPackShowFormEvent(_wizardSessionId));
            _discountOfferAnalyticsSender.SendShowDiscountOfferEvent(packName);
        }

        private void SendAnalyticsOnPaypalButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            // Both branches are keyed on State, so it must still be a PayPal URL state. Unlike
            // FastSpring, an offer type that is neither OneYear nor Unlimited gets no
            // type-specific event.
            if (State == RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount)
            {
                _analytics.HandleEvent(new GiraffeRemoveBrandingPayPalClickEvent());
                _discountOfferAnalyticsSender.SendPaySelectedDiscountEvent(offerAcceptedEventArgs.Offer, "paypal");
            }

            if (State == RemoveBrandingPackSellingState.OpenPayPalUrl)
            {
                if (offerAcceptedEventArgs.Offer.Type == OfferType.OneYear)
                {
                    _analytics.HandleEvent(
                        new RemoveBrandingPayPalOneYearClickEvent(offerAcceptedEventArgs.Offer.Price));
                }
                else if (offerAcceptedEventArgs.Offer.Type == OfferType.Unlimited)
                {
                    _analytics.HandleEvent(
                        new RemoveBrandingPayPalUnlimitedClickEvent(offerAcceptedEventArgs.Offer.Price));
                }

                _analytics.HandleEvent(new RemoveBrandingPaymentSystemClickEvent(
                    "paypal",
                    offerAcceptedEventArgs.Offer.Type.ToString(), _purchaseFormSource.ToString()));

                _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "paypal", null);
            }

            // The discount label is used only in OpenPayPalUrlFromDiscount and the regular label
            // in any other state; PP marks PayPal.
            var clickPaymentButtonEvent = State == RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount ?
                new ClickPaymentButtonEvent("Giraffe Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString()) :
                new ClickPaymentButtonEvent("Remove Branding", "PP", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(clickPaymentButtonEvent);

            // Extra pay-selected events are sent only when the half-video split test was added and
            // this user is in its Disabled group.
            if (SplitTests.WasAdded<HalfVideoSplitTest>()
                && SplitTests.GetSplitTestGroupFor<HalfVideoSplitTest>() == HalfVideoSplitTest.Groups.Disabled)
            {
                if (State == RemoveBrandingPackSellingState.OpenPayPalUrlFromDiscount)
                {
                    _analytics.HandleEvent(new PaySelectedDisabledGiraffeEvent(
                        "paypal", _purchaseFormSource.ToString()));
                }
                else
                {
                    _analytics.HandleEvent(new PaySelectedDisabledEvent(
                        "paypal",
                        offerAcceptedEventArgs.Offer.Type.ToString(), _purchaseFormSource.ToString()));
                }
            }
        }

        /// <summary>
        /// Type-specific FastSpring click events come from HandleFastspringRegularPayment, so this
        /// method sends only the sender calls, the button event and the split-test events, with FS
        /// marking FastSpring.
        /// </summary>
        private void SendAnalyticsOnFastspringButtonClicked(OfferAcceptedEventArgs offerAcceptedEventArgs)
        {
            if (State == RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount)
            {
                _discountOfferAnalyticsSender.SendPaySelectedDiscountEvent(offerAcceptedEventArgs.Offer, "fastspring");
            }

            if (State == RemoveBrandingPackSellingState.OpenFastSpringUrl)
            {
                _offerAnalyticsSender.SendPaySelectedEvent(offerAcceptedEventArgs.Offer, "fastspring", null);
            }

            var clickPaymentButtonEvent = State == RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount ?
                new ClickPaymentButtonEvent("Giraffe Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString()) :
                new ClickPaymentButtonEvent("Remove Branding", "FS", offerAcceptedEventArgs.Offer.Type.ToString());

            _analytics.HandleEvent(clickPaymentButtonEvent);

            if (SplitTests.WasAdded<HalfVideoSplitTest>()
                && SplitTests.GetSplitTestGroupFor<HalfVideoSplitTest>() == HalfVideoSplitTest.Groups.Disabled)
            {
                if (State == RemoveBrandingPackSellingState.OpenFastSpringUrlFromDiscount)
                {
                    _analytics.HandleEvent(new PaySelectedDisabledGiraffeEvent(
                        "fastspring", _purchaseFormSource.ToString()));
                }
                else
                {
                    _analytics.HandleEvent(new PaySelectedDisabledEvent(
                        "fastspring",
                        offerAcceptedEventArgs.Offer.Type.ToString(), _purchaseFormSource.ToString()));
                }
            }
        }
    }
}
