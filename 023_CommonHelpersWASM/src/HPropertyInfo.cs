/*
 * Reflection helpers for properties. Two methods recover a property name from its accessor method,
 * and others get or set static or instance property values by name, with BindingFlags variants
 * like those in HFieldInfo.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Reflection;
    using HArrays;
    using HStacking;

    public static class HPropertyInfo
    {
        public static string ExtractNameByGetMethod(MethodBase getMethod) { /*sc*/
            // Strips a leading "get_", compared ordinally. "get_Count" becomes "Count", while
            // "Get_Count" or a plain "Count" is returned unchanged. Substring(4) skips exactly the
            // four prefix characters. A null getMethod throws NullReferenceException.
            return getMethod.Name.StartsWith("get_", StringComparison.Ordinal) ? getMethod.Name.Substring(4) : getMethod.Name;
        } /*fc*/

        public static string ExtractNameBySetMethod(MethodBase setMethod) { /*sc*/
            throw null;
        } /*fc*/

        public static object GetStaticValue(Type type, string propertyName) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetStaticValue(Type type, string propertyName, object value) { /*sc*/
            throw null;
        } /*fc*/

        public static object GetInstanceValue(object obj, string propertyName) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetInstanceValue(object obj, string propertyName, object value) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// The UsingVisibilityFlags variants take a caller-supplied BindingFlags in place of the
        /// defaults used by the four plainer methods.
        /// </summary>
        public static object GetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetStaticValueUsingVisibilityFlags(Type type, string propertyName, BindingFlags visibilityFlags, object value) { /*sc*/
            throw null;
        } /*fc*/

        public static object GetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetInstanceValueUsingVisibilityFlags(object obj, string propertyName, BindingFlags visibilityFlags, object value) { /*sc*/
            throw null;
        } /*fc*/
    }
}
