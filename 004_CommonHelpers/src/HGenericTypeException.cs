/*
 * Exception for a type argument that does not meet a generic method's requirements. The Type-based
 * constructors build their message with PrepareMessageFor, and the protected constructor supports
 * deserialization of this [Serializable] class.
 */
using System;
using HIOSerializationInfo = System.Runtime.Serialization.SerializationInfo;
using HIOStreamingContext = System.Runtime.Serialization.StreamingContext;

namespace CommonHelpers
{
	using SPF = SourcePositionFormatter;

	[Serializable]
	public class HGenericTypeException: HException
	{
		public HGenericTypeException(): base("Incorrect generic type.")
		{}

		public HGenericTypeException(String message): base(message)
		{}

		public HGenericTypeException(String message, Exception innerException): base(message, innerException)
		{}

		public HGenericTypeException(Type type): base(PrepareMessageFor(type))
		{}

		public HGenericTypeException(Type type, Exception innerException): base(PrepareMessageFor(type), innerException)
		{}

		protected HGenericTypeException(HIOSerializationInfo info, HIOStreamingContext context): base(info, context)
		{}

		public static String PrepareMessageFor(Type type)
		{
			// Runs while the base constructor's argument is evaluated, so a null type fails before
			// the exception object is set up.
			HArgChecking.VerifyNotNull(type);

			return 
				String.Format
				(
					"Incorrect generic type: \"{0}\".",
					type
				);
		}
	}
}
