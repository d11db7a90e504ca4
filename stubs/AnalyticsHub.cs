// Stand-in for the host's analytics hub: it offers each event to its senders in turn, until one
// of them handles it.
using Analytics;

namespace Stubs
{
	public class AnalyticsHub : IAnalytics
	{
		private readonly IAnalyticsSender[] _senders;

		public AnalyticsHub(params IAnalyticsSender[] senders)
		{
			_senders = senders;
		}

		public void HandleEvent(IEvent @event)
		{
			foreach (var sender in _senders)
			{
				if (sender.Send(@event))
				{
					return;
				}
			}
		}
	}
}
