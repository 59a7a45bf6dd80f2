/*
 * Formats and parses 32-bit unsigned values. Formatting covers plain decimal, fixed width padded
 * with spaces or zeros with a fill char when the digits do not fit, eight-digit hex with an
 * optional 0x, word halves and single-bit masks. The parse overloads combine hex or decimal input
 * with a default value, explicit styles or provider, and an optional HParseValueException report.
 * Decimal parsing without explicit styles uses NumberStyles.None, and the report variants catch
 * any exception from UInt32.Parse and hand it to HParseValueExceptionCreator.Create. powOf10,
 * filled by the static constructor, lets ToDigitalStr detect overflow without formatting.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;


namespace CommonHelpers.WASM {
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    public static class HUInt32 {
        /// <summary>
        /// Holds 10^0 to 10^9, each at the index equal to its exponent; a value has more than width
        /// digits exactly when it is at least powOf10[width].
        /// </summary>
        private static Int64[] powOf10;

        static HUInt32() {
            powOf10 = new Int64[] { 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000,
                100000000, 1000000000 };
        }

        /// <summary>
        /// Ten digits hold any UInt32, the largest being 4294967295.
        /// </summary>
        public const int StdMaxWidth = 10;

        public static string ToNormalString(UInt32 value) {
            // Format D with a null provider uses the current culture and yields only digits for an
            // unsigned value, e.g. 42 gives "42".
            string res = value.ToString("D", null);

            return res;
        }

        /// <param name="overflowChar">Null значение позволяет вернуть результат большей длины чем ширина</param>
        public static string ToFixedWidthStr(UInt32 value, int width = HUInt32.StdMaxWidth,
                    Char? overflowChar = '*') {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            var normalStr = value.ToString("D", null);
            // Short values are right-aligned with spaces: 42 at width 5 gives "   42".
            if (normalStr.Length < width) {
                return new String(' ', width - normalStr.Length) + normalStr;
            } else if (normalStr.Length == width || overflowChar == null) {
                return normalStr;
            } else {
                return new String(overflowChar.Value, width);
            }
        }


        public static string ToDigitalStr(UInt32 value, int width = HUInt32.StdMaxWidth,
                    Char? overflowChar = '*') {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            // Widths of 10 or more skip the test, since powOf10 stops at index 9 and no UInt32 has
            // more than 10 digits. For 1234 at width 3: 1234 >= powOf10[3] = 1000, so "***" is
            // returned.
            if ((width < powOf10.Length) && (value >= powOf10[width])) {
                if (overflowChar != null) {
                    return new String(overflowChar.Value, width);
                }
            }
            // Zero-pads via ToFixedWidthStrEx with no overflow char: 42 at width 5 gives "00042",
            // and a too-wide value with overflowChar null keeps all its digits.
            return HUInt32.ToFixedWidthStrEx(value, width, null, '0');
        }


        public static string ToHexString(UInt32 value) {
            return HUInt32.ToHexString(value, true);
        }


        public static string ToHexString(UInt32 value, bool withPrefix) {
            // X8 always gives eight uppercase hex digits: 255 gives "000000FF", or "0x000000FF"
            // with the prefix.
            var str = value.ToString("X8", null);
            if (withPrefix) {
                str = "0x" + str;
            }
            return str;
        }


        public static UInt16 HighWord(UInt32 value) {
            // Both halves come from HUInt16; no bit work is done here.
            return HUInt16.GetHighPart(value);
        }


        public static UInt16 LowWord(UInt32 value) {
            return HUInt16.GetLowPart(value);
        }


        public static UInt32 Flag(int bitNo) {
            Contract.Requires<ArgumentOutOfRangeException>(bitNo >= 0);
            Contract.Requires<ArgumentOutOfRangeException>(bitNo < 32);
            Contract.Ensures((0 <= bitNo && bitNo < 32) || Contract.Result<UInt32>() == 0U);

            UInt32 flag = 0X1U;
            // 1 is shifted left by bitNo, which must be 0 to 31: bitNo 0 gives 1, bitNo 5 gives 32
            // and bitNo 31 gives 0x80000000.
            UInt32 res = (flag << bitNo);
            return res;
        }


        public static string ToFixedWidthStrEx(UInt32 value, int width, Char? overflowChar, char padChar) {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            var normalStr = value.ToString("D", null);
            // Pads with padChar, so 7 at width 3 with '0' gives "007"; the exact-fit and overflow
            // cases follow ToFixedWidthStr.
            if (normalStr.Length < width) {
                return new String(padChar, width - normalStr.Length) + normalStr;
            } else if (normalStr.Length == width || !overflowChar.HasValue) {
                return normalStr;
            } else {
                return new String(overflowChar.Value, width);
            }
        }


        public static UInt32 HexParse(string src) {
            // AllowHexSpecifier alone takes bare hex digits in either case, with no 0x prefix and
            // no surrounding whitespace: "ff" gives 255, while "0xff" and " ff" throw
            // FormatException. No provider is passed, so the current culture is used.
            UInt32 result = UInt32.Parse(src, NumberStyles.AllowHexSpecifier);
            return result;
        }


        public static UInt32 HexParse(string src, UInt32 def) {
            UInt32 result;
            // TryParse does not throw for bad text, so null, malformed input or a value above
            // 0xFFFFFFFF all return def.
            if (!UInt32.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 HexParse(string src, HHexParseOptions options) {
            // Styles and culture both come from options, so what counts as valid hex depends on
            // HHexParseOptions.
            UInt32 result = UInt32.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
            return result;
        }


        /// <summary>
        /// Same as the overload above, except that def replaces any failure.
        /// </summary>
        public static UInt32 HexParse(string src, HHexParseOptions options, UInt32 def) {
            UInt32 result;
            if (!UInt32.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out result)) {
                result = def;
            }
            return result;
        }


        public static bool TryHexParse(string src, out UInt32 dst) {
            // On failure UInt32.TryParse leaves dst at 0 and returns false.
            var res = UInt32.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out dst);
            return res;
        }


        public static bool TryHexParse(string src, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out dst);
            // def overrides the 0 that TryParse leaves in dst, while the return value still
            // reports the failure.
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static bool TryHexParse(string src, out UInt32 dst, out HParseValueException e) {
            // Parse is used instead of TryParse so that the cause, such as FormatException,
            // OverflowException or ArgumentNullException for null, can be captured.
            try {
                dst = UInt32.Parse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                // The cause is wrapped together with src, and dst gets HInvalid.UInt32, so both
                // out parameters are assigned before returning false.
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static bool TryHexParse(string src, UInt32 def, out UInt32 dst, out HParseValueException e) {
            try {
                dst = UInt32.Parse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                // Same as above, except that dst receives def on failure.
                dst = def;
                return false;
            }
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out UInt32 dst) {
            // Mirrors HexParse with options, reporting failure through the return value.
            var res = UInt32.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out dst);
            return res;
        }


        /// <summary>
        /// Options-driven parse; def replaces dst when it fails.
        /// </summary>
        public static bool TryHexParse(string src, HHexParseOptions options, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out UInt32 dst,
            out HParseValueException e) {
            try {
                // Same capture pattern as the plain TryHexParse, but styles and culture come from
                // options.
                dst = UInt32.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static bool TryHexParse(string src, HHexParseOptions options, UInt32 def, out UInt32 dst,
                out HParseValueException e) {
            try {
                dst = UInt32.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static UInt32 Parse(string src) {
            // NumberStyles.None accepts decimal digits only, with no sign, whitespace or group
            // separators: "42" works, while "+42", " 42" and "1,000" throw. No provider is given,
            // so the current culture applies.
            UInt32 result = UInt32.Parse(src, NumberStyles.None);
            return result;
        }


        public static UInt32 Parse(string src, UInt32 def) {
            UInt32 result;
            // Unlike Parse(src), this overload parses with Culture.Invariant, and any failure
            // returns def.
            if (!UInt32.TryParse(src, NumberStyles.None, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 Parse(string src, NumberStyles styles) {
            // Caller-chosen styles, always with Culture.Invariant; for example
            // NumberStyles.AllowLeadingWhite admits " 42".
            UInt32 result = UInt32.Parse(src, styles, Culture.Invariant);
            return result;
        }


        public static UInt32 Parse(string src, NumberStyles styles, UInt32 def) {
            // Invariant parse with caller styles; any failure, overflow included, gives def.
            UInt32 result;
            if (!UInt32.TryParse(src, styles, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 Parse(string src, IFormatProvider provider) {
            // Digits only, read with the given provider; a null provider means the current
            // culture.
            UInt32 result = UInt32.Parse(src, NumberStyles.None, provider);
            return result;
        }


        public static UInt32 Parse(string src, IFormatProvider provider, UInt32 def) {
            // Provider-specific digits-only parse with def as the fallback.
            UInt32 result;
            if (!UInt32.TryParse(src, NumberStyles.None, provider, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 Parse(string src, NumberStyles styles, IFormatProvider provider) {
            UInt32 result = UInt32.Parse(src, styles, provider);
            return result;
        }


        public static UInt32 Parse(string src, NumberStyles styles, IFormatProvider provider, UInt32 def) {
            UInt32 result;
            // All three inputs pass straight through; only the fallback to def is added.
            if (!UInt32.TryParse(src, styles, provider, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 ParseInvariant(string src) {
            // Same as Parse(src, Culture.Invariant): digits only, throwing on failure.
            UInt32 result = UInt32.Parse(src, NumberStyles.None, Culture.Invariant);
            return result;
        }


        public static UInt32 ParseInvariant(string src, UInt32 def) {
            // Returns def for anything that is not plain digits fitting in 32 bits.
            UInt32 result;
            if (!UInt32.TryParse(src, NumberStyles.None, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt32 ParseInvariant(string src, NumberStyles styles) {
            UInt32 result = UInt32.Parse(src, styles, Culture.Invariant);
            return result;
        }


        public static UInt32 ParseInvariant(string src, NumberStyles styles, UInt32 def) {
            UInt32 result;
            if (!UInt32.TryParse(src, styles, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static Boolean TryParse(string src, out UInt32 dst) {
            // A null provider selects the current culture.
            var res = UInt32.TryParse(src, NumberStyles.None, null, out dst);
            return res;
        }


        public static Boolean TryParse(string src, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, NumberStyles.None, null, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, out UInt32 dst) {
            // Caller styles, read under the current culture through the null provider.
            var res = UInt32.TryParse(src, styles, null, out dst);
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, styles, null, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, IFormatProvider provider, out UInt32 dst) {
            // Digits only, using the supplied provider.
            var res = UInt32.TryParse(src, NumberStyles.None, provider, out dst);
            return res;
        }


        public static Boolean TryParse(string src, IFormatProvider provider, UInt32 def, out UInt32 dst) {
            // def replaces dst only on failure; success keeps the parsed value.
            var res = UInt32.TryParse(src, NumberStyles.None, provider, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, out UInt32 dst) {
            var res = UInt32.TryParse(src, styles, provider, out dst);
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, UInt32 def,
                out UInt32 dst) {
            var res = UInt32.TryParse(src, styles, provider, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParseInvariant(string src, out UInt32 dst) {
            // Invariant counterpart of TryParse(src, out dst).
            var res = UInt32.TryParse(src, NumberStyles.None, Culture.Invariant, out dst);
            return res;
        }


        public static Boolean TryParseInvariant(string src, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, NumberStyles.None, Culture.Invariant, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, out UInt32 dst) {
            // Invariant culture with caller styles; dst is 0 after a failure.
            var res = UInt32.TryParse(src, styles, Culture.Invariant, out dst);
            return res;
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, UInt32 def, out UInt32 dst) {
            var res = UInt32.TryParse(src, styles, Culture.Invariant, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }

        #region with exceptions report

        /// <summary>
        /// Each report variant below calls UInt32.Parse inside try and turns any exception into an
        /// HParseValueException, so a parse failure is returned, not thrown. Without def, dst falls
        /// back to HInvalid.UInt32.
        /// </summary>
        public static Boolean TryParse(string src, out UInt32 dst, out HParseValueException e) {
            try {
                dst = UInt32.Parse(src, NumberStyles.None, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                // Both out parameters must be set on every path, so dst gets HInvalid.UInt32
                // alongside the report.
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParse(string src, UInt32 def, out UInt32 dst, out HParseValueException e) {
            try {
                // As above, but a failed parse leaves def in dst instead of HInvalid.UInt32.
                dst = UInt32.Parse(src, NumberStyles.None, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, out UInt32 dst, out HParseValueException e) {
            try {
                // Caller styles with the current culture.
                dst = UInt32.Parse(src, styles, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, UInt32 def, out UInt32 dst,
            out HParseValueException e) {
            try {
                dst = UInt32.Parse(src, styles, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParse(string src, IFormatProvider provider, out UInt32 dst,
            out HParseValueException e) {
            try {
                // Provider given, with styles fixed to digits only.
                dst = UInt32.Parse(src, NumberStyles.None, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParse(string src, IFormatProvider provider, UInt32 def, out UInt32 dst,
            out HParseValueException e) {
            try {
                dst = UInt32.Parse(src, NumberStyles.None, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }

        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, out UInt32 dst,
            out HParseValueException e) {
            try {
                // Style and provider are fully caller-controlled; the catch still converts any
                // failure.
                dst = UInt32.Parse(src, styles, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, UInt32 def,
            out UInt32 dst, out HParseValueException e) {
            try {
                // When parsing fails, dst takes def and e the wrapped cause.
                dst = UInt32.Parse(src, styles, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, out UInt32 dst, out HParseValueException e) {
            try {
                // Digits only under Culture.Invariant; an overflow such as "4294967296" is caught
                // and reported like bad text.
                dst = UInt32.Parse(src, NumberStyles.None, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, UInt32 def, out UInt32 dst, out HParseValueException e) {
            try {
                // Invariant digits-only parse with def as the fallback value.
                dst = UInt32.Parse(src, NumberStyles.None, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, out UInt32 dst,
            out HParseValueException e) {
            try {
                // Invariant culture with caller styles; a failure sets HInvalid.UInt32.
                dst = UInt32.Parse(src, styles, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt32;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, UInt32 def, out UInt32 dst,
            out HParseValueException e) {
            try {
                // Last variant: caller styles, Culture.Invariant, and def on failure plus the
                // report.
                dst = UInt32.Parse(src, styles, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }

        #endregion
    }
}
