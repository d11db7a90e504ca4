/*
 * Builds one Measurement Protocol event hit fluently. Each With call stores a value and returns
 * the same builder, and the explicit cast to FormUrlEncodedContent assembles the fields in a fixed
 * order. The With calls can come in any order and can be repeated. A later call overwrites the
 * earlier value, except for custom dimensions, which accumulate.
 */
using System.Collections.Generic;
using System.Net.Http;

namespace Analytics.Google.DSL
{
	/// <summary>
	/// Collects the fields of one event hit and turns them into the form content that is posted to the
	/// collect endpoint: v, tid, cid, t, ec, ea, el, cd1..cdN and sc, leaving out el and sc when null.
	/// </summary>
	public class GoogleAnalyticsHttpContentBuilder
	{
		/// <summary>
		/// Custom dimensions are numbered by their position in this list, so the first one added
		/// becomes cd1.
		/// </summary>
		private readonly List<string> _customDimensions = new List<string>();
		private string _trackingId;
		private string _clientId;
		private string _category;
		private string _action;
		private string _label;
		private string _sessionControl;

		public GoogleAnalyticsHttpContentBuilder WithTrackingId(string trackingId)
		{
			_trackingId = trackingId;
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithClientId(string clientId)
		{
			_clientId = clientId;
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithCategory(string category)
		{
			_category = category;
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithAction(string action)
		{
			_action = action;
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithLabel(string label)
		{
			_label = label;
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithCustomDimensions(IEnumerable<string> customDimensions)
		{
			// Appends rather than replaces: a call with ["a"] followed by a call with ["b"] yields
			// cd1=a and cd2=b. A null argument makes AddRange throw.
			_customDimensions.AddRange(customDimensions);
			return this;
		}

		public GoogleAnalyticsHttpContentBuilder WithSessionControl(string sessionControl)
		{
			_sessionControl = sessionControl;
			return this;
		}

		/// <summary>
		/// The cast only reads the builder and does not clear it, so casting twice yields the same
		/// fields.
		/// </summary>
		public static explicit operator FormUrlEncodedContent(GoogleAnalyticsHttpContentBuilder builder)
		{
			var fields = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("v", "1"),
				new KeyValuePair<string, string>("tid", builder._trackingId),
				new KeyValuePair<string, string>("cid", builder._clientId),
				new KeyValuePair<string, string>("t", "event"),
				new KeyValuePair<string, string>("ec", builder._category),
				new KeyValuePair<string, string>("ea", builder._action),
			};
			// When no label was set, el is left out entirely rather than sent empty.
			if (builder._label != null)
			{
				fields.Add(new KeyValuePair<string, string>("el", builder._label));
			}
			// Index i becomes key cd(i+1), so three dimensions give cd1, cd2 and cd3.
			for (var i = 0; i < builder._customDimensions.Count; i++)
			{
				fields.Add(new KeyValuePair<string, string>("cd" + (i + 1), builder._customDimensions[i]));
			}
			if (builder._sessionControl != null)
			{
				fields.Add(new KeyValuePair<string, string>("sc", builder._sessionControl));
			}
			return new FormUrlEncodedContent(fields);
		}
	}
}
