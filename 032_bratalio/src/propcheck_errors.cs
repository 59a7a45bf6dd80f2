/*
 * Creates the InvalidOperationException for an unset property, reducing every overload to one
 * full-name string. A type and member name are joined through code_fmt.MemberName, and an
 * accessor's MethodBase is named through code_fmt.PropertyName.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{
	
public static class propcheck_errors
{
	public static InvalidOperationException PROPERTY_NOT_INITIALIZED(string propertyFullName) => e_invalid_operation.New("Property is not initialized: “{0}”.", propertyFullName.NE(nameof(propertyFullName)));

	public static InvalidOperationException PROPERTY_NOT_INITIALIZED(Type objectType, string propertyName) => PROPERTY_NOT_INITIALIZED(code_fmt.MemberName(objectType, propertyName));

	public static InvalidOperationException PROPERTY_NOT_INITIALIZED_Auto(Type objectType, [CallerMemberName]string propertyName = "") => PROPERTY_NOT_INITIALIZED(objectType, propertyName);

	public static InvalidOperationException PROPERTY_NOT_INITIALIZED([req]MethodBase propertyGetMethod) => PROPERTY_NOT_INITIALIZED(code_fmt.PropertyName(propertyGetMethod.NN(nameof(propertyGetMethod))));
}

}
