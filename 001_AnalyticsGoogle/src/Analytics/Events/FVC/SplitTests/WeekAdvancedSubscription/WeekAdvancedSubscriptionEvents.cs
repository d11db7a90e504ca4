/*
 * Weekly advanced subscription split test events, all deriving from SplitTestGroupEvent, so the
 * group travels with every show and payment record. The offer and discount-offer shows carry a
 * pack name. The plain pay selection adds payment system and offer type, and the discount one adds
 * only payment system.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.WeekAdvancedSubscription
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	/// <summary>
	/// ShowOfferEvent and PaySelectedEvent also exist in MegaPackButtonTimer with other fields, so
	/// the namespace decides which one is meant.
	/// </summary>
	public class ShowOfferEvent : SplitTestGroupEvent
	{
		public string PackName { get; private set; }

		public ShowOfferEvent(SplitTestGroup group, string packName) : base(group)
		{
			PackName = packName;
		}
	}

	public class ShowDiscountOfferEvent : SplitTestGroupEvent
	{
		public string PackName { get; private set; }

		public ShowDiscountOfferEvent(SplitTestGroup group, string packName) : base(group)
		{
			PackName = packName;
		}
	}

	public class PaySelectedEvent : SplitTestGroupEvent
	{
		public string PackName { get; private set; }

		public string PaymentSystem { get; private set; }

		public string OfferType { get; private set; }

		public PaySelectedEvent(SplitTestGroup group, string packName, string paymentSystem, string offerType) : base(group)
		{
			PackName = packName;
			PaymentSystem = paymentSystem;
			OfferType = offerType;
		}
	}

	public class PaySelectedDiscountEvent : SplitTestGroupEvent
	{
		public string PackName { get; private set; }

		public string PaymentSystem { get; private set; }

		public PaySelectedDiscountEvent(SplitTestGroup group, string packName, string paymentSystem) : base(group)
		{
			PackName = packName;
			PaymentSystem = paymentSystem;
		}
	}
}
