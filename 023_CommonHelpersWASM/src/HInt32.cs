/*
 * Formats and parses 32-bit signed integers using the same scheme as the other signed helpers.
 * Output is built with invariant-culture digits: ToFixedWidthStr left-aligns through
 * ToFixedWidthStrEx with space padding, while ToDigitalStr right-aligns with a fill character and
 * an optional sign slot. Parsing overloads chain down to Int32.Parse, which throws, or to
 * Int32.TryParse, wrapped in variants that substitute a default value or report an
 * HParseValueException. Flag builds single-bit masks for positions 0 to 31.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
    public static class HInt32
    {
        /// <summary>
        /// Digits and the minus sign come from the invariant culture, so output does not change
        /// with the thread culture.
        /// </summary>
        public static string ToNormalString(int value)
        {
            //  Диапазон значений для типа данных со знаком int от –2&#160;147&#160;483&#160;648 до 2&#160;147&#160;483&#160;647
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Eleven characters hold the longest int text, "-2147483648".
        /// </summary>
        public const int StdMaxWidth = 11;
        /// <summary>
        /// Ten digits hold 2147483647 when no sign position is used.
        /// </summary>
        public const int StdMaxWidthWithoutSign = 10;


        /// <summary>
        /// Default field is eleven wide, padded with spaces on the right. For example, 1234 gives
        /// "1234" followed by seven spaces.
        /// </summary>
        public static string ToFixedWidthStr(int value,
            int width        = StdMaxWidth,
            char? overflowChar = '*')
        {
            return ToFixedWidthStrEx(value, width: width, overflowChar: overflowChar, padChar: ' ');
        }

        /// <summary>
        /// Right-aligned, '#'-filled output. At the default width 11 with a sign slot, 42 gives
        /// "#########42" and -42 gives "-########42". When overflowChar is null, at most ten
        /// positions are used and negatives lose their sign.
        /// </summary>
        public static string ToDigitalStr(int value,
            int width        = StdMaxWidth,
            char? overflowChar = '*',
            char badValueChar = '#')
        {


            // Widths of zero or less return "".
            if (width < 1)
                return "";

            // The requested width is limited to what an int can need: ten without a sign slot,
            // eleven with one.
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


            // int.MinValue has no positive counterpart, so it is raised by one before negation.
            // -2147483648 therefore prints as "-2147483647".
            if (value == Int32.MinValue)
                value++;

            char negativeChar;
            // The sign is recorded in negativeChar, and the rest of the method formats the
            // non-negative magnitude.
            if (value < 0)
            {
                value        = -value;
                negativeChar = '-';
            }
            else
            {
                negativeChar = badValueChar;
            }

            // The value here is non-negative, so the text is digits only.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // With a sign slot, padding stops one short of width so negativeChar can be prepended.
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
                    // An overlong value becomes a run of width characters: badValueChar without an
                    // overflowChar, otherwise overflowChar. For example, 123456 at width 4 gives
                    // "****".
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
        /// Bit 31 yields int.MinValue, -2147483648, because that bit is the sign bit; bit 0 yields
        /// 1. bitNo values outside 0..31 are rejected with ArgumentOutOfRangeException.
        /// </summary>
        public static int Flag(int bitNo)
        {
            if (bitNo < 0 || bitNo > 31)
                throw new ArgumentOutOfRangeException("bitNo", bitNo, "Wrong Value");

            int res = 1 << bitNo;
            return res;
        }

        /// <summary>
        /// Left-aligned output with pad character padChar. With overflowChar null, ToString
        /// supplies the minus and nothing is truncated. With an overflowChar, the sign is prefixed
        /// explicitly and a value that does not fit turns into overflow characters.
        /// </summary>
        public static string ToFixedWidthStrEx(int value,
            int width,
            char? overflowChar,
            char padChar)
        {
            if (width < 1)
                return "";

            bool writeSign;
            // Without an overflowChar no separate sign is written; negatives keep the '-' from
            // ToString.
            if (overflowChar == null)
            {
                writeSign = false;

                // int.MinValue is returned as "-2147483648" untouched when width is eleven or
                // less, and right-padded only when width is larger.
                if (value == Int32.MinValue)
                {
                    string mnRes = Int32.MinValue.ToString(CultureInfo.InvariantCulture);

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
                    // Only widths of three or more can show a negative here; narrower fields are
                    // filled with overflowChar.
                    if (width <= 2)
                        return new string((char)overflowChar, width);

                    // Negating int.MinValue wraps to itself in unchecked arithmetic, which the
                    // MinValue test below relies on.
                    value = -value;

                    if (value == Int32.MinValue)
                    {
                        // The eleven-character text of int.MinValue is used as-is or shortened.
                        string mnRes = Int32.MinValue.ToString(CultureInfo.InvariantCulture);

                        // A narrow field keeps width - 1 leading characters and ends with
                        // overflowChar, so width 5 gives "-214*".
                        if (width < mnRes.Length)
                            return mnRes.Substring(0, width - 1) + (char)overflowChar;

                        return mnRes + new string(padChar, width - mnRes.Length);
                    }
                }
            }


            string res = value.ToString(CultureInfo.InvariantCulture);

            // The sign, when written, counts toward width. For example, -7 at width 4 gives "-7"
            // plus two pad characters.
            if (res.Length + (writeSign ? 1 : 0) < width)
            {
                return (writeSign ? "-" : "") + res + new string(padChar, width - res.Length - (writeSign ? 1 : 0));
            }

            if (res.Length + (writeSign ? 1 : 0) == width)
                return (writeSign ? "-" : "") + res;

            // No overflowChar means overlong text is returned unchanged, even though it exceeds
            // width.
            if (overflowChar == null)
                return res;

            return new string((char)overflowChar, width);

        }


        /// <summary>
        /// Throws like Int32.Parse on null, invalid or out-of-range text such as "3000000000"; uses
        /// the current culture.
        /// </summary>
        public static int Parse(string src)
        {
            return Parse(src, NumberStyles.Integer, (IFormatProvider)null);
        }


        /// <summary>
        /// Returns def whenever the text is null or cannot be parsed as an int.
        /// </summary>
        public static int Parse(string src, int def)
        {
            return Parse(src, NumberStyles.Integer, null, def);
        }


        public static int Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null);
        }


        public static int Parse(string src, NumberStyles styles, int def)
        {
            return Parse(src, styles, null, def);
        }


        public static int Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Integer, provider);
        }


        public static int Parse(string src, IFormatProvider provider, int def)
        {
            return Parse(src, NumberStyles.Integer, provider, def);
        }



        /// <summary>
        /// All throwing Parse overloads, including the invariant ones without def, reach
        /// Int32.Parse here.
        /// </summary>
        public static int Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return Int32.Parse(src, styles, provider);
        }


        /// <summary>
        /// Null is answered directly with def. Otherwise TryParse leaves either the parsed number
        /// or def in dst, and the boolean result is ignored.
        /// </summary>
        public static int Parse(string src, NumberStyles styles, IFormatProvider provider, int def)
        {
            if (src == null)
                return def;

            int dst;
            TryParse(src, styles, provider, def, out dst);
            return dst;
        }


        /// <summary>
        /// Parses with InvariantCulture; still throws on bad input.
        /// </summary>
        public static int ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }


        public static int ParseInvariant(string src, int def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }


        public static int ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static int ParseInvariant(string src, NumberStyles styles, int def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        public static bool TryParse(string src, out int dst)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst);
        }


        public static bool TryParse(string src, int def, out int dst)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, out int dst)
        {
            return TryParse(src, styles, null, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, int def, out int dst)
        {
            return TryParse(src, styles, null, def, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, out int dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, int def, out int dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst);
        }


        /// <summary>
        /// Direct wrapper; a failed parse leaves dst at 0.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out int dst)
        {
            return Int32.TryParse(src, styles, provider, out dst);
        }


        /// <summary>
        /// Returns false with dst = def on null or invalid text. def has to be written after a
        /// failed Int32.TryParse, which sets dst to 0.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, int def, out int dst)
        {
            if (src == null)
            {
                dst = def;
                return false;
            }

            if (Int32.TryParse(src, styles, provider, out dst))
                return true;

            dst = def;
            return false;
        }


        public static bool TryParseInvariant(string src, out int dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, int def, out int dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out int dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, int def, out int dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParse(string src, out int dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst, out e);
        }


        public static bool TryParse(string src, int def, out int dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out int dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, int def, out int dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out int dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, int def, out int dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst, out e);
        }


        /// <summary>
        /// Adds an error object: null text yields dst 0 and an HParseValueException with a null
        /// type; invalid text yields one typed as Int32.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out int dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = 0;
                e   = new HParseValueException(src, (Type)null);
                return false;
            }


            bool success = Int32.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                e = new HParseValueException(src, typeof(Int32));
                return false;
            }
        }


        /// <summary>
        /// A null src is treated as a successful read of def with no exception object. Only text
        /// that fails to parse returns false, with dst = def.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, int def, out int dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = def;
                e   = null;
                return true;
            }


            bool success = Int32.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                dst = def;
                e   = new HParseValueException(src, typeof(Int32));
                return false;
            }
        }


        /// <summary>
        /// Same as the overloads above, with InvariantCulture supplied as the provider.
        /// </summary>
        public static bool TryParseInvariant(string src, out int dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, int def, out int dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out int dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, int def, out int dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
