/*
 * Base for events tied to one wizard session, whose Guid is fixed at construction.
 */
using System;

namespace Analytics.Events
{
	public abstract class WizardSessionEvent : IWizardSessionId
	{
		public Guid WizardSessionId { get; private set; }

		protected WizardSessionEvent(Guid wizardSessionId)
		{
			WizardSessionId = wizardSessionId;
		}
	}
}
