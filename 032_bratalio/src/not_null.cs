/*
 * Unwraps a reference or a nullable value, throwing NullReferenceException for a null reference
 * and ENullValue for an empty nullable.
 */
using System;

namespace bratalio
{

public static partial class not_null
{
	[strict_result]
	public static T _<T>(T instance) where T: class
	{
		if(instance is null)
			throw new NullReferenceException();

		return instance;
	}

	[strict_result]
	public static T V<T>(T? nullableValue) where T: struct
	{
		if(!nullableValue.HasValue)
			throw new ENullValue();

		return nullableValue.Value;
	}
}

}
