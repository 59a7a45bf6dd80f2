/*
 * Turns strings into standard value types by calling the target type's own static method named
 * Parse. The Parse, TryParse, Invariant and Ex overloads only build an optional argument list (a
 * provider, CultureInfo.InvariantCulture or caller-supplied extras) and an optional default, and
 * all of them end in the six-argument TryParseEx. That method trims, substitutes the default for
 * empty input, invokes Parse and maps a FormatException or OverflowException from it into
 * XHParseValueException; the throwing overloads rethrow that exception through ParseEx.
 */
using System;
using System.Globalization;
using System.Reflection;

namespace LorvoZo
{
    public static class XHValueParser
    {
        public static T Parse<T>(String src)
            where T : struct
        {
            // The cast to Object[] picks the extras overload, because a bare null would match both
            // the IFormatProvider and the Object[] overloads and be ambiguous.
            return Parse<T>(src, (Object[])null);
        }

        public static T Parse<T>(String src, T def)
            where T : struct
        {
            return Parse(src, (Object[])null, def);
        }

        public static T Parse<T>(String src, IFormatProvider provider)
            where T : struct
        {
            // The argument list then holds src and the provider, which matches T's Parse(String,
            // IFormatProvider).
            return Parse<T>(src, new Object[] { provider });
        }

        public static T Parse<T>(String src, IFormatProvider provider, T def)
            where T : struct
        {
            return Parse(src, new Object[] { provider }, def);
        }

        /// <summary>
        /// additionalParams follow src as arguments to T's Parse; null means src is the only
        /// argument, so T's Parse(String) runs with its current-culture defaults.
        /// </summary>
        public static T Parse<T>(String src,
            [XHOptional] Object[] additionalParams)
            where T : struct
        {
            return ParseEx<T>(src, additionalParams, null);
        }

        public static T Parse<T>(String src, [XHOptional] Object[] additionalParams, T def)
            where T : struct
        {
            return ParseEx<T>(src, additionalParams, def);
        }

        /// <summary>
        /// The invariant culture is passed as the one argument and so selects
        /// Parse(String, IFormatProvider) with an invariant provider.
        /// </summary>
        public static T ParseInvariant<T>(String src)
            where T : struct
        {
            return Parse<T>(src, new Object[] { CultureInfo.InvariantCulture });
        }

        public static T ParseInvariant<T>(String src, T def)
            where T : struct
        {
            return Parse(src, new Object[] { CultureInfo.InvariantCulture }, def);
        }

        public static T ParseWithProviderEx<T>(String src, IFormatProvider provider, T? def)
            where T : struct
        {
            return ParseEx<T>(src, new Object[] { provider }, def);
        }

        public static T ParseWithParamsEx<T>(String src,
            [XHOptional] Object[] additionalParams, T? def)
            where T : struct
        {
            return ParseEx(src, additionalParams, def);
        }

        public static T ParseInvariantEx<T>(String src, T? def)
            where T : struct
        {
            // The Ex forms take T?, so null means no default, while a value is returned for empty
            // input.
            return ParseEx<T>(src, new Object[] { CultureInfo.InvariantCulture }, def);
        }

        /// <summary>
        /// Throwing counterpart of TryParseEx that every Parse overload reaches; outside callers
        /// get here through ParseWithParamsEx and the other Ex wrappers.
        /// </summary>
        internal static T ParseEx<T>(
            String src, [XHOptional] Object[] additionalParams, T? def)
            where T : struct
        {
            // TryParseEx sets e on every false return, so the throw always has an exception to
            // throw.
            T dst;
            XHParseValueException e;
            if (!TryParseEx(src, additionalParams, def, out dst, out e))
                throw e;
            return dst;
        }

        public static Boolean TryParse<T>(String src,
            [XHOptional] Object[] additionalParams, out T dst)
            where T : struct
        {
            // A null default means empty input is a failure rather than a value.
            return TryParseEx<T>(src, additionalParams, null, out dst);
        }

        public static Boolean TryParse<T>(String src,
            [XHOptional] Object[] additionalParams, T def, out T dst)
            where T : struct
        {
            return TryParseEx(src, additionalParams, def, out dst);
        }

        public static Boolean TryParse<T>(String src, out T dst)
            where T : struct
        {
            return TryParse(src, (Object[])null, out dst);
        }

        public static Boolean TryParse<T>(String src, T def, out T dst)
            where T : struct
        {
            return TryParse(src, (Object[])null, def, out dst);
        }

        public static Boolean TryParse<T>(String src, IFormatProvider provider, out T dst)
            where T : struct
        {
            return TryParse(src, new Object[] { provider }, out dst);
        }

