/*
 * Client for a REST update server that lists products, updates and downloads, and fetches a
 * download stream. Every query goes through EnumerateResult, which sends a request built by
 * CreateRequest through the request factory. It parses the trimmed reply as XML when it begins
 * with '<' and as JSON otherwise. Results are produced lazily, so no request is sent until
 * enumeration starts. Download chains these calls: it looks up the record, authenticates when the
 * record demands it, looks the record up again with the token, then streams it.
 */
namespace ZaltaVex.Herald.v5
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Web.Script.Serialization;
	using System.Xml;

	public class RestfulHeraldService : HeraldServiceBase
	{
		private readonly Uri _serverAddress;
		private readonly IRestRequestFactory _requestFactory;

		public RestfulHeraldService(Uri serverAddress, IRestRequestFactory requestFactory)
		{
			if (serverAddress == null)
				throw new ArgumentNullException("serverAddress");

			_serverAddress = serverAddress;
			// A null factory falls back to HttpRestRequestFactory, so only the address is
			// required.
			_requestFactory = requestFactory ?? new HttpRestRequestFactory();

			// Authentication uses HTTPS by default; the other queries keep the scheme of
			// serverAddress.
			this.UseHttpsForAuthentication = true;
		}

		public bool UseHttpsForAuthentication { get; set; }

		#region IHeraldService Members

		public override bool SupportsAuthentication
		{
			get { return true; }
		}

		public override IEnumerable<IProduct> GetManagedProducts()
		{
			return this.EnumerateResult<Product, IProduct>("products", null, null, "Product");
		}

		public override IEnumerable<IProductUpdate> GetUpdates(string productID, Version version, DateTime? releaseDate)
		{
			var arguments = new Dictionary<string, object>();

			// Only the filters that were supplied are sent. The release date is sent as universal
			// time in the round-trip ISO 8601 format.
			if (version != null)
				arguments["Version"] = version;

			if (releaseDate != null)
				arguments["ReleaseDate"] = releaseDate.Value.ShimToUniversalTime().ToString("o");

			return this.EnumerateResult<ProductUpdate, IProductUpdate>("updates", productID, arguments, "ProductUpdate");
		}

		public override IEnumerable<IProductDownload> GetDownloads(string productUpdateID)
		{
			return this.EnumerateResult<ProductDownload, IProductDownload>("update-downloads", productUpdateID, null, "ProductDownload");
		}

		public override Stream Download(string productDownloadID, string username, string password)
		{
			var authToken = default(string);

			var download = this.EnumerateResult<ProductDownload, IProductDownload>("download", productDownloadID, null, "ProductDownload").FirstOrDefault();
			if(download == null)
				return null;

			if(download.RequiresAuthentication)
			{
				authToken = this.Authenticate(download, username, password);
				// A null, empty or whitespace-only token counts as a refusal.
				if(authToken == null || authToken.Trim().Length == 0)
					throw new UnauthorizedAccessException("You are not authorized to download this update.");

				// The second lookup carries the token, and its record replaces the first. Address
				// and ManualAddress are therefore read from the authenticated reply.
				download = this.EnumerateResult<ProductDownload, IProductDownload>("download", productDownloadID, new Dictionary<string, object>() { { "authToken", authToken } } , "ProductDownload").FirstOrDefault();
			}

			// When there is no direct address, a record without a manual address yields null. A
			// record with a manual address raises an error that names it.
			if (download.Address == null )
			{
                if (download.ManualAddress == null)
                    return null;
                else
				    throw new InvalidOperationException("Direct download is not available. Download manually from " + download.ManualAddress);
			}

			return this.DownloadDirect(download, authToken);
		}

		protected override string Authenticate(IProductDownload download, string username, string password)
		{
			// Only the username is checked; a null or empty password is still sent.
			if (username == null || username.Length == 0)
				throw new UnauthorizedAccessException("Authenticated download requires username and password.");

			var uriBuilder = new UriBuilder(_serverAddress);

			if (this.UseHttpsForAuthentication)
				uriBuilder.Scheme = Uri.UriSchemeHttps;

			if (uriBuilder.Port == 80)
				uriBuilder.Port = -1;

			var request = this.CreateRequest("authenticate", download.ID, 
				new Dictionary<string, object>
					{
						{ "username", username },
						{ "password", password }
					}, uriBuilder.Uri);

			return request.GetResponse();
		}

		#endregion

		protected string GetRestResponse(string action, string id, IDictionary<string, object> arguments, Uri serverAddress)
		{
			var request = this.CreateRequest(action, id, arguments, serverAddress);
			var response = request.GetResponse();

			if (response == null)
				return null;

			return response.Trim();
		}

		protected IRestRequest CreateRequest(string action, string id, IDictionary<string, object> arguments, Uri serverAddress)
		{
			// A null address means the configured server; Authenticate passes its own HTTPS
			// address instead.
			var request = _requestFactory.Create(serverAddress ?? _serverAddress, action, id);

			if (arguments != null)
			{
				foreach (var kvp in arguments)
					request.Arguments[kvp.Key] = kvp.Value;
			}

			return request;
		}

		private IEnumerable<TItf> EnumerateResult<T, TItf>(string action, string id, IDictionary<string, Object> arguments, string nodeName)
			where T : IXmlSerializable, IJsonSerializable,  TItf, new()
		{
			var response = this.GetRestResponse(action, id, arguments, null);
			if (response == null)
				yield break;

			var enumerator = response.StartsWith("<") ? this.EnumerateXmlResult<T, TItf>(response, nodeName).GetEnumerator() : this.EnumerateJsonResult<T, TItf>(response).GetEnumerator();

			while (enumerator.MoveNext())
				yield return enumerator.Current;
		}

		private IEnumerable<TItf> EnumerateJsonResult<T, TItf>(string response)
			where T : IJsonSerializable, TItf, new()
		{
			var serializer = new JavaScriptSerializer();
			serializer.RegisterConverters(new[] { UtilityExtensions.JsonConverter });
			
			var obj = serializer.DeserializeObject(response);

			if (obj.GetType().IsArray)
			{
				// Each array element is converted to T on its own; a reply that is not an array is
				// converted as a single object below.
				var collection = obj as System.Collections.IEnumerable;

				foreach (var e in collection)
				{
					yield return (TItf)serializer.ConvertToType<T>(e);
				}
			}
			else
			{ 
				yield return (TItf)serializer.ConvertToType<T>(obj);
			}
		}

		private IEnumerable<TItf> EnumerateXmlResult<T, TItf>(string response, string nodeName)
			where T : IXmlSerializable, TItf, new()
		{
			using (var reader = new XmlTextReader(response, XmlNodeType.Element, null))
			{
				reader.XmlResolver = null;
				reader.MoveToContent();

				while (!reader.EOF)
				{
					// An end tag, such as the close of a wrapper element around the items, ends
					// the scan.
					if (!reader.IsStartElement())
					{
						reader.Read();
						break;
					}

					// Other start elements are stepped into, so items nested one level inside a
					// wrapper element are still reached.
					if (reader.Name != nodeName)
					{
						reader.Read();
						continue;
					}

					var result = new T();
					// ReadFromXml must leave the reader past the element it read; otherwise the
					// loop reads the same element again.
					result.ReadFromXml(reader);

					yield return result;
				}
			}
		}
	}
}
