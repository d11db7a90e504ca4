// Stand-in for the Google Analytics collect endpoint: it decodes each posted form hit, keeps it
// and answers 200 OK, so the hits a sender posts can be read back.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace Stubs
{
	public class CollectEndpoint : HttpMessageHandler
	{
		private readonly List<NameValueCollection> _hits = new List<NameValueCollection>();

		public IList<NameValueCollection> Hits
		{
			get
			{
				lock (_hits)
				{
					return _hits.ToArray();
				}
			}
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var hit = HttpUtility.ParseQueryString(await request.Content.ReadAsStringAsync(cancellationToken));
			lock (_hits)
			{
				_hits.Add(hit);
			}
			return new HttpResponseMessage(HttpStatusCode.OK);
		}
	}
}
