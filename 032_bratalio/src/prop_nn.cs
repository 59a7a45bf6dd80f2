/*
 * Getter helpers that return a property's backing value or throw an exception naming the property,
 * plus helpers that turn the calling member name into a property name. property_nn_base lets a
 * derived class call Get and Value without naming itself, because it passes this as the object
 * whose type appears in the message.
 */
using System;
using System.Runtime.CompilerServices;

namespace bratalio
{
public static class property_nn
{
	[strict_result]
	public static T Get<T>(object obj, T value, [CallerMemberName]string getMethodName = "") where T: class
	{
		if(value is null)
		{
			// obj.GetType() gives the runtime type, so a property declared on a base class is
			// reported under the derived type of the instance.
			throw new NullReferenceException(string.Format("Reference property is not initialized: “{0}.{1}”.", obj.GetType(), PropertyName(getMethodName)));
		}
		
		return value;
	}

	[strict_result]
	public static T Value<T>(object obj, T? nullableValue, [CallerMemberName]string getMethodName = "") where T: struct
	{
		if(!nullableValue.HasValue)
			throw e_null_value.New("Value property is not initialized: “{0}.{1}”.", obj.GetType(), PropertyName(getMethodName));

		return nullableValue.Value;
	}

	public static string NameAuto([CallerMemberName]string propertyName = "")
	{
		// Null is rejected by arg_check.NN before the empty-string test, so both cases fail before
		// any use of the name.
		if(arg_check.NN(propertyName, "propertyName") == "")
			throw new ArgumentException("Property name is empty.", nameof(propertyName));
			
		return propertyName;
	}

	/// <summary>
	/// Strips a leading "N" from the caller's name, so a property NCount yields "Count". Names not
	/// starting with an uppercase N, or exactly "N", are rejected so that the result is never
	/// empty.
	/// </summary>
	public static string NameAutoN([CallerMemberName]string propertyName = "")
	{
		if(arg_check.NN(propertyName, "propertyName") == "")
			throw new ArgumentException("Property name is empty.", nameof(propertyName));
			
		if(!propertyName.StartsWith("N"))
			throw new ArgumentException("Property name must start with “N” (case sensitive).", nameof(propertyName));

		if(propertyName == "N")
			throw new ArgumentException("Property name must not equal “N”.", nameof(propertyName));

		return propertyName.Substring(1);
	}

	/// <summary>
	/// Falls back to "???" when the name is null. CallerMemberName does not produce null, but an
	/// explicit argument can.
	/// </summary>
	private static string PropertyName(string getMethodName) => getMethodName ?? "???";
}

public abstract class property_nn_base
{
	[strict_result]
	protected T Get<T>(T value, [CallerMemberName]string propertyName = "") where T: class
	{
		return property_nn.Get(this, value, propertyName);
	}

	[strict_result]
	protected T Value<T>(T? nullableValue, [CallerMemberName]string propertyName = "") where T: struct
	{
		return property_nn.Value(this, nullableValue, propertyName);
	}

	public static string name_auto([CallerMemberName]string propertyName = "") => property_nn.NameAuto(propertyName);

	public static string name_auto_n([CallerMemberName]string propertyName = "") => property_nn.NameAutoN(propertyName);
}

}
