/*
 * Marker and data classes, one per tracked action or status, with no logic of their own; the only
 * other type is one status enum. Each class implements IEvent or IDelayedEvent directly, derives
 * from WizardSessionEvent and hands it a wizard session Guid, or derives from
 * CustomWatermarkTaggedEvent and hands it a flag. Constructor arguments go into properties with
 * private setters, so they cannot be changed from outside after construction. The one exception is
 * MegaPackAdvertisingShow, whose NeedToSend has a public setter. No argument is validated, so null
 * strings or negative prices are kept as given.
 */
using System;

namespace Analytics.Events.FVC
{
	/// <summary>
	/// The activation window and toolbar events each keep the same ApplicationShortName string
	/// unchanged, so these three can be grouped by application name.
	/// </summary>
	public class LicenseKeyActivatedInCommonActivationWindowEvent : IEvent
	{
		public string ApplicationShortName { get; private set; }

		public LicenseKeyActivatedInCommonActivationWindowEvent(string applicationShortName)
		{
			ApplicationShortName = applicationShortName;
		}
	}

	public class CommonActivationWindowClosedEvent : IEvent
	{
		public string ApplicationShortName { get; private set; }

		public CommonActivationWindowClosedEvent(string applicationShortName)
		{
			ApplicationShortName = applicationShortName;
		}
	}

	public class ToolbarActivateKeyButtonClickedEvent : IEvent
	{
		public string ApplicationShortName { get; private set; }

		public ToolbarActivateKeyButtonClickedEvent(string applicationShortName)
		{
			ApplicationShortName = applicationShortName;
		}
	}

	/// <summary>
	/// Giraffe show-form events pass a wizard session Guid to the base, but the matching PayPal and
	/// FastSpring click events carry no data. A click therefore cannot be tied to its form session
	/// from the event alone.
	/// </summary>
	public class GiraffeGoldPackShowFormEvent : WizardSessionEvent
	{
		public GiraffeGoldPackShowFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	/// <summary>
	/// Empty marker: the class type is the whole payload, as it is for every other empty class in
	/// this file.
	/// </summary>
	public class GiraffeGoldPackPayPalClickEvent : IEvent
	{
	}

	public class GiraffeGoldPackFastSpringClickEvent : IEvent
	{
	}

