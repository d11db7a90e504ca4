/*
 * Reworked super speed split test events. Every one derives from SplitTestGroupEvent with no
 * fields of its own, so each offer show, click or close records only its type and group. The
 * conversion window and tray offers have separate classes.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.ReworkedSuperSpeedOneClick
{
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowOfferOnConversionWindowEvent : SplitTestGroupEvent
	{
		public ShowOfferOnConversionWindowEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ClickOfferOnConversionWindowEvent : SplitTestGroupEvent
	{
		public ClickOfferOnConversionWindowEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowTrayOfferEvent : SplitTestGroupEvent
	{
		public ShowTrayOfferEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class CloseTrayOfferEvent : SplitTestGroupEvent
	{
		public CloseTrayOfferEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ClickTrayOfferEvent : SplitTestGroupEvent
	{
		public ClickTrayOfferEvent(SplitTestGroup group) : base(group)
		{
		}
	}
}
