/*
 * Argument guards for types and values. Each checks a Type or an object against a rule from the
 * type class or a reflection flag. When the rule fails, it throws an ArgumentException built by
 * type_argcheck_errors with the given parameter name. The returning ones hand back their input so
 * the call can sit inside an expression.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Security;

namespace bratalio;

public static class type_argcheck
{
    [returns_source]
    public static Type TypeOf<TComparand>(object argument, string paramName)
    {
        // The argument's runtime type is checked, so a derived instance passes; a null argument
        // throws NullReferenceException from GetType before any check.
        return TypeOf(argument.GetType(), typeof(TComparand), paramName);
    }

    [returns_source]
    public static Type TypeOf<TComparand>(Type type, string paramName)
    {
        return TypeOf(type, typeof(TComparand), paramName);
    }

    [returns_source]
    public static Type TypeOf(Type type, Type comparandType, string paramName)
    {
        // The check is subclass-based, as in type.IsTypeOf, so a class is not accepted merely for
        // implementing an interface comparandType.
        if(!bratalio.type.IsTypeOf(type, comparandType))
            throw type_argcheck_errors.TYPE_IS_NOT(comparandType, paramName);

        return type;
    }

    [returns_source]
    public static T ValueOf<T>(T value, Type comparandType, string paramName)
    {
        VerifyValueOf(value, comparandType, paramName);

        return value;
    }

    [returns_source]
    public static TComparand ValueOf<TComparand>(object value, string paramName)
    {
        VerifyValueOf<TComparand>(value, paramName);

        // A null value fails the check above, so the cast only ever sees an instance of TComparand
        // or a subclass.
        return (TComparand)value;
    }

    public static void VerifyValueOf<TComparand>(object value, string paramName)
    {
        VerifyValueOf(value, typeof(TComparand), paramName);
    }

    public static void VerifyValueOf(object value, Type comparandType, string paramName)
    {
        if(!bratalio.type.IsValueOf(value, comparandType))
            throw type_argcheck_errors.VALUE_IS_NOT_OF(comparandType, paramName);
    }

    [returns_source]
    public static Type ByRef(Type type, string paramName)
    {
        // IsByRef is true for types like int& that describe ref or out parameters, not for
        // classes.
        if(!type.IsByRef)
            throw type_argcheck_errors.TYPE_IS_NOT_REFERENCE_TYPE(type, paramName);

        return type;
    }

    [returns_source]
    public static Type ValueType(Type type, string paramName)
    {
        // Structs, enums and Nullable<T> pass.
        if(!type.IsValueType)
            throw type_argcheck_errors.TYPE_IS_NOT_VALUE_TYPE(type, paramName);

        return type;
    }

    [returns_source]
    public static Type Enum(Type type, string paramName)
    {
        if(!type.IsEnum)
            throw type_argcheck_errors.TYPE_IS_NOT_ENUMERATION(type, paramName);

        return type;
    }

    [returns_source]
    public static Type StdValue(Type type, string paramName)
    {
        // string passes, since it has its own TypeCode.
        if(!bratalio.type.IsStdValue(type))
            throw type_argcheck_errors.TYPE_IS_NOT_STD_VALUE_TYPE(type, paramName);

        return type;
    }

    [returns_source]
    public static Type Integral(Type type, string paramName)
    {
        // Uses IsIntegralNumber, so char is rejected here.
        if(!bratalio.type.IsIntegralNumber(type))
            throw type_argcheck_errors.TYPE_IS_NOT_INTEGRAL_TYPE(type, paramName);

        return type;
    }

    [returns_source]
    public static Type IntegralSignedlNumber(Type type, string paramName)
    {
        if(!bratalio.type.IsIntegralSignedNumber(type))
            throw type_argcheck_errors.TYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(type, paramName);

        return type;
    }

    [returns_source]
    public static Type IntegralUnsignedNumber(Type type, string paramName)
    {
        if(!bratalio.type.IsIntegralUnsignedNumber(type))
            throw type_argcheck_errors.TYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(type, paramName);

        return type;
    }
}
