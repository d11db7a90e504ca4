/*
 * Attention popup events: the show and the two button clicks are empty markers, and a payment
 * choice keeps two strings.
 */
namespace Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup
{
	public class FvdRemoveBrandingAttentionPopupShowEvent : IEvent
	{
	}

	public class FvdRemoveBrandingAttentionPopupDownloadWithoutLogoClickEvent : IEvent
	{
	}

	public class FvdRemoveBrandingAttentionPopupContinueWithLogoClickEvent : IEvent
	{
	}

	public class FvdRemoveBrandingAttentionPopupPaySelectedEvent : IEvent
	{
		public string PaymentInformation { get; private set; }

		public string PaymentSystem { get; private set; }

		/// <summary>
		/// paymentInformation comes before paymentSystem; both are strings, so a swap at the call
		/// site would still compile.
		/// </summary>
		public FvdRemoveBrandingAttentionPopupPaySelectedEvent(string paymentInformation, string paymentSystem)
		{
			PaymentInformation = paymentInformation;
			PaymentSystem = paymentSystem;
		}
	}
}
