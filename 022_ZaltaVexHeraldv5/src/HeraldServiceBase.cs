/*
 * Base class for update services. Subclasses supply the product, update and download queries and
 * the public Download, and can send it through the protected Download helper. That helper refuses
 * downloads that need authentication unless SupportsAuthentication is overridden to true and
 * Authenticate returns a token. With the defaults, false and a null token, such a download fails.
 * DownloadDirect then builds the address, requests it with WebRequest and returns a stream that
 * owns the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace ZaltaVex.Herald.v5
{
	public abstract class HeraldServiceBase : IHeraldService
	{
		public Uri BaseDownloadUri { get; set; }

		public abstract IEnumerable<IProduct> GetManagedProducts();

		public abstract IEnumerable<IProductUpdate> GetUpdates(string productID, Version version, DateTime? releaseDate);

		public abstract IEnumerable<IProductDownload> GetDownloads(string productUpdateID);

		public abstract Stream Download(string productDownloadID, string username, string password);

		public virtual bool SupportsAuthentication
		{
			get { return false; }
		}

		protected virtual Stream Download(IProductDownload download, string username, string password)
		{
			// Handle direct download if available, otherwise point to the manual download address
			string token = null;
			// Downloads that need no authentication skip this block and go out with a null token.
			if (download.RequiresAuthentication) {
				if (!SupportsAuthentication)
					throw new InvalidOperationException("Direct download is not available. Download manually from " + download.ManualAddress);

				// Check credentials and token
				token = Authenticate(download, username, password);
				// A null token means the credentials were checked and refused.
				if (token == null)
					throw new UnauthorizedAccessException("You are not authorized to download this update.");
			}

			// Download update
			return DownloadDirect(download, token);
		}

		/// <summary>
		/// The default rejects only a null or empty username; any other credentials get null, which
		/// Download turns into an UnauthorizedAccessException.
		/// </summary>
		protected virtual string Authenticate(IProductDownload download, string username, string password)
		{
			// returns an authentication token if successful, null if the users does not have access to the download
			if (username == null || username.Length == 0)
				throw new UnauthorizedAccessException("Authenticated download requires username and password.");
			return null;
		}

		protected Stream DownloadDirect(IProductDownload download, string authenticationToken)
		{
			var builder = new UriBuilder(BaseDownloadUri == null
				? download.Address
				: new Uri(BaseDownloadUri, download.Address)
			);
			// Append authentication token if provided
			if (authenticationToken != null)
				builder.Query = "authToken=" + authenticationToken;

			// HTTP specific code for downloading
			var request = WebRequest.Create(builder.Uri);
			// GetResponse blocks until the server answers, and the response stays open inside the
			// stream that is returned.
			var response = request.GetResponse();
			return new DownloadStream(
				response.GetResponseStream(),
				response
			);
		}

		/// <summary>
		/// Passes every call to the response stream. When disposed, it disposes both that stream
		/// and the WebResponse, so callers release the connection by disposing what Download
		/// returns.
		/// </summary>
		class DownloadStream : Stream
		{
			private readonly Stream _source;
			private readonly WebResponse _response;
			private long _sourceLength;

			public DownloadStream(Stream source, WebResponse response)
			{
				_source = source;
				_response = response;
				// Kept so that Length can still answer when the source stream cannot seek.
				_sourceLength = response.ContentLength;
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing) {
					_source.Dispose();
					((IDisposable)_response).Dispose();
				}
				base.Dispose(disposing);
			}

			public override bool CanRead
			{
				get { return _source.CanRead; }
			}

			public override bool CanSeek
			{
				get { return _source.CanSeek; }
			}

			public override bool CanWrite
			{
				get { return _source.CanWrite; }
			}

			public override long Length
			{
				get { return CanSeek ? _source.Length : _sourceLength; }
			}

			public override long Position
			{
				get { return _source.Position; }
				set { _source.Position = value; }
			}

			public override void Flush()
			{
				_source.Flush();
			}

			public override long Seek(long offset, SeekOrigin origin)
			{
				return _source.Seek(offset, origin);
			}

			public override void SetLength(long value)
			{
				_source.SetLength(value);
				_sourceLength = value;
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				return _source.Read(buffer, offset, count);
			}

			public override void Write(byte[] buffer, int offset, int count)
			{
				_source.Write(buffer, offset, count);
			}
		}
	}
}
