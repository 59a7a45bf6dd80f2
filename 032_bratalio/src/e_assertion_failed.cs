/*
 * Factories for EAssertionFailed that hand all construction to e_impl instantiated with that type.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_assertion_failed {
	public static EAssertionFailed New(string messageFmt, params object[] args)
		=> e_impl<EAssertionFailed>.New(messageFmt, args);

	public static EAssertionFailed New(Exception error)
		=> e_impl<EAssertionFailed>.New(error);
}
