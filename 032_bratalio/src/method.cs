/*
 * Reflection helpers for methods: a full name made of declaring type and method name,
 * single-attribute lookup, invocation of static or instance methods by name, and exceptions for
 * methods that may run only once. The invocation overloads funnel into the two
 * UsingVisibilityFlags forms that call Type.InvokeMember, after resolving a type name to a Type
 * where needed; the short forms search public members only. A null argument array is replaced with
 * bratalio.args.Empty at each step. The OnceInvocableViolationError overloads return the exception
 * for the caller to throw, and all of them end in the string form.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;

namespace bratalio;

public static class method
{
    public static string GetFullName([req] MethodBase method)
    {
        method = arg_check.NN(method, nameof(method));

        // DeclaringType is formatted through its ToString, which gives the namespace-qualified
        // type name, e.g. "bratalio.method.GetFullName".
        return $"{method.DeclaringType}.{method.Name}";
    }

    public static Attribute GetAttribute([req] MethodBase method, Type attributeType)
    {
        method = arg_check.NN(method, nameof(method));

        // Rejects an attributeType that is neither Attribute nor derived from it before the
        // lookup.
        type_argcheck.TypeOf<Attribute>(attributeType, nameof(attributeType));

        // inherit is false, so an attribute placed only on an overridden base method is not seen.
        var attributes = (Attribute[])method.GetCustomAttributes(attributeType, false);

        switch (attributes.Length)
        {
            case 0:
                return null;

            case 1:
                return attributes[0];

            default:
                // Two or more instances, possible only for an attribute that allows multiple use,
                // are an error instead of a silent pick.
                throw e_unexpected.New
                (
                  "Multiple attribute of type “{0}” on method “{1}”.", attributeType, GetFullName(method)
                );
        }
    }

    public static TAttribute GetAttribute<TAttribute>([req] MethodBase method) where TAttribute : Attribute
    {
        // A missing attribute comes back as null, which the cast passes through.
        return (TAttribute)GetAttribute(method, typeof(TAttribute));
    }

    public static bool IsMarkedWithAttribute([req] MethodBase method, Type attributeType)
    {
        return GetAttribute(method, attributeType) is not null;
    }

    public static object InvokeStaticMethod(Type type, string methodName)
    {
        // The null literal binds as the params array itself and is swapped for the empty array
        // further down.
        return InvokeStaticMethod(type, methodName, null);
    }

    public static object InvokeStaticMethod(Type type, string methodName, params object[] args)
    {
        return InvokeStaticMethodUsingVisibilityFlags(type, methodName, BindingFlags.Public, args ?? bratalio.args.Empty);
    }

    public static object InvokeInstanceMethod(object obj, string methodName)
    {
        return InvokeInstanceMethod(obj, methodName, null);
    }

    public static object InvokeInstanceMethod(object obj, string methodName, params object[] args)
    {
        return InvokeInstanceMethodUsingVisibilityFlags(obj, methodName, BindingFlags.Public, args ?? bratalio.args.Empty);
    }

    public static object InvokeStaticMethod(string typeName, string methodName)
    {
        return InvokeStaticMethod(typeName, methodName, null);
    }

    public static object InvokeStaticMethod(string typeName, string methodName, params object[] args)
    {
        return InvokeStaticMethodUsingVisibilityFlags(typeName, methodName, BindingFlags.Public, args ?? bratalio.args.Empty);
    }

    public static object InvokeStaticMethod(Assembly assembly, string typeName, string methodName)
    {
        return InvokeStaticMethod(assembly, typeName, methodName, null);
    }

    public static object InvokeStaticMethod(Assembly assembly, string typeName, string methodName, params object[] args)
    {
        return InvokeStaticMethodUsingVisibilityFlags(assembly, typeName, methodName, BindingFlags.Public, args ?? bratalio.args.Empty);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(Type type, string methodName, BindingFlags visibilityFlags)
    {
        return InvokeStaticMethodUsingVisibilityFlags(type, methodName, visibilityFlags, null);
    }

    public static object InvokeInstanceMethodUsingVisibilityFlags(object obj, string methodName, BindingFlags visibilityFlags)
    {
        return InvokeInstanceMethodUsingVisibilityFlags(obj, methodName, visibilityFlags, null);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(Type type, string methodName, BindingFlags visibilityFlags, params object[] args)
    {
        return type.InvokeMember(methodName, visibilityFlags | BindingFlags.InvokeMethod | BindingFlags.Static, null, null, args ?? bratalio.args.Empty);
    }

    public static object InvokeInstanceMethodUsingVisibilityFlags(object obj, string methodName, BindingFlags visibilityFlags, params object[] args)
    {
        // Instance methods are looked up on the object's runtime type, and obj is passed as the
        // invocation target.
        return obj.GetType().InvokeMember(methodName, visibilityFlags | BindingFlags.InvokeMethod | BindingFlags.Instance, null, obj, args ?? bratalio.args.Empty);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(string typeName, string methodName, BindingFlags visibilityFlags)
    {
        return InvokeStaticMethodUsingVisibilityFlags(typeName, methodName, visibilityFlags, null);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(string typeName, string methodName, BindingFlags visibilityFlags, params object[] args)
    {
        // Type.GetType with throwOnError true throws when the name can't be resolved; a name
        // without an assembly part is searched for in this library's assembly and the core library
        // only.
        return InvokeStaticMethodUsingVisibilityFlags(Type.GetType(typeName, true).NN(), methodName, visibilityFlags, args ?? bratalio.args.Empty);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(Assembly assembly, string typeName, string methodName, BindingFlags visibilityFlags)
    {
        return InvokeStaticMethodUsingVisibilityFlags(assembly, typeName, methodName, visibilityFlags, null);
    }

    public static object InvokeStaticMethodUsingVisibilityFlags(Assembly assembly, string typeName, string methodName, BindingFlags visibilityFlags, params object[] args)
    {
        // Here the type is looked up in the given assembly, again throwing when it is absent.
        return InvokeStaticMethodUsingVisibilityFlags(assembly.GetType(typeName, true).NN(), methodName, visibilityFlags, args ?? bratalio.args.Empty);
    }

    public static InvalidOperationException OnceInvocableViolationError(string methodFullName)
    {
        return e_invalid_operation.New("Method must not be called more than one time: “{0}”.", methodFullName);
    }

    public static InvalidOperationException OnceInvocableViolationError(Type objectType, [CallerMemberName] string methodName = "")
    {
        // CallerMemberName fills methodName with the calling member's name when the caller leaves
        // it out.
        return OnceInvocableViolationError(code_fmt.MemberName(objectType, str_argcheck.NE(methodName, nameof(methodName))));
    }

    public static InvalidOperationException OnceInvocableViolationError(MethodBase method)
    {
        return OnceInvocableViolationError(GetFullName(method));
    }
}
