/*
 * Reflection helpers over Type: comparing types and values against comparand types, checking
 * interface implementation, creating instances, reading attributes, and classifying a Type as
 * standard value, integral, signed or unsigned number, or nullable. Most checks come as a Type
 * overload and a generic overload, and instance creation also has BindingFlags variants.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Configuration.Assemblies;
    using System.Reflection;
    using CommonHelpers.WASM;
    using HArrays;
    using HEscapingExceptions;
    using HStacking;

    public static class HType
    {
        /// <summary>
        /// The generic form takes the comparand as a type argument. IsTypeOf(Type, Type) takes it
        /// at run time.
        /// </summary>
        public static bool IsTypeOf<TComparand>(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsTypeOf(Type type, Type comparandType) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsValueOf(object value, Type comparandType) { /*sc*/
            throw null;
        } /*fc*/


        public static bool ImplementsInterface(Type type, Type interfaceType) { /*sc*/
            throw null;
        } /*fc*/

        public static bool ImplementsInterface<I>(Type type) { /*sc*/
            throw null;
        }/*fc*/



        /// <summary>
        /// comparandTypes is a params array, so callers may list any number of types, or pass an
        /// array directly.
        /// </summary>
        public static bool IsOneOf(Type type, params Type[] comparandTypes) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Since T appears only as a type argument, it must be given explicitly. A call without it
        /// binds to IsOneOf(Type, params Type[]) instead.
        /// </summary>
        public static bool IsOneOf<T>(params Type[] comparandTypes) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsValueOneOf(object value, params Type[] comparandTypes) { /*sc*/
            throw null;
        } /*fc*/



        /// <summary>
        /// Given only a Type, C# selects this overload over the params one, because the candidate
        /// applicable without params expansion wins.
        /// </summary>
        public static object CreateInstance(Type type) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// parameters is marked HOptional and is a params array, so both an explicit array and a
        /// list of loose arguments bind here.
        /// </summary>
        public static object CreateInstance(Type type, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        public static T CreateInstance<T>() { /*sc*/
            throw null;
        }/*fc*/

        public static T CreateInstance<T>([HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Takes the BindingFlags from the caller, where CreateInstance takes none.
        /// </summary>
        public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/
        
        public static object CreateInstanceUsingVisibilityFlags(Type type, BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/
        
        public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static T CreateInstanceUsingVisibilityFlags<T>(BindingFlags visibilityFlags, [HOptional] params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/
        
        
        /// <summary>
        /// The Type and generic forms mirror the attribute helpers in HMethodInfo and HAssembly,
        /// here applied to a Type.
        /// </summary>
        public static Attribute GetAttribute(Type type, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/

        public static TAttribute GetAttribute<TAttribute>(Type type) where TAttribute : Attribute { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsMarkedWithAttribute(Type type, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/


        public static bool IsStdValue(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsIntegral(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsIntegralNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsIntegralSignedNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsIntegralUnsignedNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsStdNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsStdSignedNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsStdUnsignedNumber(Type type) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// The other classification methods here likewise take a Type rather than a value.
        /// </summary>
        public static bool IsNullable(Type type) { /*sc*/
            throw null;
        } /*fc*/
    }
}
