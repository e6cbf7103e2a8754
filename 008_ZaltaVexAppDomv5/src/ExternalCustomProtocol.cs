/*
 * Matches URIs by scheme prefix and, when asked for a resource, relaunches the address over http
 * outside the caller; Navigate and Scheme are virtual so subclasses can change both.
 */
using System;
using Elrora.Shared;
using System.IO;

namespace ZaltaVex.AppDom.v5
{
    /// <summary>
    /// Handles garrovel-http links by opening them as plain http in the system handler. No content is
    /// ever returned.
    /// </summary>
    public class ExternalCustomProtocol : ICustomProtocol
    {
        public virtual bool Navigate
        {
            get { return false; }
        }

        public virtual string Scheme
        {
            get { return "garrovel-http"; }
        }

        public bool CanProcessUri(Uri uri)
        {
            // Only the first Scheme.Length characters are compared, ignoring case, so a longer
            // scheme that starts with this one also matches.
            return string.Compare(uri.Scheme, 0, this.Scheme, 0, this.Scheme.Length, true) == 0;
        }

        public virtual Stream GetResourceStream(Uri uri)
        {
            try
            {
                UriBuilder builder = new UriBuilder(uri);
                builder.Scheme = Uri.UriSchemeHttp;

                Elrora.Shared.Toolbox.OpenUrl(builder.ToString(), true);
            }
            catch (Exception ex)
            {
                // Failures go to the exception manager instead of propagating.
                Elrora.Shared.ExceptionManager.Process(ex);
            }

            return null;
        }
    }
}
