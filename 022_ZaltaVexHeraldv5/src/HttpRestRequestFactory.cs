/*
 * Creates an HttpRestRequest for each call made through IRestRequestFactory.
 */
using System;

namespace ZaltaVex.Herald.v5
{
	public class HttpRestRequestFactory : IRestRequestFactory
	{
		public IRestRequest Create(Uri baseAddress, string action, string id)
		{
			return new HttpRestRequest(baseAddress, action, id);
		}
	}
}
