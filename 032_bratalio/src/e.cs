/*
 * Declares four library exception types, each a plain Exception subclass with the three usual
 * constructors. The constructors that take a message pass it through TXT before handing it to the
 * base class.
 */
#pragma warning disable

namespace bratalio;

using System;

/// <summary>
/// Built through e_assertion_failed's factories.
/// </summary>
public class EAssertionFailed : Exception {
	public EAssertionFailed() { }
	public EAssertionFailed(string message) : base(message.TXT()) { }
	public EAssertionFailed(string message, Exception innerException) : base(message.TXT(), innerException) { }
}

/// <summary>
/// bitwise's generic Check and CheckBit throw this when the enum's underlying type matches none of
/// the eight integer types they test.
/// </summary>
public class EGenericType : Exception {
	public EGenericType() { }
	public EGenericType(string message) : base(message.TXT()) { }
	public EGenericType(string message, Exception innerException) : base(message.TXT(), innerException) { }
}

public class ENullValue : Exception {
	public ENullValue() { }
	public ENullValue(string message) : base(message.TXT()) { }
	public ENullValue(string message, Exception innerException) : base(message.TXT(), innerException) { }
}

public class EZeroValue : Exception {
	public EZeroValue() { }
	public EZeroValue(string message) : base(message.TXT()) { }
	public EZeroValue(string message, Exception innerException) : base(message.TXT(), innerException) { }
}
