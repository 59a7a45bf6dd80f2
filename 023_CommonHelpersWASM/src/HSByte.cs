/*
 * Formats and parses 8-bit signed integers in the same way as the wider signed helpers.
 * ToFixedWidthStr and ToFixedWidthStrEx left-align invariant digits with trailing padding, while
 * ToDigitalStr right-aligns them behind a fill character and a sign slot; both deal separately
 * with -128, whose negation does not fit. The Parse and TryParse families pass
 * NumberStyles.Integer, a null provider or InvariantCulture down to sbyte.Parse or sbyte.TryParse,
 * with optional default values and HParseValueException reporting.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
    /// <summary>
    /// sbyte is not CLS-compliant, so the class is marked non-compliant in order to expose it in
    /// public signatures.
    /// </summary>
    [CLSCompliant(false)]
    public static class HSByte
    {
        /// <summary>
        /// Invariant-culture text, for example -128 gives "-128".
        /// </summary>
        public static string ToNormalString(sbyte value)
        {
            //  н ыхные значения: от –128 до 127
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Four characters hold the longest sbyte text, "-128".
        /// </summary>
        public const int StdMaxWidth = 4;
        /// <summary>
        /// Three digits hold 127 when no sign position is used.
        /// </summary>
        public const int StdMaxWidthWithoutSign = 3;


        /// <summary>
        /// Space-padded on the right to width (default 4), so 5 gives "5" followed by three spaces;
        /// too-long values become '*'.
        /// </summary>
        public static string ToFixedWidthStr(sbyte value,
            int             width        = StdMaxWidth,
            char?           overflowChar = '*')
        {

            return ToFixedWidthStrEx(value, width: width, overflowChar: overflowChar, padChar: ' ');
        }


        /// <summary>
        /// Right-aligns digits behind badValueChar. At width 4 with a sign slot, 5 gives "###5" and
        /// -5 gives "-##5". With overflowChar null, the field shrinks to at most three positions
        /// and negatives show only their magnitude.
        /// </summary>
        public static string ToDigitalStr(sbyte value,
            int             width        = StdMaxWidth,
            char?           overflowChar = '*',
            char            badValueChar = '#')
        {

            if (width < 1)
                return "";

            // Width is limited to three without a sign slot and four with one.
            if (overflowChar == null)
            {
                if (width > StdMaxWidthWithoutSign)
                    width = StdMaxWidthWithoutSign;

            }
            else
            {
                if (width > StdMaxWidth)
                    width = StdMaxWidth;
            }


            // -128 is changed to -127 so the negation fits in sbyte; it then prints as "-127" at
            // width 4.
            if (value == SByte.MinValue)
                value++;

            char negativeChar;
            // The sign goes into negativeChar, and value becomes its magnitude.
            if (value < 0)
            {
                value        = ((sbyte)(-value));
                negativeChar = '-';
            }
            else
            {
                negativeChar = badValueChar;
            }

            // Non-negative value, so these are digits only.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // Left padding with badValueChar, one position short of width when a sign slot is
            // used.
            if (res.Length < width)
            {
                if (overflowChar == null)
                {
                    res = res.PadLeft(width, badValueChar);
                }
                else
                {
                    res = res.PadLeft(width - 1, badValueChar);
                    res = negativeChar + res;
                }
            }
            else
            {
                if (res.Length == width)
                {
                    if (overflowChar != null)
                    {
                        res = res.Remove(0, 1);
                        res = negativeChar + res;
                    }
                }
                else
                {
                    // An overlong value turns the whole field into badValueChar, or into
                    // overflowChar when one is given. For example, 100 at width 2 gives "**".
                    if (overflowChar == null)
                    {
                        res = "";
                        for (int i = 0; i < width; i++)
                            res += badValueChar;
                    }
                    else
                    {
                        res = "";
                        for (int i = 0; i < width - 1; i++)
                            res += overflowChar;


                        res = overflowChar + res;
                    }
                }
            }

            return res;
        }


        /// <summary>
        /// Bit 7 gives 128, which becomes -128 in the sbyte cast; bit 0 gives 1. Numbers outside
        /// 0..7 throw ArgumentOutOfRangeException.
        /// </summary>
        public static sbyte Flag(int bitNo)
        {
            if (bitNo < 0 || bitNo > 7)
                throw new ArgumentOutOfRangeException("bitNo", bitNo, "Wrong Value");

            int res = 1 << bitNo;
            return ((sbyte)(res));
        }

        /// <summary>
        /// Left-aligned formatting with padChar. With overflowChar null, negatives keep their
        /// ToString minus and long text is not cut. With an overflowChar, the sign is written
        /// separately and text that does not fit becomes overflow characters.
        /// </summary>
        public static string ToFixedWidthStrEx(sbyte value,
            int width,
            char? overflowChar,
            char padChar)
        {
            if (width < 1)
                return "";

            bool writeSign;
            if (overflowChar == null)
            {
                writeSign = false;

                // With no overflowChar, -128 is returned as "-128" when width is four or less, and
                // right-padded for wider fields.
                if (value == sbyte.MinValue)
                {
                    string mnRes = sbyte.MinValue.ToString(CultureInfo.InvariantCulture);

                    if (width <= mnRes.Length)
                        return mnRes;

                    return mnRes + new string(padChar, width - mnRes.Length);
                }

            }
            else
            {
                writeSign = value < 0;

                if (value < 0)
                {
                    // Negative values need a width of at least three here; for example, -1 at
                    // width 2 gives "**".
                    if (width <= 2)
                        return new string((char)overflowChar, width);

                    // The sbyte cast makes -(-128) wrap back to -128, which the next check
                    // detects.
                    value = ((sbyte)(-value));

                    if (value == sbyte.MinValue)
                    {
                        // The four-character text "-128" is used directly.
                        string mnRes = sbyte.MinValue.ToString(CultureInfo.InvariantCulture);

                        // Fields narrower than four keep width - 1 characters and end in
                        // overflowChar, so width 3 gives "-1*".
                        if (width < mnRes.Length)
                            return mnRes.Substring(0, width - 1) + (char)overflowChar;

                        return mnRes + new string(padChar, width - mnRes.Length);
                    }
                }
            }


            string res = value.ToString(CultureInfo.InvariantCulture);

            // Any unused width after sign and digits is filled with padChar. For example, -5 at
            // width 4 gives "-5" plus two pad characters.
            if (res.Length + (writeSign ? 1 : 0) < width)
            {
                return (writeSign ? "-" : "") + res + new string(padChar, width - res.Length - (writeSign ? 1 : 0));
            }

            if (res.Length + (writeSign ? 1 : 0) == width)
                return (writeSign ? "-" : "") + res;

            // An overlong value is returned whole when there is no overflowChar.
            if (overflowChar == null)
                return res;

            return new string((char)overflowChar, width);

        }


        /// <summary>
        /// Throws like sbyte.Parse for null, malformed or out-of-range text such as "200"; the
        /// current culture is used.
        /// </summary>
        public static sbyte Parse(string src)
        {
            return Parse(src, NumberStyles.Integer, (IFormatProvider)null);
        }


        /// <summary>
        /// Returns def for any text that cannot be read as an sbyte, including null and "200".
        /// </summary>
        public static sbyte Parse(string src, sbyte def)
        {
            return Parse(src, NumberStyles.Integer, null, def);
        }


        public static sbyte Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null);
        }


        public static sbyte Parse(string src, NumberStyles styles, sbyte def)
        {
            return Parse(src, styles, null, def);
        }


        public static sbyte Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Integer, provider);
        }


        public static sbyte Parse(string src, IFormatProvider provider, sbyte def)
        {
            return Parse(src, NumberStyles.Integer, provider, def);
        }


        /// <summary>
        /// The throwing core that every def-less Parse overload reaches.
        /// </summary>
        public static sbyte Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return sbyte.Parse(src, styles, provider);
        }


        /// <summary>
        /// Null is answered with def directly. Otherwise the TryParse call leaves the parsed value
        /// or def in dst, and its result flag is not used.
        /// </summary>
        public static sbyte Parse(string src, NumberStyles styles, IFormatProvider provider, sbyte def)
        {
            if (src == null)
                return def;

            sbyte dst;
            TryParse(src, styles, provider, def, out dst);
            return dst;
        }


        /// <summary>
        /// Throwing parse under the invariant culture.
        /// </summary>
        public static sbyte ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }


        public static sbyte ParseInvariant(string src, sbyte def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }


        public static sbyte ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static sbyte ParseInvariant(string src, NumberStyles styles, sbyte def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        public static bool TryParse(string src, out sbyte dst)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst);
        }


        public static bool TryParse(string src, sbyte def, out sbyte dst)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, out sbyte dst)
        {
            return TryParse(src, styles, null, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, sbyte def, out sbyte dst)
        {
            return TryParse(src, styles, null, def, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, out sbyte dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, sbyte def, out sbyte dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst);
        }


        /// <summary>
        /// Pass-through; a failed parse leaves dst at 0.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out sbyte dst)
        {
            return sbyte.TryParse(src, styles, provider, out dst);
        }


        /// <summary>
        /// On null or unparsable text, dst becomes def and the result is false. The final
        /// assignment is required because sbyte.TryParse sets dst to 0 on failure.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, sbyte def, out sbyte dst)
        {
            if (src == null)
            {
                dst = def;
                return false;
            }

            if (sbyte.TryParse(src, styles, provider, out dst))
                return true;

            dst = def;
            return false;
        }


        public static bool TryParseInvariant(string src, out sbyte dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, sbyte def, out sbyte dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out sbyte dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, sbyte def, out sbyte dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParse(string src, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst, out e);
        }


        public static bool TryParse(string src, sbyte def, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, sbyte def, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, sbyte def, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst, out e);
        }


        /// <summary>
        /// Returns an HParseValueException on failure. A null source gives dst 0 and an exception
        /// with a null type; other failures give one typed as sbyte.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out sbyte dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = 0;
                e   = new HParseValueException(src, (Type)null);
                return false;
            }


            bool success = sbyte.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                e = new HParseValueException(src, typeof(sbyte));
                return false;
            }
        }


        /// <summary>
        /// A null source is treated as success, returning true with def and no exception.
        /// Unparsable text returns false with def and an exception object.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, sbyte def, out sbyte dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = def;
                e   = null;
                return true;
            }


            bool success = sbyte.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                dst = def;
                e   = new HParseValueException(src, typeof(sbyte));
                return false;
            }
        }


        /// <summary>
        /// Invariant versions, passing CultureInfo.InvariantCulture as the provider.
        /// </summary>
        public static bool TryParseInvariant(string src, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, sbyte def, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, sbyte def, out sbyte dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
