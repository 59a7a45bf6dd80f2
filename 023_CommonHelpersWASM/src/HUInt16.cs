/*
 * Formats and parses 16-bit unsigned integers. Besides plain and left-aligned text, ToDigitalStr
 * reads bit 15 as a sign and zero-fills on the left, and ToHexString writes four hex digits,
 * optionally with a "0x" prefix. HighByte, LowByte and Flag split or build bit patterns. Parse,
 * TryParse, HexParse and TryHexParse overloads add NumberStyles.Integer, HHexParseOptions.None, a
 * provider and a hadDef flag, which is true exactly when the caller passed def, before handing off
 * to the full overloads.
 */
using System;
using System.Globalization;
using System.Text;

namespace CommonHelpers.WASM
{
    [CLSCompliant(false)]
    public static partial class HUInt16
    {
        /// <summary>
        /// Invariant digits, e.g. 65535 gives "65535".
        /// </summary>
        public static string ToNormalString(ushort value)
        {
            //  0 to 65,535
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Five digits hold the largest value, 65535.
        /// </summary>
        public const int StdMaxWidth = 5;


        /// <summary>
        /// Space-padded on the right to width, 5 by default, so 42 gives "42" followed by three
        /// spaces.
        /// </summary>
        public static string ToFixedWidthStr(ushort value,
            int             width        = StdMaxWidth,
            char?           overflowChar = '*')
        {

            return ToFixedWidthStrEx(value, width: width, overflowChar: overflowChar, padChar: ' ');
        }


        /// <summary>
        /// Treats bit 15 as a sign and zero-fills on the left. For example, 0xFFFE at width 5 is
        /// read as -2 and gives "-0002", while 42 gives "00042". The default width holds the sign
        /// slot and five digits, so 32767 gives "032767".
        /// </summary>
        public static string ToDigitalStr(ushort value,
            int             width        = StdMaxWidth + 1,
            char?           overflowChar = '*')
        {


            if (width < 1)
                return "";

            // Without a sign slot the field is limited to five digits.
            if (overflowChar == null)
            {
                if (width > StdMaxWidth)
                    width = StdMaxWidth;

            }
            else
            {
                // With a sign slot, five digits plus the sign fit in six characters.
                if (width > 5 + 1)
                    width = 5 + 1;
            }


            char negativeChar;
            // Bit 15 is taken as the sign bit, so every value from 32768 up is shown as negative.
            if ((value & (1 << 15)) != 0)
            {
                negativeChar = '-';
                // Negation happens in int and the cast keeps the low 16 bits, giving the
                // two's-complement magnitude. For example, 0xFFFE becomes -65534, which casts to
                // 2.
                value        = ((ushort)(-value));
            }
            else
            {
                // Non-negative values get '0' in the sign slot, so the output reads as zero-filled
                // digits.
                negativeChar = '0';
            }

            // value now holds the magnitude, so the text contains digits only.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // Short text is zero-filled on the left, and one position is kept for the sign
            // character when overflowChar is given.
            if (res.Length < width)
            {
                if (overflowChar == null)
                {
                    res = res.PadLeft(width, '0');
                }
                else
                {
                    res = res.PadLeft(width - 1, '0');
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
                    if (overflowChar == null)
                    {
                        res = "";
                        for (int i = 0; i < width; i++)
                            res += overflowChar;
                    }
                    else
                    {
                        // Too many digits fill the field with overflowChar. For example, 40000 is
                        // read as -25536, whose five digits do not fit in width 3, giving "***".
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
        /// Four hex digits, no prefix, e.g. 0x0102 gives "0102".
        /// </summary>
        public static string ToHexString(ushort value)
        {
            return ToHexString(value, false);
        }


        /// <summary>
        /// withPrefix adds "0x", so 0x0102 gives "0x0102".
        /// </summary>
        public static string ToHexString(ushort value, bool withPrefix)
        {
            return DoFixedWidthHexStr(4, value, withPrefix);
        }


        /// <summary>
        /// Writes exactly digits hex digits of value, taking the lowest nibble first and storing
        /// digits from the right. Bits above digits * 4 are not shown, so 0x12345 with four digits
        /// gives the digits of 0x2345.
        /// </summary>
        private static string DoFixedWidthHexStr(int digits, ulong value, bool withPrefix)
        {
            // digits must be positive; zero or negative counts throw ArgumentOutOfRangeException.
            if (digits < 1)
                throw new ArgumentOutOfRangeException("digits", digits, "digits");

            // Eighteen slots: two for the "0x" prefix and up to sixteen nibbles of a 64-bit value.
            char[] tmp = new char[18];

            // The loop moves from the lowest nibble to higher ones. For 0x0102 with four digits,
            // it writes 2, 0, 1, 0 into positions 5, 4, 3 and 2, so the string reads "0102".
            for (int i = 1; i <= digits; i++)
            {
                uint curDigit = (uint)(value & 0xF);
                value >>= 4;
                // The second argument of GetDigitForValue is passed as true on every call here.
                tmp[digits + 2 - i] = HHexDigitsTools.GetDigitForValue(curDigit, true);
            }

            // The capacity digits + 2 covers the longest result, which includes the prefix.
            StringBuilder sb = new StringBuilder(digits + 2);

            // The prefix is stored in slots 0 and 1 only when requested; otherwise copying starts
            // at slot 2.
            if (withPrefix)
            {
                tmp[0] = '0';
                tmp[1] = 'x';
                sb.Append(tmp, 0, digits + 2);
            }
            else
            {
                sb.Append(tmp, 2, digits);
            }

            return sb.ToString();
        }


        /// <summary>
        /// Upper eight bits, e.g. 0xABCD gives 0xAB.
        /// </summary>
        public static byte HighByte(ushort value)
        {
            return (byte)(value >> 8);
        }


        /// <summary>
        /// The cast keeps the lower eight bits, e.g. 0xABCD gives 0xCD.
        /// </summary>
        public static byte LowByte(ushort value)
        {
            return (byte)(value);
        }


        /// <summary>
        /// Returns a mask with only bit bitNo set; bit 15 gives 32768. Values outside 0..15 throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static ushort Flag(int bitNo)
        {
            if (bitNo < 0 || bitNo > 15)
                throw new ArgumentOutOfRangeException("bitNo", bitNo, "Wrong Value");

            int res = 1 << bitNo;
            return ((ushort)(res));
        }

        /// <summary>
        /// Unsigned left-aligned formatting: there is no sign to handle, so digits are padded on
        /// the right with padChar, and a value too long for width becomes width copies of
        /// overflowChar.
        /// </summary>
        public static string ToFixedWidthStrEx(ushort value,
            int width,
            char? overflowChar,
            char padChar)
        {

            if (width < 1)
                return "";

            // Invariant digits of the full unsigned value.
            string res = value.ToString(CultureInfo.InvariantCulture);

            // For example, 7 at width 5 gives "7" followed by four pad characters.
            if (res.Length < width)
            {
                return res + new string(padChar, width - res.Length);
            }

            if (res.Length == width)
                return res;

            // An overflowing value gives a run of overflowChar, e.g. 12345 at width 3 gives "***".
            return new string((char)overflowChar, width);
        }




        /// <summary>
        /// Parses hexadecimal text with HHexParseOptions.None; hadDef is false, and default(ushort)
        /// is passed because no def was given.
        /// </summary>
        public static ushort HexParse(string src)
        {
            return HexParse(src, HHexParseOptions.None, default(ushort), hadDef: false);
        }


        /// <summary>
        /// The same parse with a caller default; hadDef: true marks that def was supplied.
        /// </summary>
        public static ushort HexParse(string src, ushort def)
        {
            return HexParse(src, HHexParseOptions.None, def, hadDef: true);
        }


        public static ushort HexParse(string src, HHexParseOptions options)
        {
            return HexParse(src, options, default(ushort), hadDef: false);
        }


        public static ushort HexParse(string src, HHexParseOptions options, ushort def)
        {
            return HexParse(src, options, def, hadDef: true);
        }


        /// <summary>
        /// The TryHexParse overloads fill in HHexParseOptions.None where no options are given and
        /// set hadDef according to whether def was passed.
        /// </summary>
        public static bool TryHexParse(string src, out ushort dst)
        {
            return TryHexParse(src, HHexParseOptions.None, defaultValue: default(ushort), hadDef: false, dst: out dst);
        }


        public static bool TryHexParse(string src, ushort def, out ushort dst)
        {
            return TryHexParse(src, HHexParseOptions.None, defaultValue: def, hadDef: true, dst: out dst);
        }


        /// <summary>
        /// The variant with an HParseValueException out parameter, for reporting failures as an
        /// object.
        /// </summary>
        public static bool TryHexParse(string src, out ushort dst, out HParseValueException e)
        {
            return TryHexParse(src, HHexParseOptions.None, defaultValue: default(ushort), hadDef: false, dst: out dst, e: out e);
        }


        public static bool TryHexParse(string src, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryHexParse(src, HHexParseOptions.None, defaultValue: def, hadDef: true, dst: out dst, e: out e);
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out ushort dst)
        {
            return TryHexParse(src, options, defaultValue: default(ushort), hadDef: false, dst: out dst);
        }


        public static bool TryHexParse(string src, HHexParseOptions options, ushort def, out ushort dst)
        {
            return TryHexParse(src, options, defaultValue: def, hadDef: true, dst: out dst);
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out ushort dst, out HParseValueException e)
        {
            return TryHexParse(src, options, defaultValue: default(ushort), hadDef: false, dst: out dst, e: out e);
        }


        public static bool TryHexParse(string src, HHexParseOptions options, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryHexParse(src, options, defaultValue: def, hadDef: true, dst: out dst, e: out e);
        }





        /// <summary>
        /// Decimal parse with NumberStyles.Integer and the current culture. It passes
        /// default(ushort) with hadDef: false because no default was given.
        /// </summary>
        public static ushort Parse(string src)
        {
            return Parse(src, NumberStyles.Integer, null, default(ushort), hadDef: false);
        }


        public static ushort Parse(string src, ushort def)
        {
            return Parse(src, NumberStyles.Integer, null, def, hadDef: true);
        }



        public static ushort Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null, default(ushort), hadDef: false);
        }



        public static ushort Parse(string src, NumberStyles styles, ushort def)
        {
            return Parse(src, styles, null, def, hadDef: true);
        }



        public static ushort Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Integer, provider, default(ushort), hadDef: false);
        }


        public static ushort Parse(string src, IFormatProvider provider, ushort def)
        {
            return Parse(src, NumberStyles.Integer, provider, def, hadDef: true);
        }




        /// <summary>
        /// The only Parse overload that calls ushort.Parse directly. It throws for null, malformed
        /// or out-of-range text such as "-1" or "70000".
        /// </summary>
        public static ushort Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return ushort.Parse(src, styles, provider);
        }