	public class GiraffeRemoveBrandingPackShowFormEvent : WizardSessionEvent
	{
		public GiraffeRemoveBrandingPackShowFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GiraffeSubtitlesPackShowFormEvent : WizardSessionEvent
	{
		public GiraffeSubtitlesPackShowFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GiraffeSubtitlesPackPayPalClickEvent : IEvent
	{
	}

	public class GiraffeSubtitlesPackFastSpringClickEvent : IEvent
	{
	}

	/// <summary>
	/// Unlike the other Giraffe show-form events, this one derives straight from IEvent and carries
	/// no wizard session Guid.
	/// </summary>
	public class GiraffeSpeedPackShowFormEvent : IEvent
	{
	}

	/// <summary>
	/// CodePaymentSystem is a free-form string; no set of allowed values is enforced here.
	/// </summary>
	public class GiraffeSpeedPackSaleEvent : IEvent
	{
		public string CodePaymentSystem { get; private set; }

		public GiraffeSpeedPackSaleEvent(string codePaymentSystem)
		{
			CodePaymentSystem = codePaymentSystem;
		}
	}

	/// <summary>
	/// The web pack offer, form and click events, and the Giraffe web pack clicks further down, all
	/// pass a wizard session Guid to the base. Each of them can therefore be created with the Guid
	/// of the session it happened in.
	/// </summary>
	public class WebPackShowOfferEvent : WizardSessionEvent
	{
		public WebPackShowOfferEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GiraffeWebPackShowFormEvent : WizardSessionEvent
	{
		public GiraffeWebPackShowFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class WebPackPayPalClickEvent : WizardSessionEvent
	{
		public WebPackPayPalClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class WebPackFastspringClickEvent : WizardSessionEvent
	{
		public WebPackFastspringClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SuperSalePackShowOfferEvent : WizardSessionEvent
	{
		public SuperSalePackShowOfferEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	/// <summary>
	/// The super sale payment click carries only the PaymentSystem string and no session Guid,
	/// while the super sale offer event above does carry one.
	/// </summary>
	public class SuperSalePaymentButtonClickEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public SuperSalePaymentButtonClickEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}

	public class GiraffeWebPackPayPalClickEvent : WizardSessionEvent
	{
		public GiraffeWebPackPayPalClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GiraffeWebPackFastspringClickEvent : WizardSessionEvent
	{
		public GiraffeWebPackFastspringClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class LicenseServerStatusInaccessibilityEvent : IEvent
	{
	}

	/// <summary>
	/// These six gold pack wizard events differ only by the suffix of their type name. All of them
	/// carry the session Guid.
	/// </summary>
	public class GoldPackShowWizardFromMenuEvent : WizardSessionEvent
	{
		public GoldPackShowWizardFromMenuEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GoldPackShowWizardFromAdsEvent : WizardSessionEvent
	{
		public GoldPackShowWizardFromAdsEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GoldPackShowWizardFromDvdEvent : WizardSessionEvent
	{
		public GoldPackShowWizardFromDvdEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GoldPackShowWizardFromConversionEvent : WizardSessionEvent
	{
		public GoldPackShowWizardFromConversionEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GoldPackShowWizardEvent : WizardSessionEvent
	{
		public GoldPackShowWizardEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GoldPackShowWizardFromCustomWatermarkEvent : WizardSessionEvent
	{
		public GoldPackShowWizardFromCustomWatermarkEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class CustomWatermarkShowBannerEvent : IEvent
	{
	}

	/// <summary>
	/// The four gold pack click events pass their flag straight to CustomWatermarkTaggedEvent,
	/// which keeps it in IsCustomWatermark. They carry no session Guid, unlike the gold pack wizard
	/// events.
	/// </summary>
	public class GoldPackFastSpringOneYearClickEvent : CustomWatermarkTaggedEvent
	{
		public GoldPackFastSpringOneYearClickEvent(bool isCustomWatermark) : base(isCustomWatermark)
		{
		}
	}

	public class GoldPackFastSpringUnlimitedClickEvent : CustomWatermarkTaggedEvent
	{
		public GoldPackFastSpringUnlimitedClickEvent(bool isCustomWatermark) : base(isCustomWatermark)
		{
		}
	}

	public class GoldPackPayPalOneYearClickEvent : CustomWatermarkTaggedEvent
	{
		public GoldPackPayPalOneYearClickEvent(bool isCustomWatermark) : base(isCustomWatermark)
		{
		}
	}

	public class GoldPackPayPalUnlimitedClickEvent : CustomWatermarkTaggedEvent
	{
		public GoldPackPayPalUnlimitedClickEvent(bool isCustomWatermark) : base(isCustomWatermark)
		{
		}
	}

	/// <summary>
	/// The subtitles pack wizard events mirror the gold pack ones, each with a session Guid. Editor
	/// and MainWindow variants take the place of Dvd and CustomWatermark.
	/// </summary>
	public class SubtitlesPackShowWizardFromMenuEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardFromMenuEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SubtitlesPackShowWizardFromAdsEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardFromAdsEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SubtitlesPackShowWizardFromEditorEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardFromEditorEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SubtitlesPackShowWizardFromConversionEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardFromConversionEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SubtitlesPackShowWizardFromMainWindowEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardFromMainWindowEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class SubtitlesPackShowWizardEvent : WizardSessionEvent
	{
		public SubtitlesPackShowWizardEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	/// <summary>
	/// Subtitles pack clicks carry nothing at all, neither a session Guid nor a watermark flag,
	/// unlike the gold pack clicks above.
	/// </summary>
	public class SubtitlesPackFastSpringOneYearClickEvent : IEvent
	{
	}

	public class SubtitlesPackFastSpringUnlimitedClickEvent : IEvent
	{
	}

	public class SubtitlesPackPayPalOneYearClickEvent : IEvent
	{
	}

	public class SubtitlesPackPayPalUnlimitedClickEvent : IEvent
	{
	}

	/// <summary>
	/// Show, success and failure of key reactivation are three separate empty types, so the outcome
	/// is read from the type and not from a field.
	/// </summary>
	public class ReactivateKeyShowEvent : IEvent
	{
	}

	public class ReactivateKeySuccessEvent : IEvent
	{
	}

	public class ReactivateKeyFailedEvent : IEvent
	{
	}

	/// <summary>
	/// Push offer show, click and close-by-cross are likewise told apart only by type.
	/// </summary>
	public class ShowPushOfferEvent : IEvent
	{
	}

	public class ClickOnPushOfferEvent : IEvent
	{
	}

	public class CloseByCrossPushOfferEvent : IEvent
	{
	}

	/// <summary>
	/// Marker pair with no data; which kind of link was generated is known only from which class is
	/// used.
	/// </summary>
	public class DefaultCardPaymentLinkGeneratedEvent : IEvent
	{
	}

	public class DefaultPaypalPaymentLinkGeneratedEvent : IEvent
	{
	}

	/// <summary>
	/// Key is kept exactly as passed, with no check or trimming.
	/// </summary>
	public class GetFreeKeyButtonPressedEvent : IEvent
	{
		public string Key { get; private set; }

		public GetFreeKeyButtonPressedEvent(string key)
		{
			Key = key;
		}
	}

	/// <summary>
	/// The only class here with a public setter. IDelayedEvent asks only for a getter, and this
	/// class lets NeedToSend be switched after creation; it starts as false, the bool default.
	/// </summary>
	public class MegaPackAdvertisingShow : IDelayedEvent
	{
		public bool NeedToSend { get; set; }
	}

	/// <summary>
	/// Mega pack clicks carry the wizard session Guid, unlike the gold and subtitles clicks. All
	/// four click kinds and the three show-wizard kinds share the WizardSessionEvent base.
	/// </summary>
	public class MegaPackPayPalOneYearClickEvent : WizardSessionEvent
	{
		public MegaPackPayPalOneYearClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackPayPalUnlimitedClickEvent : WizardSessionEvent
	{
		public MegaPackPayPalUnlimitedClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackFastSpringOneYearClickEvent : WizardSessionEvent
	{
		public MegaPackFastSpringOneYearClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackFastSpringUnlimitedClickEvent : WizardSessionEvent
	{
		public MegaPackFastSpringUnlimitedClickEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackShowWizardEvent : WizardSessionEvent
	{
		public MegaPackShowWizardEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackShowWizardFromMenuEvent : WizardSessionEvent
	{
		public MegaPackShowWizardFromMenuEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class MegaPackShowWizardFromAdsEvent : WizardSessionEvent
	{
		public MegaPackShowWizardFromAdsEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	/// <summary>
	/// The remove branding wizard events carry the session Guid. The output-properties variant has
	/// no Event suffix, so a search for that suffix will miss it.
	/// </summary>
	public class RemoveBrandingPackShowWizardFromMenuEvent : WizardSessionEvent
	{
		public RemoveBrandingPackShowWizardFromMenuEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class RemoveBrandingPackShowWizardFromOutputProperties : WizardSessionEvent
	{
		public RemoveBrandingPackShowWizardFromOutputProperties(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class RemoveBrandingPackShowPurchaseFormEvent : WizardSessionEvent
	{
		public RemoveBrandingPackShowPurchaseFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	/// <summary>
	/// Each of the four remove branding clicks keeps a decimal Price as passed, with no rounding,
	/// currency or range check. Decimal keeps cents exact, so 4.99m stays 4.99.
	/// </summary>
	public class RemoveBrandingFastSpringOneYearClickEvent : IEvent
	{
		public decimal Price { get; private set; }

		public RemoveBrandingFastSpringOneYearClickEvent(decimal price)
		{
			Price = price;
		}
	}

	public class RemoveBrandingPayPalOneYearClickEvent : IEvent
	{
		public decimal Price { get; private set; }

		public RemoveBrandingPayPalOneYearClickEvent(decimal price)
		{
			Price = price;
		}
	}

	public class RemoveBrandingFastSpringUnlimitedClickEvent : IEvent
	{
		public decimal Price { get; private set; }

		public RemoveBrandingFastSpringUnlimitedClickEvent(decimal price)
		{
			Price = price;
		}
	}

	public class RemoveBrandingPayPalUnlimitedClickEvent : IEvent
	{
		public decimal Price { get; private set; }

		public RemoveBrandingPayPalUnlimitedClickEvent(decimal price)
		{
			Price = price;
		}
	}

	/// <summary>
	/// The Giraffe remove branding clicks carry no price, unlike the four classes above.
	/// </summary>
	public class GiraffeRemoveBrandingFastSpringClickEvent : IEvent
	{
	}

	public class GiraffeRemoveBrandingPayPalClickEvent : IEvent
	{
	}

	/// <summary>
	/// The Mp3 pack clicks are empty markers; payment system and term are encoded only in the type.
	/// </summary>
	public class Mp3PackFastSpringOneYearClickEvent : IEvent
	{
	}

	public class Mp3PackFastSpringUnlimitedClickEvent : IEvent
	{
	}

	public class Mp3PackPayPalOneYearClickEvent : IEvent
	{
	}

	public class Mp3PackPayPalUnlimitedClickEvent : IEvent
	{
	}

	public class GiraffeMp3PackShowFormEvent : WizardSessionEvent
	{
		public GiraffeMp3PackShowFormEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}

	public class GiraffeMp3PackPayPalClickEvent : IEvent
	{
	}

	public class GiraffeMp3PackFastSpringClickEvent : IEvent
	{
	}

	/// <summary>
	/// The four exit offer classes keep the App value given. Passing default(App) records Fvc, its
	/// zero value. ExitOfferOpened and ExitOfferClosed lack the Event suffix.
	/// </summary>
	public class ExitOfferOpened : IEvent
	{
		public App Application { get; private set; }

		public ExitOfferOpened(App application)
		{
			Application = application;
		}
	}

	public class ExitOfferFastSpringUnlimitedClickEvent : IEvent
	{
		public App Application { get; private set; }

		public ExitOfferFastSpringUnlimitedClickEvent(App application)
		{
			Application = application;
		}
	}

	public class ExitOfferPayPalUnlimitedClickEvent : IEvent
	{
		public App Application { get; private set; }

		public ExitOfferPayPalUnlimitedClickEvent(App application)
		{
			Application = application;
		}
	}

	public class ExitOfferClosed : IEvent
	{
		public App Application { get; private set; }

		public ExitOfferClosed(App application)
		{
			Application = application;
		}
	}

	/// <summary>
	/// Status and Elapsed are independent: nothing ties Failure to any particular TimeSpan, and a
	/// negative TimeSpan is accepted.
	/// </summary>
	public class PayabilityRateDeterminationEvent : IEvent
	{
		public PayabilityRateDeterminationStatus Status { get; private set; }

		public TimeSpan Elapsed { get; private set; }

		public PayabilityRateDeterminationEvent(PayabilityRateDeterminationStatus status, TimeSpan elapsed)
		{
			Status = status;
			Elapsed = elapsed;
		}
	}

	/// <summary>
	/// Success is 0 and Failure is 1, so default(PayabilityRateDeterminationStatus) is Success.
	/// </summary>
	public enum PayabilityRateDeterminationStatus
	{
		Success,
		Failure,
	}

	/// <summary>
	/// The remove branding popup's show, close and two button clicks are four empty types; the
	/// outcome is told by type.
	/// </summary>
	public class ShowRemoveBrandingPopupEvent : IEvent
	{
	}

	public class CloseRemoveBrandingPopupEvent : IEvent
	{
	}

	public class ClickRemoveBrandingOnRemoveBrandingPopupEvent : IEvent
	{
	}

	public class ClickContinueOnRemoveBrandingPopupEvent : IEvent
	{
	}

	public class UnblockMp3PopupShowEvent : IEvent
	{
	}

	public class UnblockMp3PopupGetGoldPackClickEvent : IEvent
	{
	}

	public class UnblockMp3PopupCloseEvent : IEvent
	{
	}

	/// <summary>
	/// PackName is a free string; nothing in the type limits it to known pack names.
	/// </summary>
	public class ShowPackOfferEvent : IEvent
	{
		public string PackName { get; private set; }

		public ShowPackOfferEvent(string packName)
		{
			PackName = packName;
		}
	}

	/// <summary>
	/// Three strings in the fixed order packName, paymentSystem, offerType. Because all three share
	/// one type, swapping two of them at a call site compiles and is stored without complaint.
	/// </summary>
	public class ClickPaymentButtonEvent : IEvent
	{
		public string PackName { get; private set; }

		public string PaymentSystem { get; private set; }

		public string OfferType { get; private set; }

		public ClickPaymentButtonEvent(string packName, string paymentSystem, string offerType)
		{
			PackName = packName;
			PaymentSystem = paymentSystem;
			OfferType = offerType;
		}
	}

	/// <summary>
	/// The same swapping risk applies here. The order is paymentSystem, offerType, source, with no
	/// pack name.
	/// </summary>
	public class RemoveBrandingPaymentSystemClickEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public string OfferType { get; private set; }

		public string Source { get; private set; }

		public RemoveBrandingPaymentSystemClickEvent(string paymentSystem, string offerType, string source)
		{
			PaymentSystem = paymentSystem;
			OfferType = offerType;
			Source = source;
		}
	}
}
