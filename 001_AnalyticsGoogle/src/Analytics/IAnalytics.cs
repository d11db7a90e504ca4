namespace Analytics
{
	/// <summary>
	/// The application's analytics hub, which offers each event to its senders.
	/// </summary>
	public interface IAnalytics
	{
		void HandleEvent(IEvent @event);
	}
}
