/*
 * Reflection access to fields by name. Static fields are addressed through a Type and instance
 * fields through an object, each with a get and a set. A second set of four variants takes an
 * explicit BindingFlags value for the lookup.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Reflection;
    using HArrays;
    using HStacking;

    public static class HFieldInfo
    {
        public static object GetStaticValue(Type type, string fieldName) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetStaticValue(Type type, string fieldName, object value) { /*sc*/
            throw null;
        } /*fc*/

        public static object GetInstanceValue(object obj, string fieldName) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetInstanceValue(object obj, string fieldName, object value) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// The UsingVisibilityFlags variants take a caller-supplied BindingFlags, where the other
        /// four take none.
        /// </summary>
        public static object GetStaticValueUsingVisibilityFlags(Type type, string fieldName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetStaticValueUsingVisibilityFlags(Type type, string fieldName, BindingFlags visibilityFlags, object value) { /*sc*/
            throw null;
        } /*fc*/

        public static object GetInstanceValueUsingVisibilityFlags(object obj, string fieldName, BindingFlags visibilityFlags) { /*sc*/
            throw null;
        } /*fc*/

        public static void SetInstanceValueUsingVisibilityFlags(object obj, string fieldName, BindingFlags visibilityFlags, object value) { /*sc*/
            throw null;
        } /*fc*/
    }
}
