/*
 * First start carries the SplitTestGroup; the window-shown and button-click events are empty
 * markers without it.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.RemoveBrandingOneClick
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class FormatPropertiesWindowShownEvent : IEvent
	{
	}

	public class RemoveBrandingButtonOnFormatPropertiesWindowClickEvent : IEvent
	{
	}
}
