/*
 * Static reflection helpers for checking a type's place in a hierarchy or its interfaces, creating
 * instances through Type.InvokeMember, reading a single custom attribute and sorting built-in
 * numeric types, plus an exception for failures tied to the environment. Most overloads funnel
 * into IsTypeOf, CreateInstanceUsingVisibilityFlags or GetAttribute, so their rules hold for every
 * wrapper.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace LorvoZo {
public static class XHType {
    /// <summary>
    /// The runtime calls this once, before any member of the class is first used, so
    /// LorvoZo_Core.Access() runs before every query.
    /// </summary>
    static XHType() { LorvoZo_Core.Access(); }
    
    public static bool IsTypeOf<TComparand>(Type type)
        => IsTypeOf(type, typeof(TComparand));
    public static bool IsTypeOf(Type type, Type comparandType)
    {
        XHArgChecking.VerifyNotNulls(type, comparandType);
        // IsSubclassOf excludes the type itself and ignores interfaces, so string matches object
        // but not IComparable.
        return type == comparandType || type.IsSubclassOf(comparandType);
    }
    public static bool IsValueOf(object value, Type comparandType)
    {
        XHArgChecking.VerifyNotNull(comparandType);
        // A null value has no runtime type, so the result is false instead of an exception; a
        // boxed int tested against ValueType is true.
        return (value != null) ? IsTypeOf(value.GetType(), comparandType) : false;
    }
    public static bool ImplementsInterface(Type type, Type interfaceType)
    {
        XHArgChecking.VerifyNotNulls(type, interfaceType);
        // The argument order is enforced: a concrete or abstract class first and an interface
        // second, otherwise an ArgumentException with no message.
        if (type.IsInterface || !interfaceType.IsInterface)
            throw new ArgumentException();
        // IsAssignableFrom also finds interfaces inherited through base classes or other
        // interfaces.
        return interfaceType.IsAssignableFrom(type);
    }
    public static bool ImplementsInterface<I>(Type type)
        => ImplementsInterface(type, typeof(I));
    public static bool IsOneOf(Type type, params Type[] comparandTypes)
    {
        XHArgChecking.VerifyNotNull(type);
        // The cast hands over the array itself as the params argument, so each element is checked
        // for null.
        XHArgChecking.VerifyNotNulls((object[])(comparandTypes));
        // Matching goes through IsTypeOf, so a subclass of any listed type also counts.
        return !XHOps.ForEach(comparandTypes, (ct) => !IsTypeOf(type, ct));
    }
    public static bool IsOneOf<T>(params Type[] comparandTypes)
        => IsOneOf(typeof(T), comparandTypes);
    public static bool IsValueOneOf(object value, params Type[] comparandTypes)
    {
        // Unlike IsValueOf, a null value is rejected here rather than yielding false.
        XHArgChecking.VerifyNotNull(value);
        XHArgChecking.VerifyNotNulls((object[])(comparandTypes));
        return !XHOps.ForEach(comparandTypes, (ct) => !IsValueOf(value, ct));
    }
    public static object CreateInstance(Type type)
        => CreateInstance(type, null);
    public static object CreateInstance(Type type, [XHOptional] params object[] parameters)
        => CreateInstanceUsingVisibilityFlags(type, BindingFlags.Public, parameters);
    public static T CreateInstance<T>()
        => (T)(CreateInstance(typeof(T)));
    public static T CreateInstance<T>([XHOptional] params object[] parameters)
        => (T)(CreateInstance(typeof(T), parameters));
    public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags)
        => CreateInstanceUsingVisibilityFlags(type, visibilityFlags, null);
    /// <summary>
    /// Instance and CreateInstance are always added, so callers choose only visibility;
    /// InvokeMember picks the constructor whose signature fits the argument types.
    /// </summary>
    public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags,
                                                            [XHOptional] params object[] parameters)
        => type.InvokeMember(null, visibilityFlags | BindingFlags.Instance | BindingFlags.CreateInstance,
                             null, null, parameters ?? new object[] { });
    public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags)
        => (T)(CreateInstanceUsingVisibilityFlags(typeof(T), visibilityFlags));
    public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags,
                                                          [XHOptional] params object[] parameters)
        => (T)(CreateInstanceUsingVisibilityFlags(typeof(T), visibilityFlags, parameters));
    public static Attribute GetAttribute(Type type, Type attributeType)
    {
        XHArgChecking.VerifyNotNulls(type, attributeType);
        XHArgChecking.VerifyTypeOf<Attribute>(attributeType);
        // With inherit set to false, attributes declared only on base classes are not found.
        var array = (Attribute[])(type.GetCustomAttributes(attributeType, false));
        switch (array.Length)
        {
            case 0:
                return null;
            case 1:
                return (array[0]);
            default:
                // A type carrying the attribute more than once is an error, not a choice of the
                // first one.
                throw XHInvOpExceptionCreator.Create("Multiple attribute of type \"{0}\" on type \"{1}\".",
                                                     attributeType, type);
        }
    }
    public static TAttribute GetAttribute<TAttribute>(Type type)
        where TAttribute : Attribute
        => (TAttribute)(GetAttribute(type, typeof(TAttribute)));
    /// <summary>
    /// Shares GetAttribute's rule, so a doubled attribute throws instead of returning true.
    /// </summary>
    public static bool IsMarkedWithAttribute(Type type, Type attributeType)
        => (GetAttribute(type, attributeType) != null);
    /**
     * Extended Methods of ‘type’.
     */
    public static bool IsStdValue(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        // GetTypeCode reports Object for any type that is not a built-in primitive, string,
        // DateTime, decimal or DBNull; an enum reports its underlying code and counts, while int?
        // does not.
        return (Type.GetTypeCode(type) != TypeCode.Object);
    }
    public static bool IsIntegral(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        // char is included here, and IsIntegralNumber removes it again.
        return XHOps.IsOneOf(type, typeof(sbyte), typeof(short), typeof(int), typeof(long),
                             typeof(byte), typeof(ushort), typeof(uint), typeof(ulong),
                             typeof(char));
    }
    public static bool IsIntegralNumber(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        return IsIntegral(type) && type != typeof(char);
    }
    public static bool IsIntegralSignedNumber(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        return XHOps.IsOneOf(type, typeof(sbyte), typeof(short), typeof(int), typeof(long));
    }
    public static bool IsIntegralUnsignedNumber(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        return XHOps.IsOneOf(type, typeof(byte), typeof(ushort), typeof(uint), typeof(ulong));
    }
    public static bool IsStdNumber(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        // Floating types fall only on the signed side, since the unsigned set holds only byte,
        // ushort, uint and ulong.
        return (IsStdSignedNumber(type) || IsStdUnsignedNumber(type));
    }
    public static bool IsStdSignedNumber(Type type)
    {
        XHArgChecking.VerifyNotNull(type);
        return (IsIntegralSignedNumber(type) ||
                XHOps.IsOneOf(type, typeof(float), typeof(double), typeof(decimal)));
    }
    public static bool IsStdUnsignedNumber(Type type)
        => IsIntegralUnsignedNumber(type);
}

/// <summary>
///     <para>
///      Exception occured due to environment dependancy.
///     </para>
/// </summary>
[Serializable]
public class XHInvalidEnvironmentException : XHException {
    public XHInvalidEnvironmentException() : base("Operation can not be performed under current environment.") { }
    public XHInvalidEnvironmentException(string message) : base(message) { }
    /// <summary>
    /// Serialization constructor, used when the exception is rebuilt from serialized data.
    /// </summary>
    protected XHInvalidEnvironmentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}

} /* end of namespace LorvoZo */
