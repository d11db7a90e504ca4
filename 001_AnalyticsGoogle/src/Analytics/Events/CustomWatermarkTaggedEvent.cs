namespace Analytics.Events
{
	/// <summary>
	/// A price click that may come from the custom watermark form rather than the sales pipeline.
	/// </summary>
	public abstract class CustomWatermarkTaggedEvent : IEvent
	{
		public bool IsCustomWatermark { get; private set; }

		protected CustomWatermarkTaggedEvent(bool isCustomWatermark)
		{
			IsCustomWatermark = isCustomWatermark;
		}
	}
}
