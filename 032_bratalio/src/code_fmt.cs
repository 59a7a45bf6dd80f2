/*
 * Formats dotted, reflection-style member names. The string overloads join namespace, type and
 * member parts with ".", the Type overload formats "{0}.{1}", and MethodBase inputs are delegated
 * to the method and property helpers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio
{
	
public static class code_fmt
{
	public static string MemberName(string typeNamespace, string typeNameWithoutNS, string memberName) => MemberNameAuto(typeNamespace, typeNameWithoutNS, memberName);

	/// <summary>
	/// CallerMemberName makes the member part default to the calling member. Each of the three
	/// parts is passed through NE with its own parameter name before Concatenate joins them.
	/// </summary>
	public static string MemberNameAuto(string typeNamespace, string typeNameWithoutNS, [CallerMemberName]string memberName = "") => Concatenate(
		typeNamespace.NE(nameof(typeNamespace)),
		typeNameWithoutNS.NE(nameof(typeNameWithoutNS)),
		memberName.NE(nameof(memberName))
	);

	/// <summary>
	/// The type is inserted through its string form, so the output depends on how str.FMT renders a
	/// Type.
	/// </summary>
	public static string MemberName(Type objectType, string memberName) => str.FMT("{0}.{1}", objectType, memberName.NE(nameof(memberName)));

	public static string MemberNameAuto(Type objectType, [CallerMemberName]string memberName = "") => MemberName(objectType, memberName);

	public static string MethodName(MethodBase method) => bratalio.method.GetFullName(method);

	public static string PropertyName(MethodBase property) => bratalio.property.GetFullName(property);

	public static string Concatenate(params string[] reflectionParts) => str.Join(".", reflectionParts);

	public static string ConcatenateN(params string[] reflectionParts) => str.JoinN(".", reflectionParts);

}

}
