/*
 * Type predicates and reflection helpers: subtype and interface checks, object construction
 * through Type.InvokeMember, single-attribute lookup on a type, and classification of the built-in
 * numeric types. IsTypeOf underlies the subtype checks and follows class inheritance only, so
 * interfaces are handled by ImplementsInterface. The CreateInstance overloads all end in
 * CreateInstanceUsingVisibilityFlagsX, and the short forms search public constructors only.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

namespace bratalio;

public static class type
{
    public static bool IsTypeOf<TComparand>(Type type)
    {
        return IsTypeOf(type, typeof(TComparand));
    }

    public static bool IsTypeOf(Type type, Type comparandType)
    {
        // IsSubclassOf ignores interfaces, so List<int> against IList gives false; the equality
        // test covers the type itself.
        return (type == comparandType) || type.IsSubclassOf(comparandType);
    }

    public static bool IsValueOf(object value, Type comparandType)
    {
        // A null value never matches. A boxed nullable reports its underlying type, so an int?
        // holding 5 counts as an Int32.
        return (value is not null) && IsTypeOf(value.GetType(), comparandType);
    }

    public static bool IsOneOf(Type type, params Type[] comparandTypes)
    {
        // An empty comparandTypes array gives false.
        foreach(var comparandType in comparandTypes)
            if(IsTypeOf(type, comparandType))
                return true;

        return false;
    }

    public static bool IsOneOf<T>(params Type[] comparandTypes)
    {
        return IsOneOf(typeof(T), comparandTypes);
    }

    public static bool IsValueOneOf(object value, params Type[] comparandTypes)
    {
        foreach (var comparandType in comparandTypes)
            if(IsValueOf(value, comparandType))
                return true;

        return false;
    }

    public static bool ImplementsInterface(Type type, Type interfaceType)
    {
        // The type argument must not be an interface, and interfaceType must be one.
        // IsAssignableFrom then also counts interfaces implemented through base classes.
        if(type.IsInterface)
            throw new ArgumentException($"Parameter “{nameof(type)}” must not contain interface type.");

        if(!interfaceType.IsInterface)
            throw new ArgumentException($"Parameter “{nameof(interfaceType)}” must contain interface type.");

        return interfaceType.IsAssignableFrom(type);
    }

    public static bool ImplementsInterface<I>(Type type)
    {
        return ImplementsInterface(type, typeof(I));
    }

    public static object CreateInstance(Type type)
    {
        return CreateInstanceUsingVisibilityFlags(type, BindingFlags.Public);
    }

    public static object CreateInstance(Type type, params object[] constructorArgs)
    {
        return CreateInstanceUsingVisibilityFlags(type, BindingFlags.Public, constructorArgs);
    }

    /// <summary>
    /// CreateInstanceX takes the constructor arguments as an ordinary array rather than params, so
    /// the caller passes exactly the array to use.
    /// </summary>
    public static object CreateInstanceX(Type type, object[] ctorParameters)
    {
        return CreateInstanceUsingVisibilityFlagsX(type, BindingFlags.Public, ctorParameters);
    }

    public static T CreateInstance<T>()
    {
        return (T)CreateInstance(typeof(T));
    }

    public static T CreateInstance<T>(params object[] constructorArgs)
    {
        return (T)CreateInstance(typeof(T), constructorArgs);
    }

    public static T CreateInstanceX<T>(object[] ctorParameters)
    {
        return (T)CreateInstanceX(typeof(T), ctorParameters);
    }

    public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags)
    {
        return CreateInstanceUsingVisibilityFlagsX(type, visibilityFlags, null);
    }

    public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags, params object[] constructorArgs)
    {
        return CreateInstanceUsingVisibilityFlagsX(type, visibilityFlags, constructorArgs);
    }

    public static object CreateInstanceUsingVisibilityFlagsX(Type type, BindingFlags visibilityFlags, object[] ctorParameters)
    {
        // InvokeMember ignores the member name for CreateInstance and picks the constructor whose
        // parameters match ctorParameters; a null array is replaced with bratalio.args.Empty
        // first.
        return type.InvokeMember(null, visibilityFlags | BindingFlags.Instance | BindingFlags.CreateInstance, null, null, ctorParameters ?? bratalio.args.Empty).NN();
    }

    public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags)
    {
        return (T)CreateInstanceUsingVisibilityFlags(typeof(T), visibilityFlags);
    }

    public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags, params object[] constructorArgs)
    {
        return (T)CreateInstanceUsingVisibilityFlags(typeof(T), visibilityFlags, constructorArgs);
    }

    public static T CreateInstanceUsingVisibilityFlagsX<T>(BindingFlags visibilityFlags, object[] ctorParameters)
    {
        return (T)CreateInstanceUsingVisibilityFlagsX(typeof(T), visibilityFlags, ctorParameters);
    }

    public static Attribute GetAttribute(Type type, Type attributeType)
    {
        type_argcheck.TypeOf<Attribute>(attributeType, nameof(attributeType));

        // inherit is false, so an attribute set only on a base class is not found.
        var attributes = (Attribute[])type.GetCustomAttributes(attributeType, false);

        switch(attributes.Length)
        {
            case 0:
                return null;

            case 1:
                return attributes[0];

            default:
                // Two or more instances of one attribute type are an error instead of a silent
                // pick.
                throw e_unexpected.New
                        (
                          "Multiple attributes of “{0}” type on “{1}” type were found.",
                          attributeType, type
                        );
        }
    }

    public static TAttribute GetAttribute<TAttribute>(Type type) where TAttribute : Attribute
    {
        return (TAttribute)GetAttribute(type, typeof(TAttribute));
    }

    public static bool IsMarkedWithAttribute(Type type, Type attributeType)
    {
        // Shares GetAttribute's rule, so a type carrying the attribute twice throws instead of
        // returning true.
        return GetAttribute(type, attributeType) is not null;
    }

    public static bool IsStdValue(Type type)
    {
        // Any type whose TypeCode is not Object counts: primitives, decimal, DateTime and string,
        // and also enums, which report the code of their underlying type. int? and other structs
        // report Object and do not count.
        return (Type.GetTypeCode(type) != TypeCode.Object);
    }

    public static bool IsIntegral(Type type)
    {
        // char is included here, while IsIntegralNumber below leaves it out.
        return ops.IsOneOf<Type>
               (
                 type, typeof(sbyte), typeof(short), typeof(int), typeof(long),
                 typeof(byte), typeof(ushort), typeof(uint), typeof(ulong),
                 typeof(char)
               );
    }

    public static bool IsIntegralNumber(Type type)
    {
        return IsIntegral(type) && (type != typeof(char));
    }

    public static bool IsIntegralSignedNumber(Type type)
    {
        return ops.IsOneOf<Type>
               (
                 type, typeof(sbyte), typeof(short), typeof(int), typeof(long)
               );
    }

    public static bool IsIntegralUnsignedNumber(Type type)
    {
        return ops.IsOneOf<Type>
               (
                 type, typeof(byte), typeof(ushort), typeof(uint), typeof(ulong)
               );
    }

    public static bool IsStdNumber(Type type)
    {
        return IsStdSignedNumber(type) || IsStdUnsignedNumber(type);
    }

    public static bool IsStdSignedNumber(Type type)
    {
        // float, double and decimal count as signed, while the unsigned group has only the four
        // unsigned integer types.
        return IsIntegralSignedNumber(type) ||
               ops.IsOneOf<Type>(type, typeof(float), typeof(double), typeof(decimal));
    }

    public static bool IsStdUnsignedNumber(Type type)
    {
        return IsIntegralUnsignedNumber(type);
    }

    public static bool IsNullable(Type type)
    {
        // Matches closed forms such as int?, and also the open definition Nullable<> itself, whose
        // generic type definition is itself.
        return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
    }
}
