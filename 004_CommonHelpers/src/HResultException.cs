/*
 * Base exception for a call whose result fails a check, as thrown by HResultChecking and built by
 * HResultExceptionCreator. The parameterless form uses a generic message, and the protected
 * constructor serves deserialization.
 */
using System;
using HIOSerializationInfo = System.Runtime.Serialization.SerializationInfo;
using HIOStreamingContext = System.Runtime.Serialization.StreamingContext;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	[Serializable]
	public class HResultException: HException
	{
		public HResultException(): base("Incorrect result.")
		{}

		public HResultException(String message): base(message)
		{}

		public HResultException(String message, Exception innerException): base(message, innerException)
		{}

		protected HResultException(HIOSerializationInfo info, HIOStreamingContext context): base(info, context)
		{}
	}
}
