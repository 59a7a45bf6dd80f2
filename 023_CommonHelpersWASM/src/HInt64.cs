/*
 * Formats and parses 64-bit signed integers, following the pattern shared with the narrower signed
 * helpers. Formatting writes invariant digits either left-aligned (ToFixedWidthStr through
 * ToFixedWidthStrEx) or right-aligned with a fill character (ToDigitalStr), and each form has its
 * own handling of long.MinValue, which cannot be negated. The many Parse and TryParse overloads
 * pass fixed defaults for style and provider down to Int64.Parse or Int64.TryParse, optionally
 * replacing failures with a caller default or an HParseValueException.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
    public static class HInt64
    {
        /// <summary>
        /// Uses the invariant culture so that, for example, -5000000000 is written as "-5000000000"
        /// under every thread culture.
        /// </summary>
        public static string ToNormalString(long value)
        {
            //  В ыхные значения: от –9&#160;223&#160;372&#160;036&#160;854&#160;775&#160;808 до 9&#160;223&#160;372&#160;036&#160;854&#160;775&#160;807
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Twenty characters fit the longest long text, "-9223372036854775808".
        /// </summary>
        public const int StdMaxWidth = 20;
        /// <summary>
        /// Nineteen digits fit 9223372036854775807 without a sign position.
        /// </summary>
        public const int StdMaxWidthWithoutSign = 19;


        /// <summary>
        /// Pads with spaces on the right up to width, 20 by default; values that cannot fit become
        /// '*' characters.
        /// </summary>
        public static string ToFixedWidthStr(long value,
            int  width        = StdMaxWidth,
            char? overflowChar = '*')
        {

            return ToFixedWidthStrEx(value, width: width, overflowChar: overflowChar, padChar: ' ');
        }

        /// <summary>
        /// Right-aligned output in a field filled with badValueChar. With the default overflowChar,
        /// 7 at width 5 gives "####7" and -7 gives "-###7". Passing overflowChar null drops the
        /// sign slot and limits the field to nineteen positions.
        /// </summary>
        public static string ToDigitalStr(long value,
            int  width        = StdMaxWidth,
            char? overflowChar = '*',
            char badValueChar = '#')
        {


            // Non-positive widths produce "".
            if (width < 1)
                return "";

            // Width is limited to nineteen without a sign slot and twenty with one, the most a
            // long can need.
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


            // long.MinValue is increased by one so the negation below stays in range. It is then
            // printed as "-9223372036854775807".
            if (value == Int64.MinValue)
                value++;

            char negativeChar;
            // After this step value is non-negative, and negativeChar records whether a '-'
            // belongs in the sign slot.
            if (value < 0)
            {
                value        = -value;
                negativeChar = '-';
            }
            else
            {
                negativeChar = badValueChar;
            }

            // Only digits, since the sign has been removed.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // Left padding uses badValueChar. One position is held back for negativeChar when an
            // overflowChar is given.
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
                    // More digits than width: the field is filled entirely with badValueChar or
                    // overflowChar. For example, 1234567 at width 5 becomes "*****" with the
                    // default overflowChar.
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
        /// Returns 2 to the power bitNo. Bit 63 gives long.MinValue, and bitNo outside 0..63 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static long Flag(int bitNo)
        {
            if (bitNo < 0 || bitNo > 63)
                throw new ArgumentOutOfRangeException("bitNo", bitNo, "Wrong Value");

            // The 1L operand makes this a 64-bit shift; with an int 1 the shift count would be
            // taken modulo 32, and bit 40 would not come out as 2^40.
            long res = 1L << bitNo;
            return res;
        }

        /// <summary>
        /// Left-aligned form with a chosen pad character. With overflowChar null, ToString supplies
        /// the sign and overlong text is returned in full. With an overflowChar, the sign is
        /// written explicitly and text that cannot fit becomes overflow characters.
        /// </summary>
        public static string ToFixedWidthStrEx(long value,
            int width,
            char? overflowChar,
            char padChar)
        {
            if (width < 1)
                return "";

            bool writeSign;
            // Without an overflowChar, writeSign stays false and negatives rely on the '-' from
            // ToString.
            if (overflowChar == null)
            {
                writeSign = false;

                // long.MinValue is returned as its twenty-character text, never cut, and
                // right-padded only for widths above twenty.
                if (value == long.MinValue)
                {
                    string mnRes = Int64.MinValue.ToString(CultureInfo.InvariantCulture);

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
                    // Widths 1 and 2 give all overflow characters for any negative value in this
                    // branch.
                    if (width <= 2)
                        return new string((char)overflowChar, width);

                    // -long.MinValue wraps to long.MinValue, so the check below detects that one
                    // input.
                    value = -value;

                    if (value == long.MinValue)
                    {
                        // The MinValue text already contains its minus sign.
                        string mnRes = Int64.MinValue.ToString(CultureInfo.InvariantCulture);

                        // When the field is too narrow, the text is cut to width - 1 characters
                        // and ends with overflowChar, so width 6 gives "-9223*".
                        if (width < mnRes.Length)
                            return mnRes.Substring(0, width - 1) + (char)overflowChar;

                        return mnRes + new string(padChar, width - mnRes.Length);
                    }
                }
            }


            string res = value.ToString(CultureInfo.InvariantCulture);

            // The sign, if written, occupies one of the width positions; the rest after the digits
            // is padChar.
            if (res.Length + (writeSign ? 1 : 0) < width)
            {
                return (writeSign ? "-" : "") + res + new string(padChar, width - res.Length - (writeSign ? 1 : 0));
            }

            if (res.Length + (writeSign ? 1 : 0) == width)
                return (writeSign ? "-" : "") + res;

            // Without an overflowChar, an overlong value is returned in full.
            if (overflowChar == null)
                return res;

            return new string((char)overflowChar, width);

        }


        /// <summary>
        /// Current-culture strict parse; Int64.Parse throws for null, malformed or overflowing text
        /// such as "99999999999999999999".
        /// </summary>
        public static long Parse(string src)
        {
            return Parse(src, NumberStyles.Integer, (IFormatProvider)null);
        }


        /// <summary>
        /// Non-throwing: any null, malformed or overflowing text yields def.
        /// </summary>
        public static long Parse(string src, long def)
        {
            return Parse(src, NumberStyles.Integer, null, def);
        }


        public static long Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null);
        }


        public static long Parse(string src, NumberStyles styles, long def)
        {
            return Parse(src, styles, null, def);
        }


        public static long Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Integer, provider);
        }


        public static long Parse(string src, IFormatProvider provider, long def)
        {
            return Parse(src, NumberStyles.Integer, provider, def);
        }



        /// <summary>
        /// The single throwing entry point that all def-less Parse overloads use.
        /// </summary>
        public static long Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return Int64.Parse(src, styles, provider);
        }


        /// <summary>
        /// A null src returns def at once. Otherwise TryParse writes the parsed value or def into
        /// dst, and its return value is not needed.
        /// </summary>
        public static long Parse(string src, NumberStyles styles, IFormatProvider provider, long def)
        {
            if (src == null)
                return def;

            long dst;
            TryParse(src, styles, provider, def, out dst);
            return dst;
        }


        /// <summary>
        /// Strict invariant-culture parse.
        /// </summary>
        public static long ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }


        public static long ParseInvariant(string src, long def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }


        public static long ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static long ParseInvariant(string src, NumberStyles styles, long def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        public static bool TryParse(string src, out long dst)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst);
        }


        public static bool TryParse(string src, long def, out long dst)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, out long dst)
        {
            return TryParse(src, styles, null, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, long def, out long dst)
        {
            return TryParse(src, styles, null, def, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, out long dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, long def, out long dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst);
        }


        /// <summary>
        /// Direct pass-through to Int64.TryParse; dst is 0 after a failure.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out long dst)
        {
            return Int64.TryParse(src, styles, provider, out dst);
        }


        /// <summary>
        /// Returns false and def for null or unparsable text. def is assigned after the failed call
        /// because Int64.TryParse zeroes dst.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, long def, out long dst)
        {
            if (src == null)
            {
                dst = def;
                return false;
            }

            if (Int64.TryParse(src, styles, provider, out dst))
                return true;

            dst = def;
            return false;
        }


        public static bool TryParseInvariant(string src, out long dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, long def, out long dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out long dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, long def, out long dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParse(string src, out long dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, out dst, out e);
        }


        public static bool TryParse(string src, long def, out long dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, def, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out long dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, long def, out long dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out long dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, long def, out long dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, out dst, out e);
        }


        /// <summary>
        /// On failure, also builds an HParseValueException from the source text, with a null type
        /// for null input and typeof(Int64) otherwise; dst is 0 for null.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out long dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = 0;
                e   = new HParseValueException(src, (Type)null);
                return false;
            }


            bool success = Int64.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                e = new HParseValueException(src, typeof(Int64));
                return false;
            }
        }


        /// <summary>
        /// A null src returns true with dst = def and e = null. Text that does not parse returns
        /// false with dst = def and an exception object.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, long def, out long dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = def;
                e   = null;
                return true;
            }


            bool success = Int64.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                dst = def;
                e   = new HParseValueException(src, typeof(Int64));
                return false;
            }
        }


        /// <summary>
        /// Invariant versions, with CultureInfo.InvariantCulture as the provider.
        /// </summary>
        public static bool TryParseInvariant(string src, out long dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, long def, out long dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out long dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, long def, out long dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
