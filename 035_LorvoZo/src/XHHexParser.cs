/*
 * Parses hexadecimal text into unsigned integer types. Each Parse and TryParse overload fills in
 * missing options or a missing default and reaches ParseEx, which checks the target type, handles
 * an optional "0x" prefix and the length rules chosen by XHHexParseOptions flags, then hands the
 * digits to XHValueParser with NumberStyles.HexNumber and invariant formatting. TryParse variants
 * turn XHParseValueException into a false result; exceptions of other types still propagate.
 */
using System;
using System.Globalization;

namespace LorvoZo
{
    public static class XHHexParser
    {
        public static T Parse<T>(String src)
            where T : struct
        {
            return Parse<T>(src, XHHexParseOptions.None);
        }

        public static T Parse<T>(String src, T def)
            where T : struct
        {
            return Parse<T>(src, XHHexParseOptions.None, def);
        }

        public static T Parse<T>(String src, XHHexParseOptions options)
            where T : struct
        {
            return ParseEx<T>(src, options, null);
        }

        public static T Parse<T>(String src, XHHexParseOptions options, T def)
            where T : struct
        {
            return ParseEx<T>(src, options, def);
        }

        public static Boolean TryParse<T>(String src, out T dst)
            where T : struct
        {
            return TryParse(src, XHHexParseOptions.None, out dst);
        }

        public static Boolean TryParse<T>(String src, T def, out T dst)
            where T : struct
        {
            return TryParse(src, XHHexParseOptions.None, def, out dst);
        }

        public static Boolean TryParse<T>(String src, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, XHHexParseOptions.None, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            return TryParse(src, XHHexParseOptions.None, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, XHHexParseOptions options, out T dst)
            where T : struct
        {
            XHParseValueException e;
            return TryParse(src, options, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, XHHexParseOptions options, T def, out T dst)
            where T : struct
        {
            XHParseValueException e;
            return TryParse(src, options, def, out dst, out e);
        }

        public static Boolean TryParse<T>(String src, XHHexParseOptions options, out T dst, out XHParseValueException e)
            where T : struct
        {
            try
            {
                dst = Parse<T>(src, options);
            }
            catch (XHParseValueException error)
            {
                // dst is default(T), i.e. zero, on failure even when a default was supplied, since
                // the default stands in only for empty input.
                dst = default(T);
                e = error;
                return false;
            }
            e = null;
            return true;
        }

        public static Boolean TryParse<T>(String src, XHHexParseOptions options, T def, out T dst, out XHParseValueException e)
            where T : struct
        {
            try
            {
                dst = Parse(src, options, def);
            }
            catch (XHParseValueException error)
            {
                dst = default(T);
                e = error;
                return false;
            }
            e = null;
            return true;
        }

        /// <summary>
        /// def is returned only when the trimmed input is empty; a bare "0x" still throws, because
        /// the prefix is stripped after that check.
        /// </summary>
        public static T ParseEx<T>(String src, XHHexParseOptions options, T? def)
            where T : struct
        {
            var type = typeof(T);
            if (!XHType.IsStdUnsignedNumber(type) && type != typeof(UIntPtr))
                throw XHGenericTypeExceptionCreator.Create(
                    "Hexadecimal parse is supported only for following types: "
                    + @"""{0}"", ""{1}"", ""{2}"", ""{3}"", ""{4}"", ""{5}"", ""{6}"", ""{7}"".",
                    typeof(Byte), typeof(UInt16), typeof(UInt32), typeof(UInt64),
                    typeof(UInt16), typeof(UInt32), typeof(UInt64), typeof(UIntPtr));

            // UIntPtr is parsed as UInt32 on a 32-bit platform and as UInt64 otherwise, with def
            // converted the same way, so the prefix and length rules below apply at that width,
            // e.g. RequireFullLength needs 16 digits on a 64-bit platform.
            if (type == typeof(UIntPtr))
            {
                var ptrResult = !XHPlatform.Is32BitPlatform
                    ? ParseEx<UInt64>(src, options, def.HasValue ? ((UIntPtr)(Object)def.Value).ToUInt64() : default(UInt64?))
                    : ParseEx<UInt32>(src, options, def.HasValue ? ((UIntPtr)(Object)def.Value).ToUInt32() : default(UInt32?));
                return (T)(Object)new UIntPtr(ptrResult);
            }

            XHArgChecking.VerifyNotNull(src);
            src = src.Trim();
            // The default is checked before prefix handling, so "" with a default returns it,
            // while "" without one goes on to the prefix-required and empty-string checks.
            if (src == "" && def.HasValue) return def.Value;

            // Example: "0X1f" with AllowPrefix matches case-insensitively, loses two characters
            // and continues as "1f"; with neither AllowPrefix nor RequirePrefix set it throws.
            if (src.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                if ((options & (XHHexParseOptions.AllowPrefix | XHHexParseOptions.RequirePrefix)) == 0)
                    throw new XHParseValueException("Hexadecimal prefix is not allowed.");
                src = src.Remove(0, 2);
                // Rejects a prefix with no digits after it and a doubled prefix such as "0x0x1".
                if (src == "" || src.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    throw new XHParseValueException("Incorrect hexadecimal number.");
            }
            else if ((options & XHHexParseOptions.RequirePrefix) != 0)
                throw new XHParseValueException("Hexadecimal prefix is required.");

            // Length is measured on the trimmed digits, so whitespace between the prefix and the
            // digits, as in "0x 1F", does not count toward the length rules.
            var length = src.Trim().Length;

            if (length == 0)
                throw new XHParseValueException(
                    "Value string is empty.");

            // Digit counts 1, 2, 4, 8 and 16 pass XHBinExp.IsRegular while 3 or 6 fail; a count of
            // zero has already been rejected above.
            if ((options & XHHexParseOptions.RequireRegularLength) != 0
                && !XHBinExp.IsRegular(length))
                throw new XHParseValueException(
                    "Regular string length is required for hexadecimal number.");

            // Full length means two digits per byte of the target, e.g. UInt32 needs exactly eight
            // digits such as "0000001F", so leading zeros are required.
            if ((options & XHHexParseOptions.RequireFullLength) != 0
                && !((type == typeof(Byte) && length == 2)
                    || (XHOps.IsOneOf(type, typeof(UInt16), typeof(UInt16)) && length == 4)
                    || (XHOps.IsOneOf(type, typeof(UInt32), typeof(UInt32)) && length == 8)
                    || (XHOps.IsOneOf(type, typeof(UInt64), typeof(UInt64)) && length == 16)
                    || (type == typeof(UIntPtr) && length == UIntPtr.Size * 2)))
                throw new XHParseValueException(
                    "Full string length value is required for hexadecimal number to parse it.");

            // NumberStyles.HexNumber does not accept a "0x" prefix, which is why it was removed
            // above; the digits are non-empty by now, so the forwarded default cannot take effect
            // inside XHValueParser.
            return XHValueParser.ParseEx(
                src, new Object[] {
                    NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo
                }, def);
        }

        static XHHexParser()
        {
            LorvoZo_Core.Access();
        }
    }
}
