/*
 * Factories for EGenericType that delegate construction to e_impl instantiated with that exception
 * type.
 */
#pragma warning disable

namespace bratalio;
using System;

public static class e_generic_type {
	public static EGenericType New(string messageFmt, params object[] args)
		=> e_impl<EGenericType>.New(messageFmt, args);

	public static EGenericType New(Exception error)
		=> e_impl<EGenericType>.New(error);
}
