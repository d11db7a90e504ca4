/*
 * Feedback and sharing events. FeedbackSentEvent stores Rate as any int with no range check, and
 * the social button click keeps the network name string unchanged.
 */
namespace Analytics.Events.KingLevel
{
	public class FeedbackSentEvent : IEvent
	{
		public int Rate { get; private set; }

		public FeedbackSentEvent(int rate)
		{
			Rate = rate;
		}
	}

	public class FeedbackBannerClosedEvent : IEvent
	{
	}

	public class FeedbackBannerShownEvent : IEvent
	{
	}

	public class ShareWithFriendsBannerShownEvent : IEvent
	{
	}

	public class ShareWithFriendsSocialButtonClickEvent : IEvent
	{
		public string SocialNetwork { get; private set; }

		public ShareWithFriendsSocialButtonClickEvent(string socialNetwork)
		{
			SocialNetwork = socialNetwork;
		}
	}
}
