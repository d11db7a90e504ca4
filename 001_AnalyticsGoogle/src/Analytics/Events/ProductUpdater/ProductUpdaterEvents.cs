/*
 * Four immutable analytics events for the product updater. One carries a category and an action
 * given by the caller. The other three record a push notification being shown, clicked or closed,
 * each identified by an id and a variant. Every property is set only in a constructor.
 */
namespace Analytics.Events.ProductUpdater
{
	/// <summary>
	/// The category and action are stored as given, with no check for null or empty values.
	/// </summary>
	public class CustomProductUpdaterEvent : IEvent
	{
		public string Category { get; private set; }

		public string Action { get; private set; }

		public CustomProductUpdaterEvent(string category, string action)
		{
			Category = category;
			Action = action;
		}
	}

	public class PushNotificationShow : IEvent
	{
		public string Id { get; private set; }

		public string Variant { get; private set; }

		public PushNotificationShow(string id, string variant)
		{
			Id = id;
			Variant = variant;
		}
	}

	public class PushNotificationClick : IEvent
	{
		public string Id { get; private set; }

		public string Variant { get; private set; }

		public PushNotificationClick(string id, string variant)
		{
			Id = id;
			Variant = variant;
		}
	}

	public class PushNotificationClose : IEvent
	{
		public string Id { get; private set; }

		public string Variant { get; private set; }

		public PushNotificationClose(string id, string variant)
		{
			Id = id;
			Variant = variant;
		}
	}
}
