namespace Analytics
{
	public interface IAnalyticsSender
	{
		/// <summary>
		/// Returns false when this sender does not handle the event, so it can be offered to another.
		/// </summary>
		bool Send(IEvent @event);
	}
}
