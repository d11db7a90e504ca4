/*
 * Email gathering split test events. FirstStartEvent hands its SplitTestGroup to
 * SplitTestGroupEvent, the popup and email outcomes are empty markers, and the two social logins
 * carry an EmailGathered flag.
 */
using SplitTesting;

namespace Analytics.Events.FVC.SplitTests.EmailGathering
{
	/// <summary>
	/// Several split test namespaces define their own FirstStartEvent, so a type check must use the
	/// full name.
	/// </summary>
	public class FirstStartEvent : SplitTestGroupEvent
	{
		public FirstStartEvent(SplitTestGroup group) : base(group)
		{
		}
	}

	public class ShowPopup : IEvent
	{
	}

	public class CancelPopup : IEvent
	{
	}

	public class EmailError : IEvent
	{
	}

	public class EmailLogin : IEvent
	{
	}

	public class GoogleLogin : IEvent
	{
		public bool EmailGathered { get; private set; }

		public GoogleLogin(bool emailGathered)
		{
			EmailGathered = emailGathered;
		}
	}

	public class FacebookLogin : IEvent
	{
		public bool EmailGathered { get; private set; }

		public FacebookLogin(bool emailGathered)
		{
			EmailGathered = emailGathered;
		}
	}
}
