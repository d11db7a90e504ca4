/*
 * A single first start event, which hands its SplitTestGroup to SplitTestGroupEvent.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.HideScrollBarOnFirstLaunch
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}
}
