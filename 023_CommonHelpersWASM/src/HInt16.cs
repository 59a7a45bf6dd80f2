/*
 * Formats and parses 16-bit signed integers. All text output uses the invariant culture, in three
 * forms: plain text, a left-aligned field padded on the right (ToFixedWidthStr delegating to
 * ToFixedWidthStrEx), and a right-aligned field filled with a marker character (ToDigitalStr). The
 * Parse, TryParse and Invariant overloads only supply missing arguments, such as
 * NumberStyles.Integer, a null provider for the current culture, or InvariantCulture, and funnel
 * into the few overloads that call Int16.Parse or Int16.TryParse. Overloads taking def hand back
 * def instead of failing, and those with an HParseValueException out parameter also return the
 * failure as an object.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
    public static class HInt16
    {
        /// <summary>
        /// Invariant culture keeps the minus sign and digits independent of the thread culture, so
        /// -32768 always gives "-32768".
        /// </summary>
        public static string ToNormalString(short value)
        {
            //Диапазон значений для числа со знаком short от -32&#160;768 до 32&#160;767
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Widest text a short can produce: five digits plus a minus sign, as in -32768.
        /// </summary>
        public const int StdMaxWidth = 6;
        /// <summary>
        /// Five digits are enough for 32767 when no sign position is written.
        /// </summary>
        public const int StdMaxWidthWithoutSign = 5;


        /// <summary>
        /// Left-aligns the value and pads it on the right with spaces. At the default width 6, 42
        /// gives "42    " and -42 gives "-42   ". Overlong values follow the rules of
        /// ToFixedWidthStrEx.
        /// </summary>
        public static string ToFixedWidthStr(short value,
            int             width        = StdMaxWidth,
            char?           overflowChar = '*')
        {

            return ToFixedWidthStrEx(value, width: width, overflowChar: overflowChar, padChar: ' ');
        }


        /// <summary>
        /// Right-aligns the value and fills the left side with badValueChar. With an overflowChar,
        /// the first position is a sign slot holding '-' for negatives and badValueChar otherwise,
        /// so 42 at width 6 gives "####42" and -42 gives "-###42". With overflowChar null there is
        /// no sign slot, the field is at most five wide, and only the magnitude is shown.
        /// </summary>
        public static string ToDigitalStr(short value,
            int             width        = StdMaxWidth,
            char?           overflowChar = '*',
            char            badValueChar = '#')
        {

            // A width below one yields an empty string rather than an exception.
            if (width < 1)
                return "";

            // Wider requests are reduced to the widest possible text: five positions without a
            // sign slot, six with one. Width 10 therefore acts as width 6.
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


            // Negating -32768 does not fit in a short, so the value is moved to -32767 first. As a
            // result, -32768 prints as "-32767" at width 6.
            if (value == Int16.MinValue)
                value++;

            char negativeChar;
            if (value < 0)
            {
                // From here on the code works with the magnitude; the sign is kept only in
                // negativeChar.
                value = ((short)(-value));
                negativeChar = '-';
            }
            else
            {
                negativeChar = badValueChar;
            }

            // Digits only, with no sign, because value is non-negative at this point.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // Short text is padded on the left. With a sign slot, only width - 1 positions are
            // padded so the sign character can be placed in front.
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
                    // Too many digits: the whole field becomes badValueChar when overflowChar is
                    // null, otherwise width copies of overflowChar. For example, 12345 at width 3
                    // gives "***".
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
        /// Returns a mask with only bit bitNo set, so bit 3 gives 8. Bit 15 gives 32768, which
        /// becomes -32768 after the cast to short. Any bitNo outside 0..15 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static short Flag(int bitNo)
        {
            if (bitNo < 0 || bitNo > 15)
                throw new ArgumentOutOfRangeException("bitNo", bitNo, "Wrong Value");

            int res = 1 << bitNo;
            return ((short)(res));
        }

        /// <summary>
        /// Left-aligned formatting with a caller-chosen pad character. When overflowChar is null,
        /// negatives keep the minus produced by ToString, and text wider than width is returned
        /// whole rather than cut. When overflowChar is set, the sign is written separately, and
        /// text that cannot fit becomes width copies of overflowChar.
        /// </summary>
        public static string ToFixedWidthStrEx(short value,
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

                // With no overflowChar, -32768 is returned as its plain text. It is padded on the
                // right only when width exceeds six and is never shortened.
                if (value == Int16.MinValue)
                {
                    string mnRes = Int16.MinValue.ToString(CultureInfo.InvariantCulture);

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
                    // A negative value needs at least three positions in this branch. Widths 1 and
                    // 2 give only overflow characters, so -5 at width 2 gives "**".
                    if (width <= 2)
                        return new string((char)overflowChar, width);

                    // The cast makes -(-32768) wrap back to -32768, which is why the next test
                    // checks for MinValue after negation.
                    value = ((short)(-value));

                    if (value == Int16.MinValue)
                    {
                        // When the field is too narrow, the text is cut and its last kept position
                        // becomes overflowChar. Width 4 gives "-32*".
                        string mnRes = "-32768";

                        if (width < mnRes.Length)
                            return mnRes.Substring(0, width - 1) + (char)overflowChar;

                        return mnRes + new string(padChar, width - mnRes.Length);
                    }
                }
            }


            string res = value.ToString(CultureInfo.InvariantCulture);

            // Leftover room is padded on the right. For example, -42 at width 6 uses three
            // characters and gets three pad characters.
            if (res.Length + (writeSign ? 1 : 0) < width)
            {
                return (writeSign ? "-" : "") + res + new string(padChar, width - res.Length - (writeSign ? 1 : 0));
            }

            if (res.Length + (writeSign ? 1 : 0) == width)
                return (writeSign ? "-" : "") + res;

            // Without an overflowChar, overlong text comes back whole and wider than width.
            if (overflowChar == null)
                return res;

            return new string((char)overflowChar, width);

        }


        /// <summary>
        /// Strict parsing with NumberStyles.Integer and the current culture. Int16.Parse throws on
        /// null, malformed or out-of-range text such as "40000".
        /// </summary>
        public static short Parse(string src)
        {
            return Parse(src, NumberStyles.Integer, (IFormatProvider)null);
        }


        /// <summary>
        /// Lenient form: returns def for null, malformed or out-of-range text instead of throwing.
        /// </summary>
        public static short Parse(string src, short def)
        {
            return Parse(src, NumberStyles.Integer, null, def);
        }


        public static short Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null);
        }


        public static short Parse(string src, NumberStyles styles, short def)
        {
            return Parse(src, styles, null, def);
        }


        public static short Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Integer, provider);
        }


        public static short Parse(string src, IFormatProvider provider, short def)
        {
            return Parse(src, NumberStyles.Integer, provider, def);
        }



        /// <summary>
        /// The only Parse overload that throws; every Parse overload without def ends here.
        /// </summary>
        public static short Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return Int16.Parse(src, styles, provider);
        }


        /// <summary>
        /// Null is answered here before TryParse is reached. The TryParse result is ignored because
        /// dst already holds either the parsed value or def, so "abc" with def 7 returns 7.
        /// </summary>
        public static short Parse(string src, NumberStyles styles, IFormatProvider provider, short def)
        {
            if (src == null)
                return def;

            short dst;
            TryParse(src, styles, provider, def, out dst);
            return dst;
        }


        /// <summary>
        /// Passing InvariantCulture makes the accepted sign characters independent of the thread
        /// culture.
        /// </summary>
        public static short ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }


        public static short ParseInvariant(string src, short def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }


        public static short ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static short ParseInvariant(string src, NumberStyles styles, short def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        public static bool TryParse(string src, out short dst)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst);
        }


        public static bool TryParse(string src, short def, out short dst)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, out short dst)
        {
            return TryParse(src, styles, null, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, short def, out short dst)
        {
            return TryParse(src, styles, null, def, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, out short dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, short def, out short dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst);
        }


        /// <summary>
        /// Plain pass-through, so on failure dst keeps the 0 that Int16.TryParse writes.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out short dst)
        {
            return Int16.TryParse(src, styles, provider, out dst);
        }


        /// <summary>
        /// Null, malformed or out-of-range input sets dst to def and returns false. The final
        /// assignment is needed because a failed Int16.TryParse has already overwritten dst with 0.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, short def, out short dst)
        {
            if (src == null)
            {
                dst = def;
                return false;
            }

            if (Int16.TryParse(src, styles, provider, out dst))
                return true;

            dst = def;
            return false;
        }


        public static bool TryParseInvariant(string src, out short dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, short def, out short dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out short dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, short def, out short dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParse(string src, out short dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst, out e);
        }


        public static bool TryParse(string src, short def, out short dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out short dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, short def, out short dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out short dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, short def, out short dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst, out e);
        }


        /// <summary>
        /// Failure also produces an HParseValueException carrying the source text. For null input,
        /// dst is 0 and the exception is built with a null type rather than typeof(Int16).
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out short dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = 0;
                e   = new HParseValueException(src, (Type)null);
                return false;
            }


            bool success = Int16.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                e = new HParseValueException(src, typeof(Int16));
                return false;
            }
        }


        /// <summary>
        /// In this overload a null src counts as success: dst takes def, e stays null and true is
        /// returned. Malformed text gives def, an exception object and false.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, short def, out short dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = def;
                e   = null;
                return true;
            }


            bool success = Int16.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                dst = def;
                e   = new HParseValueException(src, typeof(Int16));
                return false;
            }
        }


        /// <summary>
        /// The invariant forms reach the provider overloads with CultureInfo.InvariantCulture as
        /// the provider.
        /// </summary>
        public static bool TryParseInvariant(string src, out short dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, short def, out short dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out short dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, short def, out short dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
