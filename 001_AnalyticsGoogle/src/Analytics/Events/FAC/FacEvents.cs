/*
 * Infinite pack events that hold data and have no logic. The PayPal clicks keep an Action string,
 * the purchase form event passes its wizard session Guid to WizardSessionEvent, and the other
 * classes are empty markers.
 */
using System;

namespace Analytics.Events.FAC
{
	public class InfinitePackFastSpringOneYearClickEvent : IEvent
	{
	}

	public class InfinitePackFastSpringUnlimitedClickEvent : IEvent
	{
	}

	public class InfinitePackPayPalOneYearClickEvent : IEvent
	{
		/// <summary>
		/// Stored exactly as passed; null or empty is not rejected.
		/// </summary>
		public string Action { get; private set; }

		public InfinitePackPayPalOneYearClickEvent(string action)
		{
			Action = action;
		}
	}

	public class InfinitePackPayPalUnlimitedClickEvent : IEvent
	{
		public string Action { get; private set; }

		public InfinitePackPayPalUnlimitedClickEvent(string action)
		{
			Action = action;
		}
	}

	public class InfinitePackShowBarrierEvent : IEvent
	{
	}

	public class InfinitePackPurchaseFormShowEvent : WizardSessionEvent
	{
		public InfinitePackPurchaseFormShowEvent(Guid wizardSessionId) : base(wizardSessionId)
		{
		}
	}
}
