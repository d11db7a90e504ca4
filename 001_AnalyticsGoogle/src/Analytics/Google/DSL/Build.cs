namespace Analytics.Google.DSL
{
	public static class Build
	{
		/// <summary>
		/// A new builder of one Measurement Protocol event hit.
		/// </summary>
		public static GoogleAnalyticsHttpContentBuilder HttpContentForGoogleAnalytics
		{
			get { return new GoogleAnalyticsHttpContentBuilder(); }
		}
	}
}
