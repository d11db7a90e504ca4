namespace Analytics
{
	/// <summary>
	/// Marks anything that can be handed to the analytics senders.
	/// </summary>
	public interface IEvent
	{
	}
}
