/*
 * Reads and writes fields by name through Type.InvokeMember. The short forms search public fields
 * only. The UsingVisibilityFlags forms take the visibility flags from the caller, for example
 * BindingFlags.NonPublic, and add Static or Instance and the get or set action themselves. Static
 * forms pass a null target, and instance forms look the field up on the object's runtime type.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace bratalio;

public static class field
{
    public static object GetStaticValue(Type type, string fieldName)
    {
        return GetStaticValueUsingVisibilityFlags(type, fieldName, BindingFlags.Public);
    }

    public static void SetStaticValue(Type type, string fieldName, object value)
    {
        SetStaticValueUsingVisibilityFlags(type, fieldName, BindingFlags.Public, value);
    }

    public static object GetInstanceValue(object obj, string fieldName)
    {
        return GetInstanceValueUsingVisibilityFlags(obj, fieldName, BindingFlags.Public);
    }

    public static void SetInstanceValue(object obj, string fieldName, object value)
    {
        SetInstanceValueUsingVisibilityFlags(obj, fieldName, BindingFlags.Public, value);
    }

    public static object GetStaticValueUsingVisibilityFlags(Type type, string fieldName, BindingFlags visibilityFlags)
    {
        return type.InvokeMember(fieldName, visibilityFlags | BindingFlags.Static | BindingFlags.GetField, null, null, args.Empty);
    }

    public static void SetStaticValueUsingVisibilityFlags(Type type, string fieldName, BindingFlags visibilityFlags, object value)
    {
        // The new value travels as the single element of InvokeMember's argument array.
        type.InvokeMember(fieldName, visibilityFlags | BindingFlags.Static | BindingFlags.SetField, null, null, new object[] { value });
    }

    public static object GetInstanceValueUsingVisibilityFlags(object obj, string fieldName, BindingFlags visibilityFlags)
    {
        // Because the lookup uses obj.GetType(), a public field declared only on a class derived
        // from the variable's declared type is still found.
        return obj.GetType().InvokeMember(fieldName, visibilityFlags | BindingFlags.Instance | BindingFlags.GetField, null, obj, args.Empty);
    }

    public static void SetInstanceValueUsingVisibilityFlags(object obj, string fieldName, BindingFlags visibilityFlags, object value)
    {
        obj.GetType().InvokeMember(fieldName, visibilityFlags | BindingFlags.Instance | BindingFlags.SetField, null, obj, new object[] { value });
    }
}
