using System;
using System.Runtime.Serialization;


namespace LorvoZo /*XHC-namespace*/
{

/// <summary>
///   Represents an error, when result of an operation is incorrect.
/// </summary>
/// 
[Serializable()]
public class XHResultException : XHException
{
	/// <summary>
	/// Parameterless form supplies a default message.
	/// </summary>
	public XHResultException()
		: base ( "Incorrect result." )
	{
	}
				
	public XHResultException ( String message )
		: base ( message )
	{
	}

	public XHResultException ( String message, Exception innerException )
		: base ( message, innerException )
	{
	}

	/// <summary>
	/// Deserialization constructor for the serializable exception. Derived exceptions chain to it.
	/// </summary>
	protected XHResultException (
		SerializationInfo info,
		StreamingContext context
	)
		: base ( info, context )
	{
	}
}

} // namespace LorvoZo /*XHC-namespace*/
