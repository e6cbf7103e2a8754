/*
 * Builds a REST call from a server address, an action, an optional ID and query arguments, then
 * sends it and returns the whole response body as a string. Response, stream and reader are all
 * disposed before the method returns.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;
using System.Text;

namespace ZaltaVex.Herald.v5
{
	public class HttpRestRequest : IRestRequest
	{
		public HttpRestRequest(Uri serverAddress, string action, string id)
		{
			if (serverAddress == null) throw new ArgumentNullException("serverAddress");
			if (action == null) throw new ArgumentNullException("action");

			ServerAddress = serverAddress;
			Action = action;
			ID = id;
			Arguments = new Dictionary<string, object>();
		}

		public Uri ServerAddress { get; set; }
		public string Action { get; set; }
		public string ID { get; set; }
		public Dictionary<string, object> Arguments { get; private set; }

		public string GetResponse()
		{
			var request = BuildRequest();

			request.Timeout = 15 * 1000; // 15 seconds

			using (var response = request.GetResponse())
			using (var stream = response.GetResponseStream())
			using (var reader = new StreamReader(stream))
				return reader.ReadToEnd();
		}

		protected WebRequest BuildRequest()
		{
			// Create full URL
			var builder = new UriBuilder(ServerAddress);
			if (!builder.Path.EndsWith("/"))
				builder.Path += '/';
			builder.Path += Action;

			if (ID != null)
				builder.Path += '/' + ID;

			var arguments = new StringBuilder();
			foreach (var pair in Arguments)
				AppendArgument(arguments, pair.Key, pair.Value);
			// When there are no arguments, any query on the server address is cleared.
			builder.Query = arguments.Length > 0 ? arguments.ToString() : null;

			return WebRequest.Create(builder.Uri);
		}

		private static void AppendArgument(StringBuilder arguments, string name, object value)
		{
			// Puts a separator before every pair after the first; each value is appended in its
			// string form as given.
			if (arguments.Length > 1)
				arguments.Append('&');
			arguments.Append(name);
			arguments.Append('=');
			arguments.Append(value);
		}
	}
}
