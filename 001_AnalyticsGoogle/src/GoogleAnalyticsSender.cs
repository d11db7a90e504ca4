/*
 * Turns application analytics events into Google Analytics event hits and posts them over HTTP.
 * Send matches each incoming event against a long type switch and picks a tracking id, category,
 * action and optional label. It then routes them through the SendGoogleAnalyticsEvent overloads,
 * which build form content and start a POST without awaiting it. Each started POST sits in a
 * lock-guarded task list until its continuation removes it, so shutdown can wait for pending hits.
 * Events implementing IDelayedEvent are only stored when received, and are turned into hits during
 * HandleApplicationShutdown between two bounded waits on that task list. Show-form events that
 * carry a wizard session id can be deduplicated through a key set that lives as long as the
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.Events;
using Analytics.Events.FAC;
using Analytics.Events.FVC;
using Analytics.Events.FVC.MainWindowEvents;
using Analytics.Events.FVC.SplitTests.EmailGathering;
using Analytics.Events.FVC.SplitTests.FvcInApp;
using Analytics.Events.FVC.SplitTests.GiraffeTimer;
using Analytics.Events.FVC.SplitTests.MegaPackButtonTimer;
using Analytics.Events.FVC.SplitTests.ReworkedSuperSpeedOneClick;
using Analytics.Events.FVD;
using Analytics.Events.FVD.AdvancedCrossSaleSplitTest;
using Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup;
using Analytics.Events.FVD.PremiumPack;
using Analytics.Events.KingLevel;
using Analytics.Events.ProductUpdater;
using Analytics.Google.DSL;

using SplitTesting;
using SplitTesting.Tests;

using Toggling;

using ConfigCommon;

using Common.Tools;

using Analytics.Events.FVC.SplitTests.ForcedEditorWindowEvents;
using Analytics.Events.FVC.SplitTests.HalfVideo;
using Analytics.Events.FVC.SplitTests.HideScrollBarOnFirstLaunch;
using Analytics.Events.FVC.SplitTests.RemoveBrandingOneClick;
using Analytics.Events.FVC.SplitTests.TopRightCornerLogoEvents;
using Analytics.Events.FVC.SplitTests.WeekAdvancedSubscription;

using GiraffeTimerEvents = Analytics.Events.FVC.SplitTests.GiraffeTimer;
using WeekAdvancedSubscriptionEvents = Analytics.Events.FVC.SplitTests.WeekAdvancedSubscription;
using MegaPackButtonTimerEvents = Analytics.Events.FVC.SplitTests.MegaPackButtonTimer;
using ReworkedSuperSpeedOneClickEvents = Analytics.Events.FVC.SplitTests.ReworkedSuperSpeedOneClick;
using ForcedEditorWindowSplitTestEvents = Analytics.Events.FVC.SplitTests.ForcedEditorWindowEvents;
using TopRightCornerLogoSplitTestEvents = Analytics.Events.FVC.SplitTests.TopRightCornerLogoEvents;
using HideScrollBarOnFirstLaunchEvents = Analytics.Events.FVC.SplitTests.HideScrollBarOnFirstLaunch;
using HalfVideoEvents = Analytics.Events.FVC.SplitTests.HalfVideo;
using RemoveBrandingOneClickEvents = Analytics.Events.FVC.SplitTests.RemoveBrandingOneClick;
using EmailGatheringEvents = Analytics.Events.FVC.SplitTests.EmailGathering;

namespace Analytics.Google
{
	/// <summary>
	/// Serves both as the event sink (Send reports whether it recognised the event) and as a
	/// shutdown hook that flushes pending and delayed hits. All per-run state, including the
	/// deduplication keys and the delayed events, belongs to one instance, so a second instance
	/// starts with none of it.
	/// </summary>
	public class GoogleAnalyticsSender : IAnalyticsSender, IApplicationShutdownHandler
	{
		/// <summary>
		/// Every hit, whatever its tracking id, is posted to this one endpoint as form-url-encoded
		/// content.
		/// </summary>
		private const string GoogleAnalyticsApiUrl = "http://www.google-analytics.com/collect";

		/// <summary>
		/// Each hit carries exactly one of these tracking ids, and that choice decides which
		/// analytics property receives it. This id takes the widest share: NPS, activation window,
		/// gold, web, speed, mega and super sale packs, remove branding, MP3, push offer, DDL and
		/// in-app loading hits all go here.
		/// </summary>
		private const string GoldPackSalesPipelineTrackingId = "YOUR_GOLD_PACK_SALES_PIPELINE_TRACKING_ID";
		private const string SubtitlesPackTrackingId = "YOUR_SUBTITLES_PACK_TRACKING_ID";
		private const string FvcExperimentsTrackingId = "YOUR_FVC_EXPERIMENTS_TRACKING_ID";
		private const string FvcPackBannedKeysTrackingId = "YOUR_FVC_PACK_BANNED_KEYS_TRACKING_ID";
		private const string FvdPremiumPackTrackingId = "YOUR_FVD_PREMIUM_PACK_TRACKING_ID";
		private const string FvdExperimentsTrackingId = "YOUR_FVD_EXPERIMENTS_TRACKING_ID";
		private const string FvdStatTrackingId = "YOUR_FVD_STAT_TRACKING_ID";
		private const string ProductUpdaterTrackingId = "YOUR_PRODUCT_UPDATER_TRACKING_ID";
		private const string FacExperimentsTrackingId = "YOUR_FAC_EXPERIMENTS_TRACKING_ID";

		/// <summary>
		/// Category strings are sent verbatim as the hit's event category. Editing one changes the
		/// category under which every later hit of that kind is reported, while older hits keep the
		/// old text.
		/// </summary>
		private const string Donate = "Donate";
		private const string NPS = "NPS";
		private const string CommonActivationWindow = "Common Activation Window";
		private const string MegaPack = "Mega Pack";
		private const string SpeedPack = "Speed Pack";
		private const string WebPack = "Web Pack";
		private const string SubtitlesPack = "Subtitles Pack";
		private const string LicenseServerStatusInaccessibility = "License Server Status Inaccessibility";
		private const string SalesPipeline = "Sales Pipeline";
		private const string CustomWatermark = "Custom Watermark";
		private const string ReactivateKey = "ReactivationKey";
		private const string ParsingErrors = "ParsingErrors";
		private const string Download = "Download";
		private const string PremiumConversion = "Premium Conversion";
		private const string RemoveBranding = "Remove Branding";
		private const string RemoveBrandingPopup = "Popup Remove Branding";
		/// <summary>
		/// ToMp3 and ToMp3Giraffe differ only in letter case, yet they are separate categories:
		/// ToMp3 is used for the price, popup and click hits, ToMp3Giraffe only for the "sale_mp3"
		/// discount-form hits.
		/// </summary>
		private const string ToMp3 = "to MP3";
		private const string SuperSale = "Super Sale";
		private const string ToMp3Giraffe = "To MP3";
		private const string PushOffer = "Push offer";
		private const string DDL = "DDL";
		private const string PacksBans = "FVC PacksBans";
		private const string Launch = "Launch";

		private const string InfinitePack = "Infinite Pack";

		private const string InAppAllPacksEnhanced = "InApp All Packs Enhanced";

		/// <summary>
		/// SendApplicationLaunchEvent and SendMaxDownloadsCountEvent pick these "_free" categories
		/// instead of Launch and Download whenever FreeFvdConfigToggle is enabled at the moment of
		/// sending.
		/// </summary>
		private const string LaunchFreeVersion = "Launch_free";
		private const string DownloadFreeVersion = "Download_free";
		private const string FvdOnlineServiceAndSoft = "FVD online service and soft";
		private const string FvdAdvancedCrossSell = "AdvancedCrossSell";

		private const string FvcPayabilityRate = "Payability Rate";
		private const string ExperimentService = "Experiment Service";

		private const string FvdSubscription = "FVD_subscription";

		/// <summary>
		/// None leaves the session parameter out of the builder call (it is passed as null), while
		/// Start and End are sent as their lower-cased names, "start" and "end".
		/// </summary>
		private enum SessionControl
		{
			None,
			Start,
			End,
		}

		/// <summary>
		/// Carries the fields of one hit from the Send dispatch to the posting overload. Everything
		/// is fixed at construction except SessionControl, and the dimension list can still be
		/// filled after construction because the list object itself is exposed.
		/// </summary>
		private class GoogleAnalyticsEventInfo
		{
			public string TrackingId { get; private set; }

			public string Category { get; private set; }

			public string Action { get; private set; }

			public string Label { get; private set; }

			/// <summary>
			/// The setter is private, but the list is created in the constructor, so a collection
			/// initializer such as the one in SendApplicationLaunchEvent appends to it rather than
			/// replacing it. Dimensions keep the order in which they are added.
			/// </summary>
			public IList<string> CustomDimensions { get; private set; }

			public SessionControl SessionControl { get; set; }

			/// <summary>
			/// The label defaults to null for hits that have none, the dimension list starts empty
			/// and session control starts at None, so a plain hit needs only the first three
			/// arguments.
			/// </summary>
			public GoogleAnalyticsEventInfo(string trackingId, string category, string action, string label = null)
			{
				TrackingId = trackingId;
				Category = category;
				Action = action;
				Label = label;
				CustomDimensions = new List<string>();
				SessionControl = SessionControl.None;
			}
		}

		/// <summary>
		/// Categories for the split-test and FVD popup hits. As with the constants above, they go
		/// out to the server exactly as written.
		/// </summary>
		private const string DonationRb = "DonationRB";
		private const string FvdRemoveBrandingPopup = "FVD Remove Branding Popup";
		private const string NewOfferwall = "NewFormatOfferwall";
		private const string GiraffeTimer = "Giraffe Timer";
		private const string WeekAdvancedSubscription = "WeekAdvancedSubscription";
		private const string MegaPackButtonTimer = "MegaPackButtonTimer";
		private const string ForcedEditorWindow = "Forced Editor Window";
		private const string TopRightCornerLogo = "Top Right Corner Logo";
		private const string ReworkedSuperSpeedOneClick = "Reworked Super Speed One Click";
		private const string HideScrollbarOnFirstLaunch = "Hide Scroll Bar On First Launch";
		private const string HalfVideo = "Half Video";
		private const string RemoveBrandingOneClick = "Remove Branding One Click";
		private const string EmailGathering = "Email Gathering";

		/// <summary>
		/// POST tasks that have been started and not yet seen to complete. It is read and written
		/// only under _locker. A task is added before its removal continuation is registered, so it
		/// cannot be removed before it has been added.
		/// </summary>
		private readonly List<Task> _runningRequests = new List<Task>();
		/// <summary>
		/// Keys from GetEventKey for hits already sent through SendGoogleAnalyticsEventOnce. The
		/// set is never cleared, so deduplication lasts for the lifetime of the instance. It is not
		/// guarded by _locker.
		/// </summary>
		private readonly HashSet<string> _eventHashes = new HashSet<string>();
		/// <summary>
		/// Guards _runningRequests only; the key set and the delayed-event list are touched without
		/// it.
		/// </summary>
		private readonly object _locker = new object();
		/// <summary>
		/// Supplied by the caller and used for every post. Nothing in this class disposes it, so
		/// its lifetime stays with whoever created it.
		/// </summary>
		private readonly HttpClient _httpClient;
		/// <summary>
		/// Sent unchanged with every hit, which lets all hits from this instance be attributed to
		/// one client.
		/// </summary>
		private readonly string _clientId;
		/// <summary>
		/// Used only to format the price in the FVD discount-offer label, so the decimal point does
		/// not follow the machine's culture.
		/// </summary>
		private readonly NumberFormatInfo _numberFormatInfo;
		/// <summary>
		/// Filled by RegisterForSend and read once at shutdown. Entries are never removed.
		/// </summary>
		private readonly IList<IDelayedEvent> _delayedEvents = new List<IDelayedEvent>();

		/// <summary>
		/// Both arguments are stored as given, with no checks; a null client would surface only
		/// when the first hit is posted.
		/// </summary>
		public GoogleAnalyticsSender(HttpClient httpClient, string clientId)
		{
			_httpClient = httpClient;
			_clientId = clientId;

			// With this separator a price of 9.99 formats as "9.99" even on a machine whose
			// culture writes "9,99", which keeps labels such as "Pack_9.99" identical across
			// locales.
			_numberFormatInfo = new NumberFormatInfo {NumberDecimalSeparator = "."};
		}

		#region Implementation of IApplicationShutdownHandler

		/// <summary>
		/// Shutdown runs three steps in order: wait up to 10 seconds for hits already in flight,
		/// start hits for delayed events, then wait up to another 10 seconds for whatever is still
		/// running, including those new hits. The whole body sits inside a catch-all, so nothing
		/// thrown here reaches the caller and shutdown proceeds regardless.
		/// </summary>
		public void HandleApplicationShutdown()
		{
			try
			{
				// The lock is held only while a snapshot is taken, never during a wait: each
				// request's completion continuation calls RemoveRunningRequest, which needs this
				// lock, and blocked continuations would starve the thread pool the posts finish on.
				Task[] runningRequests;
				lock (_locker)
				{
					// ToArray copies the list, so continuations that remove finished tasks during
					// the wait cannot change the array being waited on.
					runningRequests = _runningRequests.ToArray();
				}

				// Task.WaitAll returns false on timeout and does not throw for that. It throws
				// AggregateException if any awaited post faulted or was cancelled; a failed post
				// has ended too, so the delayed events are still sent.
				try
				{
					// Earlier hits get their chance to finish first. A timeout just moves on to
					// the delayed events without cancelling anything.
					Task.WaitAll(runningRequests, TimeSpan.FromSeconds(10));
				}
				catch (AggregateException)
				{}

				// The posts started here add themselves to _runningRequests, which is why a second
				// snapshot is taken afterwards.
				SendDelayedEvents();

				lock (_locker)
				{
					// The second snapshot holds the delayed-event posts plus any earlier post that
					// outlived the first wait.
					runningRequests = _runningRequests.ToArray();
				}
				// Unlike the first wait, this one has no inner catch; a faulted or cancelled post
				// here ends in the outer catch, which is harmless because nothing follows it.
				Task.WaitAll(runningRequests, TimeSpan.FromSeconds(10));
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// Where is evaluated as the loop runs, so NeedToSend is read at shutdown rather than when
		/// the event was registered. Only MegaPackAdvertisingShow produces a hit; other delayed
		/// types are walked past. Each qualifying instance sends its own hit: two registered
		/// instances that both need sending give two "show_banner" posts.
		/// </summary>
		private void SendDelayedEvents()
		{
			foreach (var delayedEvent in _delayedEvents.Where(e => e.NeedToSend))
			{
				if (delayedEvent is MegaPackAdvertisingShow)
				{
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, MegaPack, "show_banner", null);
				}
			}
		}

		#endregion

		/// <summary>
		/// Appends without checking for duplicates and without taking _locker; each registration
		/// counts separately at shutdown.
		/// </summary>
		private void RegisterForSend(IDelayedEvent @event)
		{
			_delayedEvents.Add(@event);
		}

		/// <summary>
		/// Dispatches on the runtime type, and the first matching case wins. It returns true when a
		/// case matched and false only for unrecognised types. A matched case can still send
		/// nothing, for example when a toggle is off or a split test was not added, and it still
		/// returns true. Exceptions from the helpers, such as an unknown App value in an exit-offer
		/// event, propagate to the caller.
		/// </summary>
		public bool Send(IEvent @event)
		{
			switch (@event)
			{
				// This case comes first, so any event implementing IDelayedEvent is stored for
				// shutdown instead of being sent, even if its type also matches a later case.
				case IDelayedEvent registeredEvent:
					RegisterForSend(registeredEvent);
					break;
				case FeedbackSentEvent feedbackSentEvent:
					// The rating becomes the label through the current culture's ToString, with no
					// fixed format provider.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "send_feedback", feedbackSentEvent.Rate.ToString());
					break;
				case FeedbackBannerClosedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "close_banner", null);
					break;
				case FeedbackBannerShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_banner", null);
					break;
				case ShareWithFriendsBannerShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_share_banner", null);
					break;
				case ShareWithFriendsSocialButtonClickEvent shareWithFriendsSocialButtonClickEvent:
					// The social network value is passed straight through as the label; a null
					// value reaches the builder as a null label.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "click_share", shareWithFriendsSocialButtonClickEvent.SocialNetwork);
					break;
				case LicenseKeyActivatedInCommonActivationWindowEvent licenseKeyActivatedInCommonActivationWindowEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "activation", licenseKeyActivatedInCommonActivationWindowEvent.ApplicationShortName);
					break;
				case CommonActivationWindowClosedEvent commonActivationWindowClosedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "close_window", commonActivationWindowClosedEvent.ApplicationShortName);
					break;
				case ToolbarActivateKeyButtonClickedEvent toolbarActivateKeyButtonClickedEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "show_window", toolbarActivateKeyButtonClickedEvent.ApplicationShortName);
					break;

				// Form-show hits go through SendGoogleAnalyticsEventOnce, so reopening the form
				// within the same wizard session is counted once. The PayPal and card clicks that
				// follow are sent every time.
				case GiraffeGoldPackShowFormEvent giraffeGoldPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeGoldPackShowFormEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "show_gold_purchase_form_85%");
					break;
				case GiraffeGoldPackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "paypal_85%");
					break;
				case GiraffeGoldPackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "card_85%");
					break;

				case GiraffeRemoveBrandingPackShowFormEvent giraffeRemoveBrandingPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeRemoveBrandingPackShowFormEvent), GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "show_remove_purchase_form_85%");
					break;
				
				case GiraffeSubtitlesPackShowFormEvent giraffeSubtitlesPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeSubtitlesPackShowFormEvent), SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "show_sub_purchase_form_85%");
					break;
				case GiraffeSubtitlesPackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "paypal_85%");
					break;
				case GiraffeSubtitlesPackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "card_85%");
					break;

				case GiraffeSpeedPackShowFormEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack", "show_speed_pack_purchase_form_45%");
					break;
				case GiraffeSpeedPackSaleEvent giraffeSpeedPackSaleEvent:
					// The label is the payment-system code carried by the event, so each payment
					// system shows up as its own label under one action.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack", giraffeSpeedPackSaleEvent.CodePaymentSystem);
					break;

				// Unlike most pay clicks, the web pack and super sale show events and the web pack
				// PayPal and card clicks are all deduplicated per wizard session, so repeated
				// clicks in one session are counted once.
				case WebPackShowOfferEvent webPackShowOfferEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(webPackShowOfferEvent), GoldPackSalesPipelineTrackingId, WebPack, "show_purchase_form", null);
					break;
				case GiraffeWebPackShowFormEvent giraffeWebPackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackShowFormEvent), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "show_web_pack_purchase_form");
					break;
				case WebPackPayPalClickEvent webPackPayPalClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(webPackPayPalClickEvent), GoldPackSalesPipelineTrackingId, WebPack, "pay_selected", "paypal");
					break;
				case WebPackFastspringClickEvent webPackFastspringClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(webPackFastspringClickEvent), GoldPackSalesPipelineTrackingId, WebPack, "pay_selected", "card");
					break;
				case SuperSalePackShowOfferEvent superSalePackShowOfferEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(superSalePackShowOfferEvent), GoldPackSalesPipelineTrackingId, SuperSale, "show_purchase_form", null);
					break;
				case SuperSalePaymentButtonClickEvent superSalePaymentButtonClickEvent:
					// The super sale pay click is not deduplicated, and its label is whatever
					// payment-system string the event holds.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SuperSale, "pay_selected", superSalePaymentButtonClickEvent.PaymentSystem);
					break;

				case GiraffeWebPackPayPalClickEvent giraffeWebPackPayPalClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackPayPalClickEvent), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "paypal");
					break;
				case GiraffeWebPackFastspringClickEvent giraffeWebPackFastspringClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackFastspringClickEvent), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "card");
					break;

				case LicenseServerStatusInaccessibilityEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, LicenseServerStatusInaccessibility, "host_server_changed_v2", null);
					break;
				// The four From* cases sit before the plain GoldPackShowWizardEvent case. Where
				// one event type derives from another, only the earlier case can match, so each
				// source keeps its own label.
				case GoldPackShowWizardFromMenuEvent goldPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_help");
					break;
				case GoldPackShowWizardFromAdsEvent goldPackShowWizardFromAdsEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromAdsEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_main_banner_install");
					break;
				case GoldPackShowWizardFromDvdEvent goldPackShowWizardFromDvdEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromDvdEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_DVD");
					break;
				case GoldPackShowWizardFromConversionEvent goldPackShowWizardFromConversionEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromConversionEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_conversion");
					break;
				case GoldPackShowWizardEvent goldPackShowWizardEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardEvent), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", null);
					break;
				case GoldPackShowWizardFromCustomWatermarkEvent goldPackShowWizardFromCustomWatermarkEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromCustomWatermarkEvent), GoldPackSalesPipelineTrackingId, CustomWatermark, "show_purchase_form", null);
					break;
				case CustomWatermarkShowBannerEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CustomWatermark, "show_banner", null);
					break;
				case GoldPackFastSpringOneYearClickEvent goldPackFastSpringOneYearClickEvent:
					// The category is "Custom Watermark" when the event is flagged as
					// custom-watermark and "Sales Pipeline" otherwise. The action names the price
					// tier, while the label names the payment route.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(goldPackFastSpringOneYearClickEvent), "gold_9_price_selected", "card");
					break;
				case GoldPackFastSpringUnlimitedClickEvent goldPackFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(goldPackFastSpringUnlimitedClickEvent), "gold_19_price_selected", "card");
					break;
				case GoldPackPayPalOneYearClickEvent goldPackPayPalOneYearClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(goldPackPayPalOneYearClickEvent), "gold_9_price_selected", "paypal");
					break;
				case GoldPackPayPalUnlimitedClickEvent goldPackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(goldPackPayPalUnlimitedClickEvent), "gold_19_price_selected", "paypal");
					break;

				// Subtitles pack form shows mirror the gold pack pattern: specific sources first,
				// the plain show-wizard case last, each deduplicated per wizard session under the
				// subtitles tracking id.
				case SubtitlesPackShowWizardFromMenuEvent subtitlesPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMenuEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_help");
					break;
				case SubtitlesPackShowWizardFromAdsEvent subtitlesPackShowWizardFromAdsEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromAdsEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_install");
					break;
				case SubtitlesPackShowWizardFromEditorEvent subtitlesPackShowWizardFromEditorEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromEditorEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_editor");
					break;
				case SubtitlesPackShowWizardFromConversionEvent subtitlesPackShowWizardFromConversionEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromConversionEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_conversion");
					break;
				case SubtitlesPackShowWizardFromMainWindowEvent subtitlesPackShowWizardFromMainWindowEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMainWindowEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_main_window");
					break;
				case SubtitlesPackShowWizardEvent subtitlesPackShowWizardEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardEvent), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", null);
					break;
				case SubtitlesPackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected", "card");
					break;
				case SubtitlesPackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected", "card");
					break;
				case SubtitlesPackPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected", "paypal");
					break;
				case SubtitlesPackPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected", "paypal");
					break;

				case ReactivateKeyShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_button", null);
					break;
				case ReactivateKeySuccessEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_success", null);
					break;
				case ReactivateKeyFailedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_fail", null);
					break;
				case YoutubeParsingSucceedEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "YoutubeParsingSucceed", null);
					break;
				case YoutubeParsingFailedEvent youtubeParsingFailedEvent:
					// The failing URL becomes the label, so each distinct URL is reported as a
					// separate label value.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "YoutubeParsingFailed", youtubeParsingFailedEvent.ErrorUrl);
					break;

				case MaxDownloadsCountAtSameTimeEvent maxDownloadsCountAtSameTimeEvent:
					// The count is sent as the label of a "download" action. The category depends
					// on FreeFvdConfigToggle (see SendMaxDownloadsCountEvent).
					SendMaxDownloadsCountEvent(maxDownloadsCountAtSameTimeEvent.Count);
					break;

				case CustomProductUpdaterEvent customProductUpdaterEvent:
					// Category and action come from the event unchanged and no label is sent;
					// whatever strings the event carries are what the updater property receives.
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, customProductUpdaterEvent.Category, customProductUpdaterEvent.Action, null);
					break;

				case ShowPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "show_offer", null);
					break;
				case ClickOnPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "click_offer", null);
					break;
				case CloseByCrossPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "close_offer", null);
					break;

				case DefaultCardPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "card");
					break;
				case DefaultPaypalPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "paypal");
					break;


				case GetFreeKeyButtonPressedEvent getFreeKeyButtonPressedEvent:
					// The key from the event is sent as the label, so every key appears as its own
					// label value.
					SendGoogleAnalyticsEvent(FvcPackBannedKeysTrackingId, PacksBans, "Get Free Key Button Pressed", getFreeKeyButtonPressedEvent.Key);
					break;

				case FvdApplicationLaunchEvent fvdApplicationLaunchEvent:
					// Launch is the only hit here that carries custom dimensions and starts a
					// session.
					SendApplicationLaunchEvent(fvdApplicationLaunchEvent);
					break;

				case InfinitePackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_one_year", "FS");
					break;
				case InfinitePackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_unlimited", "FS");
					break;
				case InfinitePackPayPalOneYearClickEvent infinitePackPayPalOneYearClickEvent:
					// The PayPal Infinite Pack hits take their action from the event, whereas the
					// FastSpring ones use fixed actions; the labels "PP" and "FS" tell the two
					// routes apart.
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, infinitePackPayPalOneYearClickEvent.Action, "PP");
					break;
				case InfinitePackPayPalUnlimitedClickEvent infinitePackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, infinitePackPayPalUnlimitedClickEvent.Action, "PP");
					break;
				case InfinitePackShowBarrierEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "show_banner", null);
					break;
				case InfinitePackPurchaseFormShowEvent infinitePackPurchaseFormShowEvent:
					// Only the purchase-form show is deduplicated in the Infinite Pack group; the
					// banner show and the pay clicks repeat freely.
					SendGoogleAnalyticsEventOnce(GetEventKey(infinitePackPurchaseFormShowEvent), FacExperimentsTrackingId, InfinitePack, "show_purchase_form", null);
					break;

				// All Mega Pack pay clicks and form shows are deduplicated per wizard session, so
				// one session reports each option at most once.
				case MegaPackPayPalOneYearClickEvent megaPackPayPalOneYearClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackPayPalOneYearClickEvent), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "paypal");
					break;
				case MegaPackPayPalUnlimitedClickEvent megaPackPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackPayPalUnlimitedClickEvent), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "paypal");
					break;
				case MegaPackFastSpringOneYearClickEvent megaPackFastSpringOneYearClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackFastSpringOneYearClickEvent), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "card");
					break;
				case MegaPackFastSpringUnlimitedClickEvent megaPackFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackFastSpringUnlimitedClickEvent), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "card");
					break;
				case MegaPackShowWizardEvent megaPackShowWizardEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardEvent), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", null);
					break;
				case MegaPackShowWizardFromMenuEvent megaPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "help");
					break;
				case MegaPackShowWizardFromAdsEvent megaPackShowWizardFromAdsEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardFromAdsEvent), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "main_window");
					break;

				case RemoveBrandingPackShowWizardFromMenuEvent removeBrandingPackShowWizardFromMenuEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(removeBrandingPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_help_remove_branding", null);
					break;
				// RemoveBrandingPackShowWizardFromOutputProperties lacks the Event suffix its
				// siblings have, but is handled like them with its own key and action.
				case RemoveBrandingPackShowWizardFromOutputProperties removeBrandingPackShowWizardFromOutputPropertiesEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(removeBrandingPackShowWizardFromOutputPropertiesEvent), GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_output_remove_branding", null);
					break;
				case RemoveBrandingPackShowPurchaseFormEvent removeBrandingPackShowPurchaseFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(removeBrandingPackShowPurchaseFormEvent), GoldPackSalesPipelineTrackingId, RemoveBranding, "show_purchase_form", "2_prices");
					break;
				case RemoveBrandingFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "9_price_selected", "card");
					break;
				case RemoveBrandingPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "9_price_selected", "paypal");
					break;
				case RemoveBrandingFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "19_price_selected", "card");
					break;
				case RemoveBrandingPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "19_price_selected", "paypal");
					break;
				case GiraffeRemoveBrandingFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "card_85%");
					break;
				case GiraffeRemoveBrandingPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "paypal_85%");
					break;

				// The plain MP3 price hits use the lower-case "to MP3" category; the discount-form
				// hits below use "To MP3".
				case Mp3PackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_9_price_selected", "card");
					break;
				case Mp3PackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_19_price_selected", "card");
					break;
				case Mp3PackPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_9_price_selected", "paypal");
					break;
				case Mp3PackPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_19_price_selected", "paypal");
					break;
				case GiraffeMp3PackShowFormEvent giraffeMp3PackShowFormEvent:
					SendGoogleAnalyticsEventOnce(GetEventKey(giraffeMp3PackShowFormEvent), GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "show_mp3_purchase_form_85%");
					break;
				case GiraffeMp3PackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "paypal_85%");
					break;
				case GiraffeMp3PackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "card_85%");
					break;

				case FreeFvdForWebDownloaderApplicationLaunchEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_launch", null);
					break;
				case FreeFvdForWebDownloaderApplicationCloseEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_close", null);
					break;
				case FreeFvdForWebDownloaderDownloadCompleteEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_download", null);
					break;
				// When FreeFvdConfigToggle is off, the event still counts as handled (true) but no
				// hit is sent.
				case PasteUrlEvent _:
					if (!Configuration.IsEnabled<FreeFvdForWebDownloaderConfigToggle>())
						return true;
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_export", null);
					break;

				case ExitOfferOpened exitOfferOpened:
					// GetExitOfferGaCategory runs first, so an App value other than Fvc or Fvd
					// throws NotSupportedException out of Send before any hit is started.
					SendGoogleAnalyticsEventForExitOffer(exitOfferOpened.Application, GetExitOfferGaCategory(exitOfferOpened.Application), "exit_popup_show");
					break;
				case ExitOfferFastSpringUnlimitedClickEvent exitOfferFastSpringUnlimitedClickEvent:
					SendGoogleAnalyticsEventForExitOffer(exitOfferFastSpringUnlimitedClickEvent.Application, GetExitOfferGaCategory(exitOfferFastSpringUnlimitedClickEvent.Application), "exit_popup_clicked_card");
					break;
				case ExitOfferPayPalUnlimitedClickEvent exitOfferPayPalUnlimitedClickEvent:
					SendGoogleAnalyticsEventForExitOffer(exitOfferPayPalUnlimitedClickEvent.Application, GetExitOfferGaCategory(exitOfferPayPalUnlimitedClickEvent.Application), "exit_popup_clicked_paypal");
					break;
				case ExitOfferClosed exitOfferClosed:
					SendGoogleAnalyticsEventForExitOffer(exitOfferClosed.Application, GetExitOfferGaCategory(exitOfferClosed.Application), "exit_popup_closed");
					break;

				case ShowPremiumConversionPurchaseFormEvent showPremiumConversionPurchaseFormEvent:
					// The premium format is sent as the label without any conversion.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "show_purchase_form", showPremiumConversionPurchaseFormEvent.PremiumFormat);
					break;

				case WarmupFinishedEvent warmupFinishedEvent:
					// The loading time is turned into text with the current culture, so a
					// fractional value may carry a comma or a point depending on the machine.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_warmup_finished", warmupFinishedEvent.LoadingTimeInSeconds.ToString());
					break;
				case InternetExplorerVersionEvent internetExplorerVersionEvent:
					// Only the major version number is kept: version 11.0.9600 gives the label
					// "11".
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "internet_explorer_version", internetExplorerVersionEvent.Version.Major.ToString());
					break;
				case StartLoadingEvent startLoadingEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_start", startLoadingEvent.PackName);
					break;
				case SuccessLoadingEvent successLoadingEvent:
					// Time and pack name are joined with an underscore: a time of 3 and pack "P"
					// give "3_P". The time follows the current culture like the warm-up hit above.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_success", string.Format("{0}_{1}", successLoadingEvent.LoadingTimeInSeconds, successLoadingEvent.PackName));
					break;
				case FailureLoadingEvent failureLoadingEvent:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_fail", failureLoadingEvent.PackName);
					break;

				case FvdClickPayOnPaymentButtonEvent fvdClickPayOnPaymentButtonEvent:
					// Three event fields form one label: pack "A", system "B" and type "C" give
					// "fvd_pay_selected_A_B_C".
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "click", string.Format("fvd_pay_selected_{0}_{1}_{2}", fvdClickPayOnPaymentButtonEvent.PackName, fvdClickPayOnPaymentButtonEvent.PaySystem, fvdClickPayOnPaymentButtonEvent.PaymentType));
					break;
				case FvdShowOfferEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_purchase_form", "3_prices");
					break;
				case FvdShowRemoveBrandingOfferEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_purchase_form", "3_prices_remove_branding");
					break;
				case FvdShowDiscountOfferEvent fvdShowDiscountOfferEvent:
					// This is the only place _numberFormatInfo is used: pack "A" at price 9.99
					// gives "A_9.99" in any culture.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_giraffe", string.Format("{0}_{1}", fvdShowDiscountOfferEvent.PackName, fvdShowDiscountOfferEvent.Price.ToString(_numberFormatInfo)));
					break;
				case FvdClickDiscountPayOnPaymentButtonEvent fvdClickDiscountPayOnPaymentButtonEvent:
					// The pack name appears in both fields: pack "A" paid via "B" gives action
					// "sale_A" and label "fvd_pay_selected_A_B", so each pack gets its own action.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, string.Format("sale_{0}", fvdClickDiscountPayOnPaymentButtonEvent.PackName), string.Format("fvd_pay_selected_{0}_{1}", fvdClickDiscountPayOnPaymentButtonEvent.PackName, fvdClickDiscountPayOnPaymentButtonEvent.PaySystem));
					break;

				case PayabilityRateDeterminationEvent payabilityRateDeterminationEvent:
					// The action is the status name in lower case, and the label is the elapsed
					// time in whole seconds with the fraction dropped: 12.9 seconds gives "12".
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, FvcPayabilityRate, string.Format("determination_{0}", payabilityRateDeterminationEvent.Status.ToString().ToLowerInvariant()), ((int)payabilityRateDeterminationEvent.Elapsed.TotalSeconds).ToString());
					break;

				case RemoteExperimentDeterminationEvent remoteExperimentDeterminationEvent:
					// Here the determination status string itself is the action, and the elapsed
					// time is again truncated to whole seconds for the label.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, ExperimentService, remoteExperimentDeterminationEvent.DeterminationStatus, ((int)remoteExperimentDeterminationEvent.TimerElapsed.TotalSeconds).ToString());
					break;

				case ShowRemoveBrandingPopupEvent _:
					// The popup hit is always sent. A second hit goes to the experiments property
					// only when the one-click split test was added, labelled with the group name
					// plus " Popup" (group "B" gives "B Popup").
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_show_ver2", null);
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "show_window", string.Format("{0} Popup", group.GroupName));
					}
					break;
				case CloseRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_closed", null);
					break;
				case ClickRemoveBrandingOnRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_remove_branding", null);
					// Same pattern as the popup show: the click is always reported to the sales
					// pipeline and also to the experiment when that split test was added.
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "click_RB", string.Format("{0} Popup", group.GroupName));
					}
					break;
				case ClickContinueOnRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_continue", null);
					break;

				case UnblockMp3PopupShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "show_mp3_popup", null);
					break;
				case UnblockMp3PopupGetGoldPackClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "clicked_get_gold_mp3_popup", null);
					break;
				case UnblockMp3PopupCloseEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "closed_mp3_popup", null);
					break;

				case WebPackPopupShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, WebPack, "show_banner", null);
					break;
				case RemoveBrandingOutputConvertClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_output_convert", null);
					break;
				case RemoveBrandingOutputFormShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "show_output_form", null);
					break;

				case GoldPackBannerShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "show_banner", null);
					break;
				case GoldPackBannerInstallClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "clicked_install", null);
					break;
				case SubtitlesPackBannerShowEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "show_banner", null);
					break;
				case SubtitlesPackBannerInstallClickedEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "clicked_install", null);
					break;

				case DonateClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, Donate, "donate_clicked", null);
					break;

				case FvdFirstOpenEvent fvdFirstOpenEvent:
					// The group name from the event's split-test group is the label, which lets
					// first opens be counted per group.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "first_open_fvd", fvdFirstOpenEvent.Group.GroupName);
					break;

				case AdvancedCrossSaleSplitTestFvdShowOfferEvent advancedCrossSaleSplitTestFvdShowOfferEvent:
					// Pack name and split-test group are joined with an underscore, so the same
					// pack reports separately for each group.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "show_offer", string.Format("{0}_{1}", advancedCrossSaleSplitTestFvdShowOfferEvent.PackName, advancedCrossSaleSplitTestFvdShowOfferEvent.SplitTestGroup.GroupName));
					break;
				case AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent advancedCrossSaleSplitTestFvdShowDiscountOfferEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "show_giraffe", string.Format("{0}_{1}", advancedCrossSaleSplitTestFvdShowDiscountOfferEvent.PackName, advancedCrossSaleSplitTestFvdShowDiscountOfferEvent.SplitTestGroup.GroupName));
					break;

				case AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent advancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent:
					// The label joins pack, payment system and group in that order; the
					// non-discount pay case below puts payment type first and pack third.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "pay_selected_giraffe", string.Format("{0}_{1}_{2}", advancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent.PackName, advancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent.PaySystem, advancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent.SplitTestGroup.GroupName));
					break;

				case AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent advancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "pay_selected", string.Format("{0}_{1}_{2}_{3}", advancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent.PaymentType, advancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent.PaySystem, advancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent.PackName, advancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent.SplitTestGroup.GroupName));
					break;

				case FvdRemoveBrandingAttentionPopupShowEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "show_notification_popup", null);
					break;
				case FvdRemoveBrandingAttentionPopupDownloadWithoutLogoClickEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "click_download_without_logo", null);
					break;
				case FvdRemoveBrandingAttentionPopupContinueWithLogoClickEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "click_download_with_logo", null);
					break;
				case FvdRemoveBrandingAttentionPopupPaySelectedEvent fvdRemoveBrandingAttentionPopupPaySelectedEvent:
					// Payment information and payment system are joined with an underscore into
					// one label.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "pay_selected_notification_popup", string.Format("{0}_{1}", fvdRemoveBrandingAttentionPopupPaySelectedEvent.PaymentInformation, fvdRemoveBrandingAttentionPopupPaySelectedEvent.PaymentSystem));
					break;

				case GiraffeTimerEvents.FirstStartEvent giraffeTimerFirstStartEvent:
					// Events in this test carry two group memberships, and both group names go
					// into the label: the giraffe-timer group first, then the
					// advanced-subscription group.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GiraffeTimer, "first_open_fvc", string.Format("{0}_{1}", giraffeTimerFirstStartEvent.GiraffeTimerSplitTestGroup.GroupName, giraffeTimerFirstStartEvent.AdvancedSubscriptionSplitTestGroup.GroupName));
					break;

				case GiraffeTimerEvents.ShowDiscountOfferEvent giraffeTimerShowDiscountOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GiraffeTimer, "show_giraffe", string.Format("{0}_{1}_{2}", giraffeTimerShowDiscountOfferEvent.PackName, giraffeTimerShowDiscountOfferEvent.GiraffeTimerSplitTestGroup.GroupName, giraffeTimerShowDiscountOfferEvent.AdvancedSubscriptionSplitTestGroup.GroupName));
					break;

				case GiraffeTimerEvents.PaySelectedDiscountEvent giraffeTimerPaySelectedDiscountEvent:
					// Four parts in order: pack, payment system, giraffe-timer group,
					// advanced-subscription group.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GiraffeTimer, "pay_selected_giraffe", string.Format("{0}_{1}_{2}_{3}", giraffeTimerPaySelectedDiscountEvent.PackName, giraffeTimerPaySelectedDiscountEvent.PaymentSystem, giraffeTimerPaySelectedDiscountEvent.GiraffeTimerSplitTestGroup.GroupName, giraffeTimerPaySelectedDiscountEvent.AdvancedSubscriptionSplitTestGroup.GroupName));
					break;

				// The aliased namespaces let same-named types such as FirstStartEvent from
				// different split tests appear as separate cases; each alias picks a different
				// test's type.
				case WeekAdvancedSubscriptionEvents.FirstStartEvent weekAdvancedSubscriptionFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WeekAdvancedSubscription, "first_open_fvc", weekAdvancedSubscriptionFirstStartEvent.Group.GroupName);
					break;

				case WeekAdvancedSubscriptionEvents.ShowOfferEvent weekAdvancedSubscriptionShowOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WeekAdvancedSubscription, "show_offer", string.Format("{0}_{1}", weekAdvancedSubscriptionShowOfferEvent.PackName, weekAdvancedSubscriptionShowOfferEvent.Group.GroupName));
					break;

				case WeekAdvancedSubscriptionEvents.ShowDiscountOfferEvent weekAdvancedSubscriptionShowDiscountOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WeekAdvancedSubscription, "show_giraffe", string.Format("{0}_{1}", weekAdvancedSubscriptionShowDiscountOfferEvent.PackName, weekAdvancedSubscriptionShowDiscountOfferEvent.Group.GroupName));
					break;

				case WeekAdvancedSubscriptionEvents.PaySelectedEvent weekAdvancedSubscriptionPaySelectedEvent:
					// Label order is pack, payment system, offer type, group; the discount variant
					// below drops the offer type.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WeekAdvancedSubscription, "pay_selected", string.Format("{0}_{1}_{2}_{3}", weekAdvancedSubscriptionPaySelectedEvent.PackName, weekAdvancedSubscriptionPaySelectedEvent.PaymentSystem, weekAdvancedSubscriptionPaySelectedEvent.OfferType, weekAdvancedSubscriptionPaySelectedEvent.Group.GroupName));
					break;

				case WeekAdvancedSubscriptionEvents.PaySelectedDiscountEvent weekAdvancedSubscriptionPaySelectedDiscountEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, WeekAdvancedSubscription, "pay_selected_giraffe", string.Format("{0}_{1}_{2}", weekAdvancedSubscriptionPaySelectedDiscountEvent.PackName, weekAdvancedSubscriptionPaySelectedDiscountEvent.PaymentSystem, weekAdvancedSubscriptionPaySelectedDiscountEvent.Group.GroupName));
					break;

				case MegaPackButtonTimerEvents.FirstStartEvent megaPackButtonTimerFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, MegaPackButtonTimer, "first_open_fvc", megaPackButtonTimerFirstStartEvent.Group.GroupName);
					break;

				case MegaPackButtonTimerEvents.ShowButtonEvent megaPackButtonTimerShowButtonEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, MegaPackButtonTimer, "show_megapackbutton", megaPackButtonTimerShowButtonEvent.Group.GroupName);
					break;

				case MegaPackButtonTimerEvents.ShowOfferEvent megaPackButtonTimerShowOfferEvent:
					// The source and group are joined, so purchase-window shows are split by where
					// they were opened from as well as by group.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, MegaPackButtonTimer, "show_purchase_window", string.Format("{0}_{1}", megaPackButtonTimerShowOfferEvent.Source, megaPackButtonTimerShowOfferEvent.Group.GroupName));
					break;

				case MegaPackButtonTimerEvents.PaySelectedEvent megaPackButtonTimerPaySelectedEvent:
					// Offer type comes first here, unlike the WeekAdvancedSubscription pay label,
					// which starts with the pack name.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, MegaPackButtonTimer, "pay_selected", string.Format("{0}_{1}_{2}_{3}", megaPackButtonTimerPaySelectedEvent.OfferType, megaPackButtonTimerPaySelectedEvent.PaymentSystem, megaPackButtonTimerPaySelectedEvent.Source, megaPackButtonTimerPaySelectedEvent.Group.GroupName));
					break;

				case ReworkedSuperSpeedOneClickEvents.FirstStartEvent reworkedSuperSpeedOneClickFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "first_open_fvc", reworkedSuperSpeedOneClickFirstStartEvent.Group.GroupName);
					break;

				case ShowOfferOnConversionWindowEvent showOfferOnConversionWindowEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "show_conversion_window", showOfferOnConversionWindowEvent.Group.GroupName);
					break;

				case ClickOfferOnConversionWindowEvent clickOfferOnConversionWindowEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "click_speedpack_conversion_window", clickOfferOnConversionWindowEvent.Group.GroupName);
					break;

				case ShowTrayOfferEvent showTrayOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "show_speedpack_trayoffer", showTrayOfferEvent.Group.GroupName);
					break;

				case CloseTrayOfferEvent closeTrayOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "close_speedpack_trayoffer", closeTrayOfferEvent.Group.GroupName);
					break;

				case ClickTrayOfferEvent clickTrayOfferEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ReworkedSuperSpeedOneClick, "click_speedpack_trayoffer", clickTrayOfferEvent.Group.GroupName);
					break;

				case ForcedEditorWindowSplitTestEvents.FirstStartEvent forcedEditorWindowFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ForcedEditorWindow, "first_open_fvc", forcedEditorWindowFirstStartEvent.Group.GroupName);
					break;

				case ShowEditorEvent _:
					// Unlike the other editor hits, this one sends no group label.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ForcedEditorWindow, "show_editor", null);
					break;

				case CloseEditorWithoutAction closeEditorWithoutAction:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ForcedEditorWindow, "close_editor_without_action", closeEditorWithoutAction.Group.GroupName);
					break;

				case TopRightCornerLogoSplitTestEvents.FirstStartEvent topRightCornerLogoEventFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, TopRightCornerLogo, "first_open_fvc", topRightCornerLogoEventFirstStartEvent.Group.GroupName);
					break;

				case HideScrollBarOnFirstLaunchEvents.FirstStartEvent hideScrollBarOnFirstLaunchFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HideScrollbarOnFirstLaunch, "first_open_fvc", hideScrollBarOnFirstLaunchFirstStartEvent.Group.GroupName);
					break;

				case HalfVideoEvents.FirstStartEvent halfVideoFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "first_open_fvc", halfVideoFirstStartEvent.Group.GroupName);
					break;

				case ShowConvertPropertiesEvent halfVideoShowConvertPropertiesEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "show_convert_properties", halfVideoShowConvertPropertiesEvent.Group.GroupName);
					break;

				case ClickRemoveBrandingEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "click_remove_branding_convert_properties_window", null);
					break;

				case ClickConvertWithoutLogoEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "click_convert_without_logo", null);
					break;

				case ClickContinueWithLogoEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "click_continue_with_logo", null);
					break;

				case ShowNotificationPopupEvent halfVideoShowNotificationPopupEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "show_notification_popup", halfVideoShowNotificationPopupEvent.Group.GroupName);
					break;

				case ShowRemoveBrandingNotificationPopupEvent halfVideoShowRemoveBrandingNotificationPopupEvent:
					// The remove-branding notification popup reports the same action as the plain
					// notification popup above, so the two are told apart only by their tracking
					// context, not by action or label format.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "show_notification_popup", halfVideoShowRemoveBrandingNotificationPopupEvent.Group.GroupName);
					break;

				case ConvertFullVideoClickedEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "click_convert_full_video", null);
					break;

				case GetHalfVideoClickedEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "click_get_half_video", null);
					break;

				case PaySelectedDisabledEvent halfVideoPaySelectedDisabledEvent:
					// The disabled-branch labels start with "remove_branding", the enabled-branch
					// ones with "gold_pack". System "B", offer "C" and source "D" give
					// "remove_branding_B_C_D".
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "pay_selected_disabled", string.Format("remove_branding_{0}_{1}_{2}", halfVideoPaySelectedDisabledEvent.PaymentSystem, halfVideoPaySelectedDisabledEvent.OfferType, halfVideoPaySelectedDisabledEvent.Source));
					break;

				case PaySelectedEnabledEvent halfVideoPaySelectedEnabledEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "pay_selected_enabled", string.Format("gold_pack_{0}_{1}", halfVideoPaySelectedEnabledEvent.PaymentSystem, halfVideoPaySelectedEnabledEvent.OfferType));
					break;

				case PaySelectedEnabledGiraffeEvent halfVideoPaySelectedEnabledGiraffeEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "pay_selected_enabled_giraffe", string.Format("gold_pack_{0}", halfVideoPaySelectedEnabledGiraffeEvent.PaymentSystem));
					break;

				case PaySelectedDisabledGiraffeEvent halfVideoPaySelectedDisabledGiraffeEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, HalfVideo, "pay_selected_disabled_giraffe", string.Format("remove_branding_{0}_{1}", halfVideoPaySelectedDisabledGiraffeEvent.PaymentSystem, halfVideoPaySelectedDisabledGiraffeEvent.Source));
					break;

				case RemoveBrandingOneClickEvents.FirstStartEvent removeBrandingOneClickFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "first_open_fvc", removeBrandingOneClickFirstStartEvent.Group.GroupName);
					break;

				// Nothing is sent for this menu event unless the one-click split test was added,
				// yet the event still counts as handled.
				case MainWindowEvents.MenuHelp _:
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "show_window", string.Format("{0} Help", group.GroupName));
					}
					break;

				case FormatPropertiesWindowShownEvent _:
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						// The suffix after the group name (" Popup", " Help", " Properties")
						// records the window in which the one-click test was seen.
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "show_window", string.Format("{0} Properties", group.GroupName));
					}
					break;

				case RemoveBrandingButtonOnFormatPropertiesWindowClickEvent _:
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "click_RB", string.Format("{0} Properties", group.GroupName));
					}
					break;

				// This nested type is a separate case from MenuHelp itself and reports a click
				// rather than a window show.
				case MainWindowEvents.MenuHelp.RemoveBranding _:
					if (SplitTests.WasAdded<RemoveBrandingOneClickSplitTest>())
					{
						var group = SplitTests.GetSplitTestGroupFor<RemoveBrandingOneClickSplitTest>();
						SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, RemoveBrandingOneClick, "click_RB", string.Format("{0} Help", group.GroupName));
					}
					break;

				case PushNotificationShow pushNotificationShow:
					// The category is written inline rather than as a constant; id and variant are
					// joined with an underscore: id 5 and variant "a" give "5_a".
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, "Push Notification", "show", string.Format("{0}_{1}", pushNotificationShow.Id, pushNotificationShow.Variant));
					break;
				case PushNotificationClick pushNotificationClick:
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, "Push Notification", "click", string.Format("{0}_{1}", pushNotificationClick.Id, pushNotificationClick.Variant));
					break;
				case PushNotificationClose pushNotificationClose:
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, "Push Notification", "close", string.Format("{0}_{1}", pushNotificationClose.Id, pushNotificationClose.Variant));
					break;

				case EmailGatheringEvents.FirstStartEvent emailGatheringFirstStartEvent:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "first_open_fvc", emailGatheringFirstStartEvent.Group.GroupName);
					break;

				case ShowPopup _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "show_emailpopup", null);
					break;

				case CancelPopup _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "click_i_dont_want_to_convert", null);
					break;

				case EmailError _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "email_login_error", null);
					break;

				case EmailLogin _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "email_login", null);
					break;

				case GoogleLogin googleLogin:
					// The boolean becomes one of two labels, so logins with and without a gathered
					// email are counted apart.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "Google_login", googleLogin.EmailGathered ? "with_email" : "without_email");
					break;

				case FacebookLogin facebookLogin:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, EmailGathering, "Facebook_login", facebookLogin.EmailGathered ? "with_email" : "without_email");
					break;
				default:
					// Returning false lets the caller know no case matched; nothing is sent or
					// stored.
					return false;
			}

			return true;
		}

		/// <summary>
		/// Both supported applications share the "Exit Popup" category; any other App value throws,
		/// which aborts the Send call.
		/// </summary>
		private string GetExitOfferGaCategory(App app)
		{
			switch (app)
			{
				case App.Fvc:
				case App.Fvd:
					return "Exit Popup";
				default:
					throw new NotSupportedException(string.Format("Unknown application {0}", app));
			}
		}

		/// <summary>
		/// The application selects the tracking id: Fvc hits go to the gold pack property, Fvd hits
		/// to the premium pack property. Any other value throws before anything is posted.
		/// </summary>
		private void SendGoogleAnalyticsEventForExitOffer(App app, string category, string action, string label = null)
		{
			string gaId;
			switch (app)
			{
				case App.Fvc:
					gaId = GoldPackSalesPipelineTrackingId;
					break;
				case App.Fvd:
					gaId = FvdPremiumPackTrackingId;
					break;
				default:
					throw new NotSupportedException(string.Format("Unknown application {0}", app));
			}
			SendGoogleAnalyticsEvent(gaId, category, action, label);
		}

		/// <summary>
		/// The category is read from the toggle on every call, so flipping FreeFvdConfigToggle at
		/// runtime affects the next hit. The count becomes the label through the current culture.
		/// </summary>
		private void SendMaxDownloadsCountEvent(int count)
		{
			var category = Configuration.IsEnabled<FreeFvdConfigToggle>() ? DownloadFreeVersion : Download;
			SendGoogleAnalyticsEvent(FvdStatTrackingId, category, "download", count.ToString());
		}

		/// <summary>
		/// Builds the launch hit by hand because it needs fields the four-argument overload cannot
		/// set: two custom dimensions and a session start.
		/// </summary>
		private void SendApplicationLaunchEvent(FvdApplicationLaunchEvent fvdApplicationLaunchEvent)
		{
			var category = Configuration.IsEnabled<FreeFvdConfigToggle>() ? LaunchFreeVersion : Launch;
			// The initializer appends the short app name first and the version second, so their
			// positions in the dimension list are fixed by this order.
			var info = new GoogleAnalyticsEventInfo(FvdStatTrackingId, category, "Start")
			{
				CustomDimensions = { fvdApplicationLaunchEvent.ShortAppName, fvdApplicationLaunchEvent.AppVersion },
				SessionControl = SessionControl.Start
			};
			SendGoogleAnalyticsEvent(info);
		}

		/// <summary>
		/// Only the gold pack price-click cases use this, switching their category between custom
		/// watermark and the general sales pipeline.
		/// </summary>
		private string GetCategoryForCustomWatermarkTaggedEvent(CustomWatermarkTaggedEvent @event)
		{
			return @event.IsCustomWatermark ? CustomWatermark : SalesPipeline;
		}

		/// <summary>
		/// The type's full name and the session id are joined with no separator: type "X.ShowEvent"
		/// with session 7 gives "X.ShowEvent7". Including the type name keeps different events from
		/// the same session apart in the shared key set.
		/// </summary>
		private string GetEventKey(IWizardSessionId @event)
		{
			return @event.GetType().FullName + @event.WizardSessionId;
		}

		/// <summary>
		/// Sends at most one hit per key for the life of the instance. Later calls with a key
		/// already in the set return without posting.
		/// </summary>
		private void SendGoogleAnalyticsEventOnce(string eventKey, string trackingId, string category, string action, string label = null)
		{
			if (_eventHashes.Contains(eventKey))
			{
				return;
			}

			// The send starts before the key is recorded, so if building or starting the post
			// throws, the key stays unrecorded and a later event with the same key will try again.
			// A post that fails later still counts as sent.
			SendGoogleAnalyticsEvent(trackingId, category, action, label);

			_eventHashes.Add(eventKey);
		}

		/// <summary>
		/// All hits end here. The content is built, the POST is started without waiting, and the
		/// task is tracked until it completes so shutdown can wait for it.
		/// </summary>
		private void SendGoogleAnalyticsEvent(GoogleAnalyticsEventInfo analyticsEventInfo)
		{
			// Start becomes "start" and End becomes "end", while None becomes null so the builder
			// gets no session value.
			var sessionControl = analyticsEventInfo.SessionControl != SessionControl.None
				? analyticsEventInfo.SessionControl.ToString().ToLower()
				: null;

			// The client id comes from the instance; every other field comes from the info object,
			// including a null label and an empty dimension list.
			var contentBuilder = Build.HttpContentForGoogleAnalytics
				.WithTrackingId(analyticsEventInfo.TrackingId)
				.WithClientId(_clientId)
				.WithCategory(analyticsEventInfo.Category)
				.WithAction(analyticsEventInfo.Action)
				.WithLabel(analyticsEventInfo.Label)
				.WithCustomDimensions(analyticsEventInfo.CustomDimensions)
				.WithSessionControl(sessionControl);

			// The cast turns the builder into FormUrlEncodedContent; the resulting task is not
			// awaited, so Send returns while the request is still in flight.
			var runningRequestTask = _httpClient.PostAsync(GoogleAnalyticsApiUrl, (FormUrlEncodedContent)contentBuilder);
			// Adding before the continuation is registered matters. If the order were reversed, a
			// request that had already completed could run its removal first, and the task would
			// then stay in the list forever.
			AddRunningRequest(runningRequestTask);
			// ContinueWith with no options runs on success, fault and cancellation alike, so every
			// request leaves the list however it ends. Its outcome is not inspected.
			runningRequestTask.ContinueWith(t =>
			{
				RemoveRunningRequest(runningRequestTask);
			});
		}
		
		/// <summary>
		/// Convenience overload for the common case: no custom dimensions and no session control.
		/// </summary>
		private void SendGoogleAnalyticsEvent(string trackingId, string category, string action, string label = null)
		{
			var analyticsEventInfo = new GoogleAnalyticsEventInfo(trackingId, category, action, label);
			SendGoogleAnalyticsEvent(analyticsEventInfo);
		}

		/// <summary>
		/// Taking _locker keeps additions from racing with removals on pool threads and with the
		/// snapshots taken at shutdown.
		/// </summary>
		private void AddRunningRequest(Task task)
		{
			lock (_locker)
			{
				_runningRequests.Add(task);
			}
		}

		/// <summary>
		/// Called from each request's continuation under the same lock; tasks compare by reference,
		/// so exactly the task that was added is removed.
		/// </summary>
		private void RemoveRunningRequest(Task result)
		{
			lock (_locker)
			{
				if (_runningRequests.Contains(result))
				{
					_runningRequests.Remove(result);
				}
			}
		}
	}
}
