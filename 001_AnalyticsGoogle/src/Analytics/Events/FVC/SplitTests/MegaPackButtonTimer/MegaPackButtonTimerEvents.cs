/*
 * Mega pack button timer split test events. All of them derive from SplitTestGroupEvent, so each
 * carries the group, and the later steps add source, offer type and payment system strings.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.MegaPackButtonTimer
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowButtonEvent : SplitTestGroupEvent
	{
		public ShowButtonEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowOfferEvent : SplitTestGroupEvent
	{
		public string Source { get; private set; }

		public ShowOfferEvent(SplitTestGroup group, string source) : base(group)
		{
			Source = source;
		}
	}

	public class PaySelectedEvent : SplitTestGroupEvent
	{
		public string OfferType { get; private set; }

		public string PaymentSystem { get; private set; }

		public string Source { get; private set; }

		/// <summary>
		/// The group comes first, then offerType, paymentSystem and source; none of the three
		/// strings is checked.
		/// </summary>
		public PaySelectedEvent(SplitTestGroup group, string offerType, string paymentSystem, string source) : base(group)
		{
			OfferType = offerType;
			PaymentSystem = paymentSystem;
			Source = source;
		}
	}
}
