/*
 * Forced editor split test: first start and close-without-action carry the SplitTestGroup through
 * the base, while showing the editor carries nothing.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.ForcedEditorWindowEvents
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowEditorEvent : IEvent
	{
	}

	public class CloseEditorWithoutAction : SplitTestGroupEvent
	{
		public CloseEditorWithoutAction(SplitTestGroup group) : base(group)
		{
		}
	}
}
