/*
 * Premium pack events for purchase forms, offers and payment clicks; none of them is tied to a
 * split test group or a wizard session.
 */
namespace Analytics.Events.FVD.PremiumPack
{
	/// <summary>
	/// PremiumFormat is a free string taken as passed.
	/// </summary>
	public class ShowPremiumConversionPurchaseFormEvent : IEvent
	{
		public string PremiumFormat { get; private set; }

		public ShowPremiumConversionPurchaseFormEvent(string premiumFormat)
		{
			PremiumFormat = premiumFormat;
		}
	}

	public class FvdClickPayOnPaymentButtonEvent : IEvent
	{
		public string PackName { get; private set; }

		public string PaySystem { get; private set; }

		public string PaymentType { get; private set; }

		public FvdClickPayOnPaymentButtonEvent(string packName, string paySystem, string paymentType)
		{
			PackName = packName;
			PaySystem = paySystem;
			PaymentType = paymentType;
		}
	}

	/// <summary>
	/// Both plain offer shows are empty markers, while the discount show records a pack name and a
	/// decimal price.
	/// </summary>
	public class FvdShowOfferEvent : IEvent
	{
	}

	public class FvdShowRemoveBrandingOfferEvent : IEvent
	{
	}

	public class FvdShowDiscountOfferEvent : IEvent
	{
		public string PackName { get; private set; }

		public decimal Price { get; private set; }

		public FvdShowDiscountOfferEvent(string packName, decimal price)
		{
			PackName = packName;
			Price = price;
		}
	}

	/// <summary>
	/// A discount click keeps the pack and pay system but no payment type, unlike
	/// FvdClickPayOnPaymentButtonEvent.
	/// </summary>
	public class FvdClickDiscountPayOnPaymentButtonEvent : IEvent
	{
		public string PackName { get; private set; }

		public string PaySystem { get; private set; }

		public FvdClickDiscountPayOnPaymentButtonEvent(string packName, string paySystem)
		{
			PackName = packName;
			PaySystem = paySystem;
		}
	}
}
