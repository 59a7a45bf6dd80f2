/*
 * Raised when a result is null, as HResultChecking.VerifyNotNull does. It derives from
 * HResultException, so a handler for that type also catches it, and the protected constructor
 * supports deserialization.
 */
using System;
using HIOSerializationInfo = System.Runtime.Serialization.SerializationInfo;
using HIOStreamingContext = System.Runtime.Serialization.StreamingContext;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	[Serializable]
	public class HResultNullException: HResultException
	{
		public HResultNullException(): base("Null result value.")
		{}

		public HResultNullException(String message): base(message)
		{}

		public HResultNullException(String message, Exception innerException): base(message, innerException)
		{}

		protected HResultNullException(HIOSerializationInfo info, HIOStreamingContext context): base(info, context)
		{}
	}
}
