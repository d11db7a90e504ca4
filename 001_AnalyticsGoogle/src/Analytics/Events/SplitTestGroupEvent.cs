using SplitTesting;

namespace Analytics.Events
{
	/// <summary>
	/// An event of a split test, labelled with the user's group.
	/// </summary>
	public abstract class SplitTestGroupEvent : IEvent
	{
		public SplitTestGroup Group { get; private set; }

		protected SplitTestGroupEvent(SplitTestGroup group)
		{
			Group = group;
		}
	}
}
