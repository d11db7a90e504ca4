/*
 * Giraffe timer split test events. Unlike most split test events, they implement IEvent directly
 * and store two SplitTestGroup values themselves, one for this test and one for the advanced
 * subscription test. Every event carries both groups, so each record shows the placement in both
 * tests together.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.GiraffeTimer
{
	public class FirstStartEvent : IEvent
	{
		/// <summary>
		/// Both groups have the same type, so the compiler cannot catch them being passed in
		/// swapped order.
		/// </summary>
		public SplitTestGroup GiraffeTimerSplitTestGroup { get; private set; }

		public SplitTestGroup AdvancedSubscriptionSplitTestGroup { get; private set; }

		public FirstStartEvent(SplitTestGroup giraffeTimerSplitTestGroup, SplitTestGroup advancedSubscriptionSplitTestGroup)
		{
			GiraffeTimerSplitTestGroup = giraffeTimerSplitTestGroup;
			AdvancedSubscriptionSplitTestGroup = advancedSubscriptionSplitTestGroup;
		}
	}

	public class ShowDiscountOfferEvent : IEvent
	{
		public string PackName { get; private set; }

		public SplitTestGroup GiraffeTimerSplitTestGroup { get; private set; }

		public SplitTestGroup AdvancedSubscriptionSplitTestGroup { get; private set; }

		public ShowDiscountOfferEvent(string packName, SplitTestGroup giraffeTimerSplitTestGroup, SplitTestGroup advancedSubscriptionSplitTestGroup)
		{
			PackName = packName;
			GiraffeTimerSplitTestGroup = giraffeTimerSplitTestGroup;
			AdvancedSubscriptionSplitTestGroup = advancedSubscriptionSplitTestGroup;
		}
	}

	public class PaySelectedDiscountEvent : IEvent
	{
		/// <summary>
		/// PackName and PaymentSystem are both strings and are equally open to swapping at the call
		/// site; nothing is validated.
		/// </summary>
		public string PackName { get; private set; }

		public string PaymentSystem { get; private set; }

		public SplitTestGroup GiraffeTimerSplitTestGroup { get; private set; }

		public SplitTestGroup AdvancedSubscriptionSplitTestGroup { get; private set; }

		public PaySelectedDiscountEvent(string packName, string paymentSystem, SplitTestGroup giraffeTimerSplitTestGroup, SplitTestGroup advancedSubscriptionSplitTestGroup)
		{
			PackName = packName;
			PaymentSystem = paymentSystem;
			GiraffeTimerSplitTestGroup = giraffeTimerSplitTestGroup;
			AdvancedSubscriptionSplitTestGroup = advancedSubscriptionSplitTestGroup;
		}
	}
}
