/*
 * Tests that GoogleAnalyticsSender turns application events into Measurement Protocol event hits.
 * The hits are posted through an HttpClient whose handler, CollectEndpoint, records each one for
 * the assertions. Every test resets the process-wide split tests and toggles first. It then sends
 * events through a sender with client id "client-1" and compares fields of the recorded hits with
 * expected strings: tid, the ec/ea/el category, action and label, custom dimensions and session
 * control. Split tests, toggles, the current culture and slow or failing posts are varied to show
 * how each one changes what is posted and when.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Analytics.Events;
using Analytics.Events.FVC;
using Analytics.Events.FVC.MainWindowEvents;
using Analytics.Events.FVD;
using Analytics.Events.FVD.AdvancedCrossSaleSplitTest;
using Analytics.Events.FVD.PremiumPack;
using Analytics.Events.KingLevel;
using Analytics.Google;
using ConfigCommon;
using SplitTesting;
using SplitTesting.Tests;
using Stubs;
using Toggling;
using Xunit;

namespace Backend.Tests
{
	public class GoogleAnalyticsSenderTests
	{
		/// <summary>
		/// Expected tid for hits that go to the default property: FeedbackSentEvent and the App.Fvc
		/// exit offer both land here.
		/// </summary>
		private const string GoldPack = "YOUR_GOLD_PACK_SALES_PIPELINE_TRACKING_ID";
		/// <summary>
		/// Recorded hits accumulate in one list per test; the slow senders below wrap this same
		/// endpoint, so their hits show up here too.
		/// </summary>
		private readonly CollectEndpoint _collect = new CollectEndpoint();
		private readonly GoogleAnalyticsSender _sender;

		public GoogleAnalyticsSenderTests()
		{
			// Split tests and toggles live in static dictionaries, so without this reset an Enable
			// or Add from an earlier test would change categories and labels here.
			StaticState.Reset();
			_sender = new GoogleAnalyticsSender(new HttpClient(_collect), "client-1");
		}

		/// <summary>
		/// Joins action and label as "ea/el"; a hit with no label gives "ea/" because concatenating
		/// null yields an empty string.
		/// </summary>
		private string[] Labels()
		{
			return _collect.Hits.Select(h => h["ea"] + "/" + h["el"]).ToArray();
		}

		[Fact]
		public void MappedEventPostsOneHitAndUnmappedEventPostsNothing()
		{
			Assert.True(_sender.Send(new FeedbackSentEvent(5)));
			// Send returns false for an event it has no mapping for, and nothing reaches the
			// endpoint, so the single hit below comes from the first call.
			Assert.False(_sender.Send(new ShowPackOfferEvent("Remove Branding")));

			var hit = Assert.Single(_collect.Hits);
			// The whole body is compared, so parameter order matters too: v, tid, cid, t, then ec,
			// ea, el.
			Assert.Equal("v=1&tid=" + GoldPack + "&cid=client-1&t=event&ec=NPS&ea=send_feedback&el=5", hit.ToString());
		}

		[Fact]
		public void NullLabelIsLeftOut()
		{
			_sender.Send(new FeedbackBannerClosedEvent());

			// The label parameter is omitted entirely rather than posted empty.
			Assert.Null(Assert.Single(_collect.Hits).Get("el"));
		}

		[Fact]
		public void OnceEventsPostOncePerEventTypeAndWizardSession()
		{
			// Four sends give three hits: the repeated show with the same session is dropped, a
			// different event type in that session still posts, and a new session id posts the
			// show again.
			var session = Guid.NewGuid();
			_sender.Send(new WebPackShowOfferEvent(session));
			_sender.Send(new WebPackShowOfferEvent(session));
			_sender.Send(new WebPackPayPalClickEvent(session));
			_sender.Send(new WebPackShowOfferEvent(Guid.NewGuid()));

			Assert.Equal(new[] { "show_purchase_form/", "pay_selected/paypal", "show_purchase_form/" }, Labels());
		}

		[Fact]
		public void SplitTestHitsCarryTheGroupOnlyWhenTheTestWasAdded()
		{
			// Send returns true for MenuHelp even though, with no split test added, no hit is
			// posted for it; only the popup hit appears.
			Assert.True(_sender.Send(new MainWindowEvents.MenuHelp()));
			_sender.Send(new ShowRemoveBrandingPopupEvent());
			Assert.Equal(new[] { "popup_show_ver2/" }, Labels());

			// Once the test is added in the Enabled group, the menu events post with the group
			// name joined to their source, such as "Enabled Help". The popup click then posts two
			// hits, its own and a click_RB labelled "Enabled Popup".
			SplitTests.Add<RemoveBrandingOneClickSplitTest>(RemoveBrandingOneClickSplitTest.Groups.Enabled);
			_sender.Send(new MainWindowEvents.MenuHelp());
			_sender.Send(new MainWindowEvents.MenuHelp.RemoveBranding());
			_sender.Send(new ClickRemoveBrandingOnRemoveBrandingPopupEvent());

			Assert.Equal(new[] { "popup_show_ver2/", "show_window/Enabled Help", "click_RB/Enabled Help", "popup_ver2_clicked_remove_branding/", "click_RB/Enabled Popup" }, Labels());
		}

		[Fact]
		public void TogglesSwitchPasteUrlAndTheDownloadCategory()
		{
			// Again true with no hit: PasteUrlEvent posts nothing until the toggles are on, while
			// the download count posts under Download.
			Assert.True(_sender.Send(new PasteUrlEvent()));
			_sender.Send(new MaxDownloadsCountAtSameTimeEvent(3));
			Configuration.Enable<FreeFvdForWebDownloaderConfigToggle>();
			Configuration.Enable<FreeFvdConfigToggle>();
			_sender.Send(new PasteUrlEvent());
			_sender.Send(new MaxDownloadsCountAtSameTimeEvent(4));

			// With both toggles enabled, PasteUrl posts under its own category with no label and
			// the download category becomes Download_free.
			Assert.Equal(new[] { "Download/3", "FVD online service and soft/", "Download_free/4" }, _collect.Hits.Select(h => h["ec"] + "/" + h["el"]));
		}

		[Fact]
		public void LaunchStartsASessionWithTwoCustomDimensions()
		{
			_sender.Send(new FvdApplicationLaunchEvent("FVD", "2.1"));
			Configuration.Enable<FreeFvdConfigToggle>();
			_sender.Send(new FvdApplicationLaunchEvent("FVD", "2.2"));

			// Each launch hit carries the app name as cd1, the version as cd2 and sc=start; under
			// FreeFvdConfigToggle the category turns into Launch_free.
			Assert.Equal(new[] { "Launch/Start/FVD/2.1/start", "Launch_free/Start/FVD/2.2/start" }, _collect.Hits.Select(h => string.Join("/", h["ec"], h["ea"], h["cd1"], h["cd2"], h["sc"])));
		}

		[Fact]
		public void ExitOfferGoesToTheAppsPropertyAndAnUnknownAppThrows()
		{
			_sender.Send(new ExitOfferOpened(App.Fvc));
			_sender.Send(new ExitOfferClosed(App.Fvd));

			// The App value picks the tid, App.Fvc going to the gold pack id and App.Fvd to the
			// FVD premium pack id, while the category stays "Exit Popup".
			Assert.Equal(new[] { GoldPack + "/exit_popup_show", "YOUR_FVD_PREMIUM_PACK_TRACKING_ID/exit_popup_closed" }, _collect.Hits.Select(h => h["tid"] + "/" + h["ea"]));
			Assert.All(_collect.Hits, h => Assert.Equal("Exit Popup", h["ec"]));
			// An App value the sender has no property for makes Send throw instead of posting.
			Assert.Throws<NotSupportedException>(() => _sender.Send(new ExitOfferPayPalUnlimitedClickEvent((App)7)));
		}

		[Fact]
		public void CustomWatermarkFlagPicksTheCategory()
		{
			_sender.Send(new GoldPackPayPalOneYearClickEvent(true));
			_sender.Send(new GoldPackFastSpringUnlimitedClickEvent(false));

			// true gives the Custom Watermark category and false gives Sales Pipeline; the offer
			// and provider go into action and label.
			Assert.Equal(new[] { "Custom Watermark/gold_9_price_selected/paypal", "Sales Pipeline/gold_19_price_selected/card" }, _collect.Hits.Select(h => string.Join("/", h["ec"], h["ea"], h["el"])));
		}

		[Fact]
		public void SplitTestGroupNamesAndWholeSecondsGoIntoLabels()
		{
			var group = new SplitTestGroup("B");
			_sender.Send(new AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent("Gold", group));
			_sender.Send(new AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent("Gold", "card", group));
			_sender.Send(new RemoteExperimentDeterminationEvent("determined", TimeSpan.FromSeconds(75)));
			_sender.Send(new PayabilityRateDeterminationEvent(PayabilityRateDeterminationStatus.Success, TimeSpan.FromSeconds(12.9)));

			// Group names are appended after an underscore, and durations are whole seconds
			// truncated rather than rounded: 12.9 s gives "12", 75 s gives "75".
			Assert.Equal(new[] { "show_giraffe/Gold_B", "pay_selected_giraffe/Gold_card_B", "determined/75", "determination_success/12" }, Labels());
		}

		[Fact]
		public void PricesInLabelsUseAPointWhateverTheCulture()
		{
			var culture = CultureInfo.CurrentCulture;
			var commaCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			commaCulture.NumberFormat.NumberDecimalSeparator = ",";
			// Current culture is per thread; it is restored in finally so later tests keep the
			// culture they started with.
			CultureInfo.CurrentCulture = commaCulture;
			try
			{
				_sender.Send(new FvdShowDiscountOfferEvent("Gold", 19.95m));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}

			// The price 19.95 keeps its point although the current culture uses a comma, so labels
			// do not depend on the user's locale.
			Assert.Equal(new[] { "show_giraffe/Gold_19.95" }, Labels());
		}

		[Fact]
		public void ShutdownWaitsForPostsInFlightThenSendsDelayedEventsThatNeedIt()
		{
			// Every post through this sender waits 300 ms before reaching the endpoint.
			var slowSender = new GoogleAnalyticsSender(new HttpClient(new SlowHandler(_collect)), "client-1");
			var shown = new MegaPackAdvertisingShow();
			// MegaPackAdvertisingShow posts nothing when sent; it is held back for shutdown.
			slowSender.Send(shown);
			slowSender.Send(new MegaPackAdvertisingShow());
			for (var i = 0; i < 60; i++)
			{
				slowSender.Send(new DonateClickedEvent());
			}
			// Set after sending: the flag is read at shutdown, so only this first show is posted
			// and the second, still unflagged, is not.
			shown.NeedToSend = true;
			// The 60 donate posts are still in the 300 ms delay, so nothing has arrived yet.
			Assert.Empty(_collect.Hits);

			slowSender.HandleApplicationShutdown();

			// Shutdown waited for all 60 posts in flight before posting the one flagged show last.
			Assert.Equal(Enumerable.Repeat("Donate/donate_clicked", 60).Append("Mega Pack/show_banner"), _collect.Hits.Select(h => h["ec"] + "/" + h["ea"]));
		}

		[Fact]
		public void AFailedPostInFlightDoesNotKeepTheDelayedEventsFromShutdown()
		{
			// One failure: the first request to reach the handler, the donate click, throws after
			// its delay.
			var failingSender = new GoogleAnalyticsSender(new HttpClient(new SlowHandler(_collect, 1)), "client-1");
			failingSender.Send(new MegaPackAdvertisingShow { NeedToSend = true });
			failingSender.Send(new DonateClickedEvent());

			failingSender.HandleApplicationShutdown();

			// The failure does not stop shutdown; the flagged show still posts and is the only
			// hit.
			Assert.Equal("Mega Pack/show_banner", _collect.Hits.Select(h => h["ec"] + "/" + h["ea"]).Single());
		}

		/// <summary>
		/// Delays each request, then throws for the first `failures` requests. Interlocked keeps
		/// the count right when posts run concurrently. Once the counter drops below zero, every
		/// later request goes through: with failures = 1 the first call takes it to 0 and throws,
		/// and the second takes it to -1 and passes.
		/// </summary>
		private class SlowHandler : DelegatingHandler
		{
			private int _failuresLeft;

			public SlowHandler(HttpMessageHandler inner, int failures = 0) : base(inner)
			{
				_failuresLeft = failures;
			}

			protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				await Task.Delay(300, cancellationToken);
				if (Interlocked.Decrement(ref _failuresLeft) >= 0)
				{
					throw new HttpRequestException("the network is down");
				}
				return await base.SendAsync(request, cancellationToken);
			}
		}
	}
}
