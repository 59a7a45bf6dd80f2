/*
 * Exception type for operations that cannot run in the current environment. The parameterless
 * constructor supplies a fixed message.
 */
using System;
using System.Runtime.Serialization;
using JetBrains.Annotations;

namespace CommonHelpers
{
	[Serializable]
	public class HInvalidEnvironmentException : HException
	{
		public HInvalidEnvironmentException() : base("Operation can not be performed under current environment.") {}
		public HInvalidEnvironmentException(string message) : base(message) {}

		/// <summary>
		/// Serialization constructor, used when a serialized instance is rebuilt.
		/// </summary>
		protected HInvalidEnvironmentException(
			SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
}
