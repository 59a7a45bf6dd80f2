/*
 * Reflection helpers for methods: building a full name, reading attributes, and invoking static or
 * instance methods by name. Calls can address the target type as a Type, a type name, or an
 * assembly plus a type name. The assembly overloads resolve the Type and delegate to the Type
 * overload, which calls Type.InvokeMember. The UsingVisibilityFlags variants take an explicit
 * BindingFlags value instead.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Reflection;
    using CommonHelpers.WASM;
    using HArrays;
    using HStacking;

    public static class HMethodInfo
    {
        public static string FullName(MethodBase method) { /*sc*/
            throw null;
        } /*fc*/


        public static Attribute GetAttribute(MethodBase method, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/

        public static TAttribute GetAttribute<TAttribute>(MethodBase method) where TAttribute : Attribute { /*sc*/
            throw null;
        }/*fc*/

        public static bool IsMarkedWithAttribute(MethodBase method, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/


        /// <summary>
        /// With only a type and a name, C# picks this overload over the params one, because a
        /// candidate applicable without expanding params wins.
        /// </summary>
        public static object InvokeStaticMethod(Type type, string methodName) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethod(Type type, string methodName, [HOptional] params object[] parameters) { /*sc*/
            // Binds through Type.InvokeMember with Public, Static and InvokeMethod and no target
            // object, so only public static methods are found. The default binder picks the
            // overload from argument count and runtime argument types. The return value comes back
            // boxed, or null for a void method. Exceptions thrown by the invoked method arrive
            // wrapped in TargetInvocationException, and a missing match raises
            // MissingMethodException.
            return type.InvokeMember(methodName, BindingFlags.Public | BindingFlags.Static | BindingFlags.InvokeMethod, null, null, parameters);
        } /*fc*/

        public static object InvokeInstanceMethod(object obj, string methodName) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeInstanceMethod(object obj, string methodName, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethod(string typeName, string methodName) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// A string as the first argument selects these typeName overloads rather than the Type
        /// ones.
        /// </summary>
        public static object InvokeStaticMethod(string typeName, string methodName, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        }/*fc*/

        public static object InvokeStaticMethod(Assembly assembly, string typeName, string methodName) { /*sc*/
            // The null literal binds to the params object[] parameter as the array itself, not as
            // one null argument. As a result, InvokeMember receives no arguments and looks for a
            // parameterless method.
            return InvokeStaticMethod(assembly, typeName, methodName, null);
        } /*fc*/

        public static object InvokeStaticMethod(Assembly assembly, string typeName, string methodName, [HOptional] params object[] parameters) { /*sc*/
            // GetType with throwOnError set to true raises TypeLoadException rather than returning
            // null when typeName is absent from that assembly. The name must include the
            // namespace, with + separating nested types. A null assembly throws
            // NullReferenceException before any lookup.
            return InvokeStaticMethod(assembly.GetType(typeName, true), methodName, parameters);
        }/*fc*/

        /// <summary>
        /// Takes the BindingFlags from the caller, where the Type overload above hardcodes Public
        /// and Static.
        /// </summary>
        public static object InvokeStaticMethodUsingVisibilityFlags(Type type, string methodName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeInstanceMethodUsingVisibilityFlags(object obj, string methodName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethodUsingVisibilityFlags(Type type, string methodName, BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeInstanceMethodUsingVisibilityFlags(object obj, string methodName, BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethodUsingVisibilityFlags(string typeName, string methodName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethodUsingVisibilityFlags(string typeName, string methodName, BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethodUsingVisibilityFlags(Assembly assembly, string typeName, string methodName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static object InvokeStaticMethodUsingVisibilityFlags(Assembly assembly, string typeName, string methodName, BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/
    }
}
