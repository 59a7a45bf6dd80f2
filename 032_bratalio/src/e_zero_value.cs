/*
 * Factories for EZeroValue, both delegating construction to e_impl instantiated with EZeroValue.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_zero_value {
	public static EZeroValue New(string messageFmt, params object[] args)
		=> e_impl<EZeroValue>.New(messageFmt, args);

	public static EZeroValue New(Exception error)
		=> e_impl<EZeroValue>.New(error);
}
