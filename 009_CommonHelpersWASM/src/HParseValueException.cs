/*
 * Exception signalling a failed value parse, built on HException; constructors given no message
 * fall back to one fixed default text.
 */
using System;

namespace CommonHelpers.WASM
{
	[Serializable]
	public class HParseValueException : HException
	{
		public HParseValueException() 
			: base(ValueParseFailedMessage)
		{}

		public HParseValueException(string message)
			: base(message)
		{}
		
		public HParseValueException(string message, Exception innerException)
			: base(message, innerException)
		{}
		
		public HParseValueException(Exception innerException)
			: base(ValueParseFailedMessage, innerException)
		{}

		/// <summary>
		/// Rebuilds an instance from serialized data, as the Serializable attribute expects,
		/// handing the stored state to the base class.
		/// </summary>
		protected HParseValueException(
			System.Runtime.Serialization.SerializationInfo info, 
			System.Runtime.Serialization.StreamingContext context) 
			: base(info, context)
		{}
		
		/// <summary>
		/// Shared default for the parameterless and inner-exception-only constructors.
		/// </summary>
		private static string ValueParseFailedMessage { get { return "Value parse has failed."; } }
	}
}