        public static Boolean TryParse<T>(String src, IFormatProvider provider, T def, out T dst)
            where T : struct
        {
            return TryParse(src, new Object[] { provider }, def, out dst);
        }

        public static Boolean TryParseInvariant<T>(String src, out T dst)
            where T : struct
        {
            return TryParse(src, new Object[] { CultureInfo.InvariantCulture }, out dst);
        }

        public static Boolean TryParseInvariant<T>(String src, T def, out T dst)
            where T : struct
        {
            return TryParse(src, new Object[] { CultureInfo.InvariantCulture }, def, out dst);
        }

        /// <summary>
        /// Discards the exception detail; the TryParse overloads without an out e parameter use it.
        /// </summary>
        internal static Boolean TryParseEx<T>(String src, [XHOptional] Object[] additionalParams,
            T? def, out T dst)
            where T : struct
        {
            XHParseValueException e;
            return TryParseEx(src, additionalParams, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, (Object[])null, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, (Object[])null, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, IFormatProvider provider,
            out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, new Object[] { provider }, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, IFormatProvider provider,
            T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, new Object[] { provider }, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, [XHOptional] Object[] additionalParams,
            out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParseEx<T>(src, additionalParams, null, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, [XHOptional] Object[] additionalParams,
            T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParseEx(src, additionalParams, def, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, new Object[] { CultureInfo.InvariantCulture }, out dst, out e);
        }

        public static Boolean TryParseInvariant<T>(String src, T def, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, new Object[] { CultureInfo.InvariantCulture }, def, out dst, out e);
        }

        public static Boolean TryParseWithProviderEx<T>(String src, IFormatProvider provider,
            T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParseEx(src, new Object[] { provider }, def, out dst, out e);
        }

        /// <summary>
        /// Entry point for callers such as XHNumParser that build their own argument arrays; a null
        /// array leaves src as the only argument.
        /// </summary>
        public static Boolean TryParseWithParamsEx<T>(String src, [XHOptional] Object[] additionalParams,
            T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParseEx(src, additionalParams, def, out dst, out e);
        }

        public static Boolean TryParseInvariantEx<T>(String src, T? def, out T dst,
            out XHParseValueException e)
            where T : struct
        {
            return TryParseEx(src, new Object[] { CultureInfo.InvariantCulture }, def, out dst, out e);
        }

        internal static Boolean TryParseEx<T>(String src, [XHOptional] Object[] additionalParams,
            T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            // src is checked here and also placed first in the argument list, followed by
            // additionalParams or nothing when that is null, so the list passed on holds the
            // untrimmed string.
            return TryParseEx(src, "Parse", XHArray.Concatenate<Object>(
                new Object[] { src }, additionalParams ?? new Object[0]), def, out dst, out e);
        }

        internal static Boolean TryParseEx<T>(
            String src, String parseMethodName, Object[] parameters, T? def, out T dst, out XHParseValueException e)
            where T : struct
        {
            var type = typeof(T);
            XHGenericTypeChecking.VerifyStdValueType(type);
            XHArgChecking.VerifyNotNull(src);
            // Trimming only decides the empty case below; the argument list already holds the
            // original text, so " 7 " reaches Parse unchanged and Parse's own whitespace rules
            // apply.
            src = src.Trim();

            // Example: "   " with a default of 5 returns true with 5; without a default it returns
            // false with the empty-string message, and Parse is never called.
            if (src == "")
                if (def.HasValue)
                {
                    dst = def.Value;
                    e = null;
                    return true;
                }
                else
                {
                    dst = default(T);
                    e = new XHParseValueException("Value string is empty.");
                    return false;
                }

            try
            {
                // The method is looked up by name on T with parameters as its arguments, and the
                // cast to T unboxes the returned value.
                dst = (T)XHMethodInfo.InvokeStaticMethod(type, parseMethodName, parameters);
            }
            catch (TargetInvocationException error)
            {
                // Only TargetInvocationException is caught, and the invoked method's failure is
                // its inner exception; a wrapper without one is rethrown unchanged.
                var exception = error.InnerException;
                if (exception == null) throw;
                // Inner exceptions other than format and overflow errors, such as
                // ArgumentNullException, are rethrown unwrapped rather than reported as parse
                // failures.
                if (!(exception is FormatException) && !(exception is OverflowException))
                    throw exception;
                dst = default(T);
                // Example: parsing "40000" as Int16 overflows and comes back as false, with dst 0
                // and the OverflowException's message in e.
                e = new XHParseValueException(exception.Message);
                return false;
            }
            e = null;
            return true;
        }

        static XHValueParser()
        {
            LorvoZo_Core.Access();
        }
    }
}
