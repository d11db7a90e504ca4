/*
 * Cross-sale split test events for Fvd. Only FvdFirstOpenEvent uses SplitTestGroupEvent; the rest
 * implement IEvent and keep the group in their own SplitTestGroup property, always the last
 * constructor argument. The fields grow along the flow: the offer and discount-offer shows keep
 * the pack name, a discount click adds the pay system, and a full click also adds a payment type.
 */
using SplitTesting;

namespace Analytics.Events.FVD.AdvancedCrossSaleSplitTest
{
	public class FvdFirstOpenEvent : SplitTestGroupEvent
	{
		public FvdFirstOpenEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class AdvancedCrossSaleSplitTestFvdShowOfferEvent : IEvent
	{
		public string PackName { get; private set; }

		public SplitTestGroup SplitTestGroup { get; private set; }

		public AdvancedCrossSaleSplitTestFvdShowOfferEvent(string packName, SplitTestGroup splitTestGroup)
		{
			PackName = packName;
			SplitTestGroup = splitTestGroup;
		}
	}

	public class AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent : IEvent
	{
		public string PackName { get; private set; }

		public SplitTestGroup SplitTestGroup { get; private set; }

		public AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent(string packName, SplitTestGroup splitTestGroup)
		{
			PackName = packName;
			SplitTestGroup = splitTestGroup;
		}
	}

	public class AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent : IEvent
	{
		public string PackName { get; private set; }

		public string PaySystem { get; private set; }

		public SplitTestGroup SplitTestGroup { get; private set; }

		/// <summary>
		/// packName, paySystem and, in the full click, paymentType are all strings, so the compiler
		/// does not check their order.
		/// </summary>
		public AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent(string packName, string paySystem, SplitTestGroup splitTestGroup)
		{
			PackName = packName;
			PaySystem = paySystem;
			SplitTestGroup = splitTestGroup;
		}
	}

	public class AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent : IEvent
	{
		public string PackName { get; private set; }

		public string PaySystem { get; private set; }

		public string PaymentType { get; private set; }

		public SplitTestGroup SplitTestGroup { get; private set; }

		public AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent(string packName, string paySystem, string paymentType, SplitTestGroup splitTestGroup)
		{
			PackName = packName;
			PaySystem = paySystem;
			PaymentType = paymentType;
			SplitTestGroup = splitTestGroup;
		}
	}
}
