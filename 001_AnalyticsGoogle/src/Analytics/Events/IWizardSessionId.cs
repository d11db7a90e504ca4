using System;

namespace Analytics.Events
{
	/// <summary>
	/// An event raised inside one opening of a sales wizard.
	/// </summary>
	public interface IWizardSessionId : IEvent
	{
		Guid WizardSessionId { get; }
	}
}
