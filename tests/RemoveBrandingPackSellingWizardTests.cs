/*
 * Tests that drive the remove-branding pack selling wizards through a Host that builds the wizard
 * factory together with recording services. These cover the navigator, PayPal and FastSpring
 * payments, in-app compatibility, payment parameters, analytics, the licence checker and the
 * reactivation service. Each test resets the static split tests and toggles, starts a wizard from
 * a purchase-form source and acts on the view models exposed by the wizard's UI service. It then
 * checks the navigator's current view, the wizard's state, recorded payments, analytics hits and
 * whether Completed fired. RemoveBrandingOneClickSplitTest decides between the offer wizard and
 * the one-click wizard, and every key typed in these tests is refused by the licence checker.
 */
using System;
using System.Linq;
using Common.Tools.License;
using Monetization.Model;
using Monetization.Services;
using Monetization.Wizards;
using SplitTesting;
using SplitTesting.Tests;
using Stubs;
using Xunit;

namespace Backend.Tests
{
    public class RemoveBrandingPackSellingWizardTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets fresh recorders with no
        /// payments, hits or checked keys.
        /// </summary>
        private readonly Host _host = new Host();
        /// <summary>
        /// Stays null until a wizard raises Completed, then holds the source that wizard was
        /// created with.
        /// </summary>
        private RemoveBrandingPackPurchaseFormSource? _completedWith;

        public RemoveBrandingPackSellingWizardTests()
        {
            StaticState.Reset();
        }

        /// <summary>
        /// Subscribes before Start because the one-click wizard can complete during Start itself,
        /// and that event would otherwise be missed.
        /// </summary>
        private IRemoveBrandingPackSellingWizard Start(RemoveBrandingPackPurchaseFormSource source = RemoveBrandingPackPurchaseFormSource.FromMenu)
        {
            var wizard = _host.WizardFactory.CreateInstance(source);
            wizard.Completed += s => _completedWith = s;
            wizard.Start();
            return wizard;
        }

        /// <summary>
        /// Factory-made wizards are cast to the spy interface to reach their view models; a wizard
        /// that does not implement it makes the cast throw.
        /// </summary>
        private IPackSaleUiServiceSpy Ui(IRemoveBrandingPackSellingWizard wizard)
        {
            return ((IPackSellingWizardSpy)wizard).PackSaleUiService;
        }

        /// <summary>
        /// Only the offer wizard exposes State; calling this on the one-click wizard would throw an
        /// InvalidCastException.
        /// </summary>
        private RemoveBrandingPackSellingState State(IRemoveBrandingPackSellingWizard wizard)
        {
            return ((RemoveBrandingPackSellingWizard)wizard).State;
        }

        private string[] Hits()
        {
            return _host.Collect.Hits.Select(h => h["ea"] + "/" + h["el"]).ToArray();
        }

