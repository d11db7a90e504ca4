namespace Analytics.Events
{
	/// <summary>
	/// An event that is held back and sent at application shutdown if it still needs to be.
	/// </summary>
	public interface IDelayedEvent : IEvent
	{
		bool NeedToSend { get; }
	}
}
