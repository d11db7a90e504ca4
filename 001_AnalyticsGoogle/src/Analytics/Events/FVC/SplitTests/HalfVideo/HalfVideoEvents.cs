/*
 * Half video split test events. First start, the convert properties display and the two
 * notification popups pass their SplitTestGroup to SplitTestGroupEvent, clicks are empty markers,
 * and payment selections store strings. The payment events come in Disabled and Enabled kinds,
 * each with a Giraffe variant, and the four differ in which strings they keep.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.HalfVideo
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowConvertPropertiesEvent : SplitTestGroupEvent
	{
		public ShowConvertPropertiesEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ClickRemoveBrandingEvent : IEvent
	{
	}

	public class ClickConvertWithoutLogoEvent : IEvent
	{
	}

	public class ClickContinueWithLogoEvent : IEvent
	{
	}

	public class ShowNotificationPopupEvent : SplitTestGroupEvent
	{
		public ShowNotificationPopupEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowRemoveBrandingNotificationPopupEvent : SplitTestGroupEvent
	{
		public ShowRemoveBrandingNotificationPopupEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ConvertFullVideoClickedEvent : IEvent
	{
	}

	public class GetHalfVideoClickedEvent : IEvent
	{
	}

	/// <summary>
	/// The disabled selection keeps payment system, offer type and source, in that constructor
	/// order; all three are unchecked strings.
	/// </summary>
	public class PaySelectedDisabledEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public string OfferType { get; private set; }

		public string Source { get; private set; }

		public PaySelectedDisabledEvent(string paymentSystem, string offerType, string source)
		{
			PaymentSystem = paymentSystem;
			OfferType = offerType;
			Source = source;
		}
	}

	/// <summary>
	/// The enabled selection has no source field, only payment system and offer type.
	/// </summary>
	public class PaySelectedEnabledEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public string OfferType { get; private set; }

		public PaySelectedEnabledEvent(string paymentSystem, string offerType)
		{
			PaymentSystem = paymentSystem;
			OfferType = offerType;
		}
	}

	/// <summary>
	/// The Giraffe variants drop the offer type; only the disabled one below keeps a source.
	/// </summary>
	public class PaySelectedEnabledGiraffeEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public PaySelectedEnabledGiraffeEvent(string paymentSystem)
		{
			PaymentSystem = paymentSystem;
		}
	}

	public class PaySelectedDisabledGiraffeEvent : IEvent
	{
		public string PaymentSystem { get; private set; }

		public string Source { get; private set; }

		public PaySelectedDisabledGiraffeEvent(string paymentSystem, string source)
		{
			PaymentSystem = paymentSystem;
			Source = source;
		}
	}
}