        /// <summary>
        /// The four-argument form with def forwards with hadDef: true.
        /// </summary>
        public static ushort Parse(string src, NumberStyles styles, IFormatProvider provider, ushort def)
        {
            return Parse(src, styles, provider, def, hadDef: true);
        }




        public static ushort ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }



        public static ushort ParseInvariant(string src, ushort def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }



        public static ushort ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static ushort ParseInvariant(string src, NumberStyles styles, ushort def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        /// <summary>
        /// Each TryParse overload passes hadDef: true exactly when the caller supplied def, and
        /// default(ushort) otherwise.
        /// </summary>
        public static bool TryParse(string src, out ushort dst)
        {
            return TryParse(src, NumberStyles.Integer, null, default(ushort), hadDef: false, dst: out dst);
        }



        public static bool TryParse(string src, ushort def, out ushort dst)
        {
            return TryParse(src, NumberStyles.Integer, null, def, hadDef: true, dst: out dst);
        }



        public static bool TryParse(string src, NumberStyles styles, out ushort dst)
        {
            return TryParse(src, styles, null, default(ushort), hadDef: false, dst: out dst);
        }



        public static bool TryParse(string src, NumberStyles styles, ushort def, out ushort dst)
        {
            return TryParse(src, styles, null, def, hadDef: true, dst: out dst);
        }



        public static bool TryParse(string src, IFormatProvider provider, out ushort dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, default(ushort), hadDef: false, dst: out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, ushort def, out ushort dst)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, hadDef: true, dst: out dst);
        }



        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out ushort dst)
        {
            return TryParse(src, styles, provider, default(ushort), hadDef: false, dst: out dst);
        }



        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, out ushort dst)
        {
            return TryParse(src, styles, provider, def, hadDef: true, dst: out dst);
        }




        /// <summary>
        /// Invariant forms reach the provider overloads with CultureInfo.InvariantCulture.
        /// </summary>
        public static bool TryParseInvariant(string src, out ushort dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, ushort def, out ushort dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out ushort dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, ushort def, out ushort dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }



        /// <summary>
        /// These overloads also return an HParseValueException, with the same hadDef convention.
        /// </summary>
        public static bool TryParse(string src, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, default(ushort), hadDef: false, dst: out dst, e: out e);
        }


        public static bool TryParse(string src, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, null, def, hadDef: true, dst: out dst, e: out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, default(ushort), hadDef: false, dst: out dst, e: out e);
        }



        public static bool TryParse(string src, NumberStyles styles, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, hadDef: true, dst: out dst, e: out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, default(ushort), hadDef: false, dst: out dst, e: out e);
        }



        public static bool TryParse(string src, IFormatProvider provider, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Integer, provider, def, hadDef: true, dst: out dst, e: out e);
        }



        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, provider, default(ushort), hadDef: false, dst: out dst, e: out e);
        }



        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, provider, def, hadDef: true, dst: out dst, e: out e);
        }



        public static bool TryParseInvariant(string src, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, ushort def, out ushort dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
