/*
 * Builds the ArgumentException objects that type_argcheck throws, one factory per failed rule.
 * Each returns the exception rather than throwing it and places the type in the message through
 * its ToString. Each also passes paramName, so the exception's ParamName names the offending
 * argument.
 */
using System;
using System.Security;

namespace bratalio;

public static class type_argcheck_errors
{
    public static ArgumentException TYPE_IS_NOT(Type comparandType, string paramName)
    {
        // Names only the expected type; the type that failed is not included.
        return new ArgumentException($"Type is not “{comparandType}” type.", paramName);
    }

    public static ArgumentException VALUE_IS_NOT_OF(Type type, string paramName)
    {
        // Like TYPE_IS_NOT, the message carries the expected type, not the value.
        return new ArgumentException($"Value is not of “{type}” type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_REFERENCE_TYPE(Type type, string paramName)
    {
        // Used by type_argcheck.ByRef when Type.IsByRef is false.
        return new ArgumentException($"Type “{type}” is not reference type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_VALUE_TYPE(Type type, string paramName)
    {
        return new ArgumentException($"Type “{type}” is not value type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_ENUMERATION(Type type, string paramName)
    {
        return new ArgumentException($"Type “{type}” is not enumeration.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_STD_VALUE_TYPE(Type type, string paramName)
    {
        // Used when type.IsStdValue is false, that is, when the TypeCode is Object.
        return new ArgumentException($"Type “{type}” is not standard value type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_INTEGRAL_TYPE(Type type, string paramName)
    {
        return new ArgumentException($"Type “{type}” is not integral type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_INTEGRAL_SIGNED_NUMBER_TYPE(Type type, string paramName)
    {
        return new ArgumentException($"Type “{type}” is not integral signed number type.", paramName);
    }

    public static ArgumentException TYPE_IS_NOT_INTEGRAL_UNSIGNED_NUMBER_TYPE(Type type, string paramName)
    {
        return new ArgumentException($"Type “{type}” is not integral unsigned number type.", paramName);
    }
}