        [Fact]
        public void FactoryGivesTheOneClickWizardOnlyInTheEnabledGroup()
        {
            // Without the split test, and in its Disabled group, the factory gives the offer
            // wizard; only the Enabled group gives the one-click one.
            Assert.IsType<RemoveBrandingPackSellingWizard>(_host.WizardFactory.CreateInstance(RemoveBrandingPackPurchaseFormSource.FromMenu));
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Disabled);
            Assert.IsType<RemoveBrandingPackSellingWizard>(_host.WizardFactory.CreateInstance(RemoveBrandingPackPurchaseFormSource.FromMenu));
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Enabled);
            Assert.IsType<RemoveBrandingPackOneClickSellingWizard>(_host.WizardFactory.CreateInstance(RemoveBrandingPackPurchaseFormSource.FromMenu));
        }

        [Fact]
        public void StartShowsTheOfferWithTwoPricesAndSendsTheShowEvents()
        {
            var wizard = Start();

            var offer = Assert.IsType<OfferViewModel>(_host.Navigator.Current);
            Assert.Same(Ui(wizard).OfferViewModel, offer);
            // The two offers are a one-year licence at $19.95 and an unlimited one at $29.95.
            Assert.Equal(new[] { "OneYear $19.95", "Unlimited $29.95" }, offer.Offers.Select(ConsoleNavigator.Describe));
            // Starting from the menu posts the help click, then the form shown with two prices.
            Assert.Equal(new[] { "clicked_help_remove_branding/", "show_purchase_form/2_prices" }, Hits());
            Assert.Equal(new[] { "show_offer RemoveBranding" }, _host.OfferAnalytics.Sent);
        }

        [Theory]
        [InlineData(RemoveBrandingPackPurchaseFormSource.FromMenu, "from_help_menu", "Help", "clicked_help_remove_branding")]
        [InlineData(RemoveBrandingPackPurchaseFormSource.FromOutputProperties, "from_format_properities", "Properties", "clicked_output_remove_branding")]
        [InlineData(RemoveBrandingPackPurchaseFormSource.FromPopupNotification, "from_notification_popup", "Popup", "clicked_output_remove_branding")]
        [InlineData(RemoveBrandingPackPurchaseFormSource.FromAfterConversionPopup, "from_banner_after_conversion", null, "clicked_help_remove_branding")]
        public void EachSourceSetsItsPaymentParametersAndShowEvent(RemoveBrandingPackPurchaseFormSource source, string pipeline, string oneClickFrom, string showAction)
        {
            // The Disabled group keeps the offer wizard, yet the oneclick_from parameter is still
            // set for every source but the after-conversion banner.
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Disabled);
            Start(source);

            Assert.Equal(pipeline, _host.PaymentParameters.Parameters["fvc_remove_branding_sales_pipeline"]);
            // TryGetValue leaves `from` null when the parameter is absent, which the
            // after-conversion row expects.
            _host.PaymentParameters.Parameters.TryGetValue("fvc_remove_branding_oneclick_from", out var from);
            Assert.Equal(oneClickFrom, from);
            Assert.Equal(showAction, _host.Collect.Hits[0]["ea"]);
        }

        [Fact]
        public void PayPalFromTheOfferOpensAPaymentThenTheKeyEntry()
        {
            var wizard = Start();
            var offer = Ui(wizard).OfferViewModel;

            // Paying moves the wizard to key entry, GetKey returns to the offer, and paying again
            // opens a second, distinct payment.
            offer.PayWithPayPal(offer.Offers[0]);
            Ui(wizard).EnterKeyViewModel.GetKey();
            offer.PayWithPayPal(offer.Offers[0]);

            Assert.Equal(2, _host.PayPal.Payments.Select(p => p.Id).Distinct().Count());
            Assert.Same(offer.Offers[0], _host.PayPal.Payments[0].Offer);
            // The one-year offer is reported as 9_price_selected with the provider as label, once
            // per payment.
            Assert.Equal(new[] { "9_price_selected/paypal", "9_price_selected/paypal" }, Hits().Where(h => h.Contains("price_selected")));
            Assert.Equal("pay_selected OneYear paypal", _host.OfferAnalytics.Sent[1]);
            Assert.Equal(RemoveBrandingPackSellingState.EnterKey, State(wizard));
            Assert.IsType<EnterKeyViewModel>(_host.Navigator.Current);
        }

        [Fact]
        public void PaymentsFromTheDiscountOfferAreReportedAsDiscountClicks()
        {
            // In the Disabled group of HalfVideoSplitTest, discount payments post
            // pay_selected_disabled_giraffe hits labelled with provider and source.
            SplitTests.Add<HalfVideoSplitTest>(HalfVideoSplitTest.Groups.Disabled);
            var wizard = Start();
            // Closing the offer shows the discount; after a PayPal payment and GetKey, closing the
            // offer again brings back the same discount view model, which is then paid through
            // FastSpring.
            Ui(wizard).OfferViewModel.Close();
            var discount = Ui(wizard).DiscountOfferViewModel;

            discount.PayWithPayPal();
            Ui(wizard).EnterKeyViewModel.GetKey();
            Ui(wizard).OfferViewModel.Close();
            discount.PayWithFastSpring();

            // The discount offer is an unlimited offer priced 14.98, and both providers receive
            // that same object.
            Assert.Equal(14.98m, discount.Offer.Price);
            Assert.Same(discount.Offer, _host.PayPal.Payments.Single().Offer);
            Assert.Same(discount.Offer, _host.FastSpring.Payments.Single().Offer);
            Assert.Equal(new[] { "sale_remove_branding/show_remove_purchase_form_85%", "sale_remove_branding/paypal_85%", "pay_selected_disabled_giraffe/remove_branding_paypal_FromMenu", "sale_remove_branding/card_85%", "pay_selected_disabled_giraffe/remove_branding_fastspring_FromMenu" },
                Hits().Where(h => h.Contains("giraffe") || h.StartsWith("sale_")));
            Assert.Equal(new[] { "pay_selected_discount Unlimited paypal", "pay_selected_discount Unlimited fastspring" }, _host.OfferAnalytics.Sent.Where(s => s.StartsWith("pay")));
        }

        [Fact]
        public void FastSpringUsesTheInAppCheckoutOnlyWhenCompatible()
        {
            var wizard = Start();
            var offer = Ui(wizard).OfferViewModel;
            // In-app checkout is not compatible yet, so this payment goes to the browser
            // FastSpring recorder.
            offer.PayWithFastSpring(offer.Offers[1]);
            Ui(wizard).EnterKeyViewModel.GetKey();
            _host.InAppCompatibility.Compatible = true;
            // Once compatible, the same offer is paid through the in-app FastSpring checkout
            // instead, and each recorder holds one payment.
            offer.PayWithFastSpring(offer.Offers[1]);

            Assert.Same(offer.Offers[1], _host.FastSpring.Payments.Single().Offer);
            Assert.Same(offer.Offers[1], _host.InAppFastSpring.Payments.Single().Offer);
            // The unlimited offer is reported as 19_price_selected with the label card for both
            // checkouts.
            Assert.Equal(new[] { "19_price_selected/card", "19_price_selected/card" }, Hits().Where(h => h.Contains("price_selected")));
            Assert.Equal(RemoveBrandingPackSellingState.EnterKey, State(wizard));
        }

        [Fact]
        public void ClosingTheOfferShowsTheDiscountOfferAndClosingThatCompletes()
        {
            var wizard = Start(RemoveBrandingPackPurchaseFormSource.FromPopupNotification);
            Ui(wizard).OfferViewModel.Close();

            // Closing the offer shows the discount instead of completing, and posts the discount
            // show hit.
            var discount = Assert.IsType<DiscountOfferViewModel>(_host.Navigator.Current);
            Assert.Equal("Caramba! 50% off: remove the branding for only $14.98.", discount.Text);
            Assert.Contains("sale_remove_branding/show_remove_purchase_form_85%", Hits());
            Assert.Null(_completedWith);

            // Only closing the discount raises Completed, passing the source the wizard was
            // started with.
            discount.Close();
            Assert.Equal(RemoveBrandingPackPurchaseFormSource.FromPopupNotification, _completedWith);
        }

        [Fact]
        public void ClosingTheOfferCompletesWhenTheDiscountDoesNotApply()
        {
            // When the discount condition does not apply, closing the offer completes at once and
            // nothing new is navigated to, so the offer stays current.
            _host.GiraffeCondition.Applicable = false;
            var wizard = Start();
            Ui(wizard).OfferViewModel.Close();

            Assert.Equal(RemoveBrandingPackPurchaseFormSource.FromMenu, _completedWith);
            Assert.Equal(RemoveBrandingPackSellingState.Completed, State(wizard));
            Assert.IsType<OfferViewModel>(_host.Navigator.Current);
        }

        [Fact]
        public void TypedKeysAreCheckedWhileTheEntryIsDisabledAndRefusedKeysCannotBeAccepted()
        {
            var wizard = Start();
            Ui(wizard).OfferViewModel.AlreadyHaveKey();
            var enterKey = Assert.IsType<EnterKeyViewModel>(_host.Navigator.Current);
            var enabledDuringAction = true;
            ((IPackSaleUiService)Ui(wizard)).ExecuteInDisabledKeyEnterContext(() => enabledDuringAction = enterKey.IsEnabled);

            // Each key assigned is checked at once; the two assignments give two checks and two
            // refused results passed to the reactivation service.
            enterKey.Key = "AAAA";
            enterKey.Key = "AAAA-BBBB";
            // Accept adds no further check and, with CanAccept false, installs nothing, records no
            // activation and shows no dialog.
            enterKey.Accept();

            Assert.False(enabledDuringAction);
            Assert.True(enterKey.IsEnabled);
            Assert.Equal(new[] { "AAAA", "AAAA-BBBB" }, _host.LicenseChecker.CheckedKeys);
            Assert.All(_host.ReactivateKeyService.Results, r => Assert.False(r.IsValid));
            Assert.Equal(2, _host.ReactivateKeyService.Results.Count);
            Assert.Equal("the key is not valid", enterKey.ValidationText);
            Assert.False(enterKey.CanAccept);
            Assert.False(_host.Pack.IsInstalled);
            Assert.Empty(_host.KeyActivationStatistics.ActivatedKeys);
            Assert.Empty(_host.Dialogs.Messages);
            Assert.Equal(RemoveBrandingPackSellingState.EnterKey, State(wizard));
        }

        [Fact]
        public void RefusedReactivationActivatesNothing()
        {
            var wizard = Start();
            Ui(wizard).OfferViewModel.AlreadyHaveKey();
            var enterKey = Ui(wizard).EnterKeyViewModel;
            enterKey.Key = "AAAA-BBBB";

            // The reactivation service refuses, so no pack is installed and key entry stays the
            // current view.
            enterKey.ReactivateKey();

            Assert.False(_host.Pack.IsInstalled);
            Assert.Empty(_host.KeyActivationStatistics.ActivatedKeys);
            Assert.Same(enterKey, _host.Navigator.Current);
        }

        [Fact]
        public void GetKeyLinksGoBackToTheOffer()
        {
            var wizard = Start();
            Ui(wizard).OfferViewModel.AlreadyHaveKey();
            // GetKey and GetFreeKey both lead back to the same offer view model and put the wizard
            // in the Offer state.
            Ui(wizard).EnterKeyViewModel.GetKey();
            Assert.Same(Ui(wizard).OfferViewModel, _host.Navigator.Current);

            Ui(wizard).OfferViewModel.AlreadyHaveKey();
            Ui(wizard).EnterKeyViewModel.GetFreeKey();
            Assert.Same(Ui(wizard).OfferViewModel, _host.Navigator.Current);
            Assert.Equal(RemoveBrandingPackSellingState.Offer, State(wizard));
        }

        [Fact]
        public void InstalledKeyIsShownInTheInstalledKeyEntry()
        {
            // An installed pack needs a licence that passed the check, so this follows the wizard's
            // path from the state machine on rather than faking one.
            var stateMachine = new RemoveBrandingPackStateMachine(new ImmediateExecutor(), RemoveBrandingPackSellingState.Initial);
            // The wizard is created but not started; only its UI service is used, wired by hand to
            // a separate state machine's EnterKeyInstalled event.
            var ui = (PackSaleUiService)Ui(_host.WizardFactory.CreateInstance(RemoveBrandingPackPurchaseFormSource.FromMenu));
            stateMachine.EnterKeyInstalled += (sender, e) => ui.ShowEnterKeyInstalled(e.Key);
            var completed = false;
            stateMachine.Completed += () => completed = true;

            // Firing with a key raises EnterKeyInstalled with that key, and the UI shows it
            // without passing it to the licence checker.
            stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.EnterKeyInstalledShow, "KEY-OF-THE-PACK");

            Assert.Equal("installed key KEY-OF-THE-PACK", ConsoleNavigator.Describe(_host.Navigator.Current));
            Assert.Empty(_host.LicenseChecker.CheckedKeys);
            // Closing from the installed-key view completes the state machine.
            stateMachine.Fire(RemoveBrandingPackStateMachineTrigger.CloseClicked);
            Assert.True(completed);
        }

        [Fact]
        public void OneClickWizardPaysTheFirstOfferAtOnce()
        {
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Enabled);
            _host.InAppCompatibility.Compatible = true;
            // With in-app checkout compatible, the one-click wizard pays the one-year offer in-app
            // during Start, then completes without opening the already-have-key wizard.
            Start(RemoveBrandingPackPurchaseFormSource.FromOutputProperties);

            Assert.Equal(OfferType.OneYear, _host.InAppFastSpring.Payments.Single().Offer.Type);
            Assert.Equal("Properties", _host.PaymentParameters.Parameters["fvc_remove_branding_oneclick_from"]);
            Assert.Equal(RemoveBrandingPackPurchaseFormSource.FromOutputProperties, _completedWith);
            Assert.Null(_host.AlreadyHaveKeyWizards.Last);
        }

        [Fact]
        public void OneClickWizardAfterBrowserCheckoutCompletesWithTheAlreadyHaveKeyWizard()
        {
            SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Enabled);
            // Without in-app compatibility, the payment goes through the browser checkout and the
            // wizard stays open.
            Start(RemoveBrandingPackPurchaseFormSource.FromPopupNotification);

            Assert.Equal(OfferType.OneYear, _host.FastSpring.Payments.Single().Offer.Type);
            Assert.Empty(_host.InAppFastSpring.Payments);
            Assert.Null(_completedWith);

            // Completion waits for the already-have-key wizard, which the one-click wizard opened,
            // to be closed.
            _host.AlreadyHaveKeyWizards.Last.Close();
            Assert.Equal(RemoveBrandingPackPurchaseFormSource.FromPopupNotification, _completedWith);
        }
    }
}
