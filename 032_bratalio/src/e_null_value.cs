/*
 * Factories for ENullValue, both delegating construction to e_impl instantiated with ENullValue.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_null_value {
	public static ENullValue New(string messageFmt, params object[] args)
		=> e_impl<ENullValue>.New(messageFmt, args);

	public static ENullValue New(Exception error)
		=> e_impl<ENullValue>.New(error);
}
