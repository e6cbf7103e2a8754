/*
 * Resolves help links by passing the whole URI string to the help viewer for the active document;
 * errors go to ExceptionManager and the method always returns no stream.
 */
using System;
using System.IO;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	/// <summary>
	/// Handles garrovel-help links, matched case-insensitively, by opening help.
	/// </summary>
	public class HelpCustomProtocol : ICustomProtocol
	{
		public virtual bool Navigate
		{
			get { return false; }
		}

		public virtual string Scheme
		{
			get { return "garrovel-help"; }
		}

		public bool CanProcessUri(Uri uri)
		{
			// Only the first Scheme.Length characters of the URI's scheme are compared.
			return String.Compare(uri.Scheme, 0, Scheme, 0, Scheme.Length, true) == 0;
		}

		public virtual Stream GetResourceStream(Uri uri)
		{
			try
			{
				DomApplication.ShowHelp(uri.ToString(), Document.Active);
			}
			catch (Exception x)
			{
				ExceptionManager.Process(x);
			}
			return null;
		}
	}
}
