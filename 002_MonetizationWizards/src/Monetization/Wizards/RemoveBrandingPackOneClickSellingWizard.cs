/*
 * Pays for one given offer straight away and then reports completion with the source the wizard
 * was created for. Before paying it writes the entry point into the payment parameters. If the
 * compatibility checker says yes, the in-app payment system is used and Completed is raised as
 * soon as Pay returns. Otherwise the other payment system is used, and a new already-have-key
 * wizard is started whose completion is forwarded. Start runs this whole path in one call.
 */
using System;
using Common.Tools;
using Monetization.Model;
using Monetization.Payments;

namespace Monetization.Wizards
{
    /// <summary>
    /// The one-click variant: no offer window, the first offer is paid at once. The in-app checkout
    /// completes the wizard by itself; after a browser checkout the customer is taken to the
    /// already-have-key wizard, and this wizard completes when that one does.
    /// </summary>
    public class RemoveBrandingPackOneClickSellingWizard : IRemoveBrandingPackSellingWizard
    {
        /// <summary>
        /// The only offer this wizard ever pays for; it is passed unchanged into every PaymentInfo.
        /// </summary>
        private readonly IOffer _offer;
        /// <summary>
        /// Consulted once per Start and decides which of the two payment systems is used.
        /// </summary>
        private readonly ICompatibilityChecker _inAppCompatibilityChecker;
        private readonly IPaymentSystem _inAppFastSpringPaymentSystem;
        private readonly IPaymentSystem _fastSpringPaymentSystem;
        private readonly IAlreadyHaveKeyWizardFactory _alreadyHaveKeyWizardFactory;
        private readonly RemoveBrandingPackPurchaseFormSource _purchaseFormSource;
        /// <summary>
        /// Written to before any Pay call in Start, so the source parameter is already set when
        /// either payment system is called.
        /// </summary>
        private readonly IPaymentParametersBuilder _paymentParametersBuilder;

        public event Action<RemoveBrandingPackPurchaseFormSource> Completed;

        public RemoveBrandingPackOneClickSellingWizard(
            IOffer offer,
            ICompatibilityChecker inAppCompatibilityChecker,
            IPaymentSystem inAppFastSpringPaymentSystem,
            IPaymentSystem fastSpringPaymentSystem,
            IAlreadyHaveKeyWizardFactory alreadyHaveKeyWizardFactory,
            RemoveBrandingPackPurchaseFormSource purchaseFormSource,
            IPaymentParametersBuilder paymentParametersBuilder)
        {
            _offer = offer;
            _inAppCompatibilityChecker = inAppCompatibilityChecker;
            _inAppFastSpringPaymentSystem = inAppFastSpringPaymentSystem;
            _fastSpringPaymentSystem = fastSpringPaymentSystem;
            _alreadyHaveKeyWizardFactory = alreadyHaveKeyWizardFactory;
            _purchaseFormSource = purchaseFormSource;
            _paymentParametersBuilder = paymentParametersBuilder;
        }

        public void Start()
        {
            SetOneClickFromParameter();

            // A new Guid on every Start, so starting the same wizard twice produces two payments
            // with different ids for the same offer.
            var paymentInfo = new PaymentInfo(Guid.NewGuid(), _offer);

            if (_inAppCompatibilityChecker.IsCompatible())
            {
                _inAppFastSpringPaymentSystem.Pay(paymentInfo);
                // Nothing here waits for the payment to be confirmed; the event fires right after
                // Pay returns, and with no subscriber nothing happens.
                Completed?.Invoke(_purchaseFormSource);
            }
            else
            {
                _fastSpringPaymentSystem.Pay(paymentInfo);

                var alreadyHaveKeyWizard = _alreadyHaveKeyWizardFactory.CreateInstance();
                // Subscribed before Start is called, so a key wizard that completes during its own
                // Start still reaches this wizard's subscribers.
                alreadyHaveKeyWizard.Completed += () => Completed?.Invoke(_purchaseFormSource);
                alreadyHaveKeyWizard.Start();
            }
        }

        /// <summary>
        /// The same values as the full wizard sets; the after-conversion popup sets none.
        /// </summary>
        private void SetOneClickFromParameter()
        {
            // All three cases write the same parameter name and differ only in its value; any
            // other source value falls through without writing anything.
            switch (_purchaseFormSource)
            {
                case RemoveBrandingPackPurchaseFormSource.FromMenu:
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_oneclick_from", "Help");
                    break;
                case RemoveBrandingPackPurchaseFormSource.FromOutputProperties:
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_oneclick_from", "Properties");
                    break;
                case RemoveBrandingPackPurchaseFormSource.FromPopupNotification:
                    _paymentParametersBuilder.SetAdditionalParameter("fvc_remove_branding_oneclick_from", "Popup");
                    break;
            }
        }
    }
}
