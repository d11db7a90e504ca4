/*
 * A lone first start event that passes its SplitTestGroup to the base.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.TopRightCornerLogoEvents
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}
}
