using System;
using System.Runtime.Serialization;


namespace LorvoZo /*XHC-namespace*/
{

/// <summary>
///   Represents an error, when operation result equals 
///   <c>null</c> value, but it is not expected.
/// </summary>
/// 
[Serializable()]
public class XHResultNullException : XHResultException
{
	/// <summary>
	/// Parameterless form supplies a default message.
	/// </summary>
	public XHResultNullException()
		: base ( "Null result value." )
	{
	}
				
	public XHResultNullException ( String message )
		: base ( message )
	{
	}

	public XHResultNullException ( String message, Exception innerException )
		: base ( message, innerException )
	{
	}

	/// <summary>
	/// Deserialization constructor that lets the serializable exception be rebuilt from stored
	/// data.
	/// </summary>
	protected XHResultNullException (
		SerializationInfo info,
		StreamingContext context
	)
		: base ( info, context )
	{
	}
}

} // namespace LorvoZo /*XHC-namespace*/
