/*
 * Enum helpers: checking for FlagsAttribute, naming values, listing values and names, and parsing
 * text. Parsing comes as three parallel families of eight overloads each: Parse returns the value,
 * TryParse reports success through bool with an out value, and a second TryParse family also
 * returns an error string. In every family the overloads combine an optional char? separator,
 * optional HEnumParsingOptions and an optional default in all eight ways.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Collections.Concurrent;
    using HArrays;
    using HText;
    using HStacking;

    public static class HEnum
    {/*a*/

        public static bool IsFlagsEnumeration(Type type) { /*sc*/
            // True only for enum types that declare FlagsAttribute. Passing false for inherit
            // changes nothing here, since enum types are sealed. A null type throws
            // NullReferenceException when IsEnum is read.
            return type.IsEnum && type.IsDefined(typeof(FlagsAttribute), false);
        } /*fc*/
                

        public static string FullValueName(Enum value) { /*sc*/
            throw null;
        } /*fc*/

        public static int ValueCountOf<T>() { /*sc*/
            throw null;
        } /*fc*/

        public static string GetNameOf<EnumType>(EnumType value) { /*sc*/
            // EnumType has no constraint, so Enum.GetName throws ArgumentException when it is not
            // an enum type. The boxed value is looked up among the declared constants, and a value
            // with no constant of its own yields null. Example: with [Flags] A = 1 and B = 2, A |
            // B is 3, which has no name, so the result is null.
            return Enum.GetName(typeof(EnumType), value);
        } /*fc*/

        public static EnumType[] GetValuesOf<EnumType>() { /*sc*/
            throw null;
        } /*fc*/

        public static string[] GetNamesOf<EnumType>() { /*sc*/
            throw null;
        } /*fc*/

        
        /// <summary>
        /// The struct constraint admits any value type as EnumType, not only enums, so the type
        /// argument is not checked at compile time to be an enum.
        /// </summary>
        public static EnumType Parse<EnumType>(string src) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, HEnumParsingOptions options) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, EnumType def) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, HEnumParsingOptions options, EnumType def) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, char? separator) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, char? separator, HEnumParsingOptions options) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static EnumType Parse<EnumType>(string src, char? separator, EnumType def) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// This is the only Parse overload that takes the default as EnumType?, so a caller can
        /// pass null for it. The other Parse overloads take a non-nullable default.
        /// </summary>
        public static EnumType Parse<EnumType>(string src, char? separator, HEnumParsingOptions options, EnumType? def) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/
        
        
        /// <summary>
        /// TryParse repeats the same eight combinations of separator, options and default. It
        /// returns bool and delivers the result through out dst, which C# requires to be assigned
        /// before each return.
        /// </summary>
        public static bool TryParse<EnumType>(string src, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, HEnumParsingOptions options, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, EnumType def, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, HEnumParsingOptions options, EnumType def, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, HEnumParsingOptions options, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, EnumType def, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, HEnumParsingOptions options, EnumType def, out EnumType dst) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/



        /// <summary>
        /// These eight overloads repeat the grid once more, with an extra out string err after dst.
        /// Every caller must therefore receive an error string along with the value.
        /// </summary>
        public static bool TryParse<EnumType>(string src, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, HEnumParsingOptions options, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, EnumType def, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, HEnumParsingOptions options, EnumType def, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, HEnumParsingOptions options, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, EnumType def, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/

        public static bool TryParse<EnumType>(string src, char? separator, HEnumParsingOptions options, EnumType def, out EnumType dst, out string err) where EnumType : struct { /*sc*/
            throw null;
        } /*fc*/
    }
}
