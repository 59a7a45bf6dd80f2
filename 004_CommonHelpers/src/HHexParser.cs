/*
 * Parses hexadecimal text into an unsigned integer type T, either one accepted by
 * HType.IsStdUnsignedNumber or UIntPtr, and can return a default for blank input. Every Parse and
 * TryParse overload funnels into ParseEx. The two TryParse overloads that hold the try blocks turn
 * an HParseValueException into a false result. ParseEx validates T, applies the optional 0x prefix
 * and length rules chosen through HHexParseOptions, then hands the digits to HValueParser with
 * hexadecimal style and invariant formatting. Options are tested with bitwise AND, so several can
 * be combined.
 */
using System;
using System.Globalization;

namespace CommonHelpers
{
    #region Class HHexParser

    public static class HHexParser
    {
        // T == byte ushort uint ulong UInt16 UInt32 UInt64 UIntPtr

        static HHexParser()
        {
            CommonHelpers_Core.Access();
        }

        public static T Parse<T>(string src)
            where T : struct
        {
            return Parse<T>(src, HHexParseOptions.None);
        }

        public static T Parse<T>(string src, T def)
            where T : struct
        {
            return Parse(src, HHexParseOptions.None, def);
        }

        public static T Parse<T>(string src
            , HHexParseOptions options)
            where T : struct
        {
            return ParseEx<T>(src, options, null);
        }

        public static T Parse<T>(string src
            , HHexParseOptions options
            , T def)
            where T : struct
        {
            return ParseEx<T>(src, options, def);
        }

        public static bool TryParse<T>
        (
            string src
            , out T dst
        )
            where T : struct
        {
            return TryParse<T>(src, HHexParseOptions.None, out dst);
        }

        public static bool TryParse<T>
        (
            string src
            , T def
            , out T dst
        )
            where T : struct
        {
            return TryParse<T>(src, HHexParseOptions.None, def, out dst);
        }

        public static bool TryParse<T>
        (
            string src
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return TryParse<T>(src, HHexParseOptions.None, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            return TryParse(src, HHexParseOptions.None, def, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , HHexParseOptions options
            , out T dst
        )
            where T : struct
        {
            HParseValueException e;
            return TryParse<T>(src, options, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , HHexParseOptions options
            , T def
            , out T dst
        )
            where T : struct
        {
            HParseValueException e;
            return TryParse<T>(src, options, def, out dst, out e);
        }

        public static bool TryParse<T>
        (
            string src
            , HHexParseOptions options
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            /// <remarks>Не проверяем аргументы, т.к. необходимо сохранить действие прикладного кода.</remarks>
            try
            {
                // Only HParseValueException is caught; other exceptions reach the caller.
                dst = Parse<T>(src, options);
            }
            catch (HParseValueException ex)
            {
                // dst falls back to default(T), which is zero for the numeric types this class
                // accepts, so a failure reports 0 alongside false.
                dst = default;
                e = ex;
                return false;
            }
            e = null;
            return true;
        }

        public static bool TryParse<T>
        (
            string src
            , HHexParseOptions options
            , T def
            , out T dst
            , out HParseValueException e
        )
            where T : struct
        {
            /// <remarks>Не проверяем аргументы, т.к. необходимо сохранить действие прикладного кода.</remarks>
            try
            {
                dst = Parse(src, options, def);
            }
            catch (HParseValueException ex)
            {
                dst = default;
                e = ex;
                return false;
            }
            e = null;
            return true;
        }

        public static T ParseEx<T>(string src
            , HHexParseOptions options
            , T? def)
            where T : struct
        {
            Type tType = typeof (T);
            // The type gate runs before the text is looked at, so an unsupported T such as int
            // fails even for valid digits.
            if (!HType.IsStdUnsignedNumber(tType)
                && tType != typeof (UIntPtr))
            {
                throw HGenericTypeExceptionCreator.Create
                (
                    "Hexadecimal parse is supported only for following types: \"{0}\", \"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\", \"{7}\"."
                    , typeof (byte), typeof (ushort), typeof (uint), typeof (ulong)
                    , typeof (ushort), typeof (uint), typeof (ulong), typeof (UIntPtr)
                );
            }
            // UIntPtr is parsed as ulong or uint depending on the platform width reported by
            // HPlatform, with def converted the same way and the result wrapped back into UIntPtr,
            // so the rest of the method only sees fixed-width types.
            if (tType == typeof (UIntPtr))
                return (T) (Object) (!HPlatform.Is32BitPlatform
                    ? new UIntPtr(ParseEx<ulong>(src, options, def != null ? new ulong?(((UIntPtr) (Object) def.Value).ToUInt64()) : null))
                    : new UIntPtr(ParseEx<uint>(src, options, def != null ? new uint?(((UIntPtr) (Object) def.Value).ToUInt32()) : null))
                );

            #region src == null

            HArgChecking.VerifyNotNull(src);
            src = src.Trim();
            // Blank text returns def only when one is given; without def it goes on and is
            // rejected by the empty-length check below, or earlier by RequirePrefix.
            if (src == "" && def != null)
                return def.Value;

            #endregion

            // The prefix test ignores case, so both "0X1F" and "0x1f" are recognized.
            if (src.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                #region Prefix required

                // Either AllowPrefix or RequirePrefix permits the prefix; with neither set, "0x1F"
                // fails while "1F" would pass.
                if ((options & (HHexParseOptions.AllowPrefix | HHexParseOptions.RequirePrefix)) == 0)
                    throw new HParseValueException("Hexadecimal prefix is not allowed.");

                #endregion

                src = src.Remove(0, 2);
                // After stripping, an empty remainder ("0x") or a doubled prefix ("0x0x1F") is
                // rejected.
                if (src == "" || src.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    throw new HParseValueException("Incorrect hexadecimal number.");
            }

            #region No prefix required

            else if ((options & HHexParseOptions.RequirePrefix) != 0)
                throw new HParseValueException("Hexadecimal prefix is required.");

            #endregion

            #region Checks for string length

            // Length is measured on trimmed text, so "0x 1F" counts 2 digits even though the
            // string passed on still has its leading space.
            int tStrLength = src.Trim().Length;
            if (tStrLength == 0)
                throw new HParseValueException("Value string is empty.");
            // Which lengths count as regular is decided by HBinExp.IsRegular.
            if ((options & HHexParseOptions.RequireRegularLength) != 0
                && !HBinExp.IsRegular(tStrLength))
                throw new HParseValueException("Regular string length is required for hexadecimal number.");
            // Full length means exactly two digits per byte of T: byte 2, ushort 4, uint 8, ulong
            // 16, so a uint needs "000000FF" and "FF" fails.
            if ((options & HHexParseOptions.RequireFullLength) != 0 &&
                (
                    tType == typeof (byte) && tStrLength != 2
                    || HOps.IsOneOf(tType, typeof (ushort), typeof (ushort)) && tStrLength != 4
                    || HOps.IsOneOf(tType, typeof (uint), typeof (uint)) && tStrLength != 8
                    || HOps.IsOneOf(tType, typeof (ulong), typeof (ulong)) && tStrLength != 16
                    || tType == typeof (UIntPtr) && tStrLength != UIntPtr.Size * 2
                )
            )
                throw new HParseValueException("Full string length value is required for hexadecimal number to parse it.");

            #endregion

            // def is forwarded too, though blank input with a default has already returned above.
            return HValueParser.ParseEx<T>
            (
                src
                , new object[]
                {
                    NumberStyles.HexNumber
                    , NumberFormatInfo.InvariantInfo
                }
                , def
            );
        }
    }

    #endregion
}
