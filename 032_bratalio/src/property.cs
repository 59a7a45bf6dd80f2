/*
 * Reflection helpers for properties: names taken from a property's accessor method, values read
 * and written by name through Type.InvokeMember, and exceptions for properties that may be set
 * only once. Accessor names are recognised by their "get_" or "set_" prefix, which is cut off to
 * leave the property name. The short value forms search public properties only, while the
 * UsingVisibilityFlags forms take the visibility flags from the caller. The
 * OnceSettableViolationError overloads return the exception for the caller to throw.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio;

public static class property
{
    /// <summary>
    /// Length of the "get_" and "set_" prefixes.
    /// </summary>
    private const int PROPERTY_METHOD_NAME_PREFIX_SIZE = 4;

    public static string GetFullName([req] MethodBase propertyMethod)
    {
        propertyMethod = arg_check.NN(propertyMethod, nameof(propertyMethod));

        var name = propertyMethod.Name;

        // The length check rejects a name that is only the prefix, such as "get_", which would
        // leave an empty property name.
        if (name.Length <= PROPERTY_METHOD_NAME_PREFIX_SIZE || !(name.StartsWith("get_") || name.StartsWith("set_")))
            throw new ArgumentException("Method is not a “get” or “set” method of a property.", nameof(propertyMethod));

        var typeName = propertyMethod.DeclaringType;
        // For "get_Count" the slice from index 4 gives "Count".
        var propertyName = name[PROPERTY_METHOD_NAME_PREFIX_SIZE..];

        return $"{typeName}.{propertyName}";
    }

    public static string ExtractNameByGetMethod([req] MethodBase getMethod)
    {
        getMethod = arg_check.NN(getMethod, nameof(getMethod));

        var name = getMethod.Name;

        if (!name.StartsWith("get_") || (name.Length <= PROPERTY_METHOD_NAME_PREFIX_SIZE))
            throw new ArgumentException("Method is not a “get”-method of a property.", nameof(getMethod));

        // A setter such as "set_Count" fails here, even though GetFullName would accept it.
        return name[PROPERTY_METHOD_NAME_PREFIX_SIZE..];
    }

    public static string ExtractNameBySetMethod([req] MethodBase setMethod)
    {
        setMethod = arg_check.NN(setMethod, nameof(setMethod));

        var name = setMethod.Name;

        if (!name.StartsWith("set_") || (name.Length <= PROPERTY_METHOD_NAME_PREFIX_SIZE))
            throw new ArgumentException("Method is not a “set”-method of a property.", nameof(setMethod));

        return name[PROPERTY_METHOD_NAME_PREFIX_SIZE..];
    }

    public static object GetStaticValue(Type type, string propertyName)
    {
        return GetStaticValueUsingVisibilityFlags(type, propertyName, BindingFlags.Public);
    }

    public static void SetStaticValue(Type type, string propertyName, object value)
    {
        SetStaticValueUsingVisibilityFlags(type, propertyName, BindingFlags.Public, value);
    }

    public static object GetInstanceValue(object obj, string propertyName)
    {
        return GetInstanceValueUsingVisibilityFlags(obj, propertyName, BindingFlags.Public);
    }

    public static void SetInstanceValue(object obj, string propertyName, object value)
    {
        SetInstanceValueUsingVisibilityFlags(obj, propertyName, BindingFlags.Public, value);
    }

    public static object GetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags)
    {
        return type.InvokeMember(propertyName, visibilityFlags | BindingFlags.Static | BindingFlags.GetProperty, null, null, args.Empty);
    }

    public static void SetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags, object value)
    {
        // The new value is the only element of InvokeMember's argument array.
        type.InvokeMember(propertyName, visibilityFlags | BindingFlags.Static | BindingFlags.SetProperty, null, null, new object[] { value });
    }

    public static object GetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags)
    {
        // The property is looked up on the object's runtime type, with obj as the target.
        return obj.GetType().InvokeMember(propertyName, visibilityFlags | BindingFlags.Instance | BindingFlags.GetProperty, null, obj, args.Empty);
    }

    public static void SetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags, object value)
    {
        obj.GetType().InvokeMember(propertyName, visibilityFlags | BindingFlags.Instance | BindingFlags.SetProperty, null, obj, new object[] { value });
    }

    public static InvalidOperationException OnceSettableViolationError(string propertyFullName)
    {
        return e_invalid_operation.New("Property must not be set more than one time: “{0}”.", propertyFullName);
    }

    public static InvalidOperationException OnceSettableViolationError(Type objectType, [CallerMemberName] string propertyName = "")
    {
        // Called from inside a property accessor, CallerMemberName supplies the property name
        // rather than the accessor's name.
        return OnceSettableViolationError(code_fmt.MemberName(objectType, str_argcheck.NE(propertyName, nameof(propertyName))));
    }

    public static InvalidOperationException OnceSettableViolationError(MethodBase property)
    {
        // Expects an accessor method, such as the one MethodBase.GetCurrentMethod returns inside a
        // setter; anything else makes GetFullName throw ArgumentException.
        return OnceSettableViolationError(GetFullName(property));
    }
}
