/*
 * Exception type for this library that passes an error id, an optional inner exception, a severity
 * and format arguments straight to ElroraException. It adds no state of its own, so serialization
 * and GetObjectData defer entirely to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;
using Elrora.Shared;

namespace ZaltaVex.AppDom.v5
{
	[Serializable]
	public class AppDomException : ElroraException
	{
		public AppDomException(string errorId, Exception innerException, ErrorSeverity severity, params object[] args)
			: base(errorId, innerException, severity, args)
		{ }

		public AppDomException(string errorId, Exception innerException, params object[] args)
			: base(errorId, innerException, args)
		{ }

		/// <summary>
		/// Shorthand with no inner exception and Standard severity. DocumentType uses this form for
		/// its read-only and duplicate-extension errors.
		/// </summary>
		public AppDomException(string errorId, params object[] args)
			: base(errorId, null, ErrorSeverity.Standard, args)
		{ }

		protected AppDomException(SerializationInfo info, StreamingContext context)
			: base (info, context)
		{ }

		[SecurityCritical]
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{ base.GetObjectData(info, context); }
	}
}
