// Stand-in for the host program's composition of the two parts: GoogleAnalyticsSender posting to
// the collect stand-in behind the analytics hub, and the selling wizard factory with the host's
// stand-ins. The host registers its split tests itself.
using System.Net.Http;
using Analytics.Google;
using Common.Models;
using Monetization.Wizards;

namespace Stubs
{
    public class Host
    {
        public CollectEndpoint Collect { get; } = new CollectEndpoint();
        public GoogleAnalyticsSender AnalyticsSender { get; }
        public ConsoleNavigator Navigator { get; } = new ConsoleNavigator();
        public ConsoleNotifyDialogShower Dialogs { get; } = new ConsoleNotifyDialogShower();
        public HostPack Pack { get; } = new HostPack();
        public RefusingLicenseChecker LicenseChecker { get; } = new RefusingLicenseChecker();
        public RefusingReactivateKeyService ReactivateKeyService { get; } = new RefusingReactivateKeyService();
        public CheckoutPaymentSystem PayPal { get; } = new CheckoutPaymentSystem("PayPal");
        public CheckoutPaymentSystem FastSpring { get; } = new CheckoutPaymentSystem("FastSpring");
        public CheckoutPaymentSystem InAppFastSpring { get; } = new CheckoutPaymentSystem("In-app FastSpring");
        public InAppCompatibilityChecker InAppCompatibility { get; } = new InAppCompatibilityChecker();
        public GiraffeCondition GiraffeCondition { get; } = new GiraffeCondition { Applicable = true };
        public PaymentParametersBuilder PaymentParameters { get; } = new PaymentParametersBuilder();
        public OfferAnalytics OfferAnalytics { get; } = new OfferAnalytics();
        public KeyActivationStatistics KeyActivationStatistics { get; } = new KeyActivationStatistics();
        public AlreadyHaveKeyWizardFactory AlreadyHaveKeyWizards { get; } = new AlreadyHaveKeyWizardFactory();
        public RemoveBrandingPackSellingWizardFactory WizardFactory { get; }

        public Host()
        {
            AnalyticsSender = new GoogleAnalyticsSender(new HttpClient(Collect), "host-client");
            var prices = new PriceProvider(19.95m, 29.95m, 50, Currency.Usd);
            var design = new OfferDesign();
            WizardFactory = new RemoveBrandingPackSellingWizardFactory(
                Pack, Navigator, prices, prices, new KeyValidationTextProvider(), LicenseChecker, Dialogs,
                new ImmediateExecutor(), KeyActivationStatistics, new AnalyticsHub(AnalyticsSender),
                PayPal, FastSpring, InAppFastSpring, InAppCompatibility, ReactivateKeyService, GiraffeCondition,
                new PackOffersFactory(prices), PaymentParameters, design, design, design,
                OfferAnalytics, OfferAnalytics, AlreadyHaveKeyWizards);
        }
    }
}
