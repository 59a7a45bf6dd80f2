/*
 * Gives UInt64 the same toolkit that HUInt32 has for 32-bit values: decimal text, fixed widths
 * padded with spaces or zeros with an overflow fill, sixteen-digit hex, 32-bit halves, single-bit
 * masks and a grid of parse and try-parse overloads. Decimal overloads without explicit styles
 * parse with NumberStyles.None, and hex ones use AllowHexSpecifier or the styles from
 * HHexParseOptions. A def argument replaces the result on failure, and the report variants catch
 * every exception from UInt64.Parse and wrap it with HParseValueExceptionCreator.Create. HUIntPtr
 * forwards to this class when pointers are 8 bytes.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;


namespace CommonHelpers.WASM {
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    public static class HUInt64 {
        /// <summary>
        /// Powers 10^0 through 10^19, one per index; ToDigitalStr compares the value against
        /// powOf10[width] to find values with more than width digits.
        /// </summary>
        private static UInt64[] powOf10;

        static HUInt64() {
            powOf10 = new UInt64[] { 1U, 10U, 100U, 1000U, 10000U, 100000U, 1000000U, 10000000U,
                100000000U, 1000000000U, 10000000000U, 100000000000U, 1000000000000U, 10000000000000U,
                100000000000000U, 1000000000000000U, 10000000000000000U, 100000000000000000U, 1000000000000000000U,
                10000000000000000000U };
        }

        /// <summary>
        /// The largest UInt64, 18446744073709551615, has 20 digits, so this width never overflows.
        /// </summary>
        public const int StdMaxWidth = 20;

        public static string ToNormalString(UInt64 value) {
            // D format with the current culture gives digits only, e.g. 0 gives "0".
            string res = value.ToString("D", null);

            return res;
        }

        /// <param name="overflowChar">Null значение позволяет вернуть результат большей длины чем ширина</param>
        public static string ToFixedWidthStr(UInt64 value, int width = HUInt64.StdMaxWidth,
                    Char? overflowChar = '*') {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            var normalStr = value.ToString("D", null);
            // Right-aligns with spaces: 7 at width 3 gives "  7".
            if (normalStr.Length < width) {
                return new String(' ', width - normalStr.Length) + normalStr;
            } else if (normalStr.Length == width || overflowChar == null) {
                return normalStr;
            } else {
                return new String(overflowChar.Value, width);
            }
        }


        public static string ToDigitalStr(UInt64 value, int width = HUInt64.StdMaxWidth,
                    Char? overflowChar = '*') {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            // The index check keeps powOf10[width] in range, and at width 20 or more the test is
            // skipped because no UInt64 is wider. Example: 123456 at width 4 is >= 10000, so
            // "****" is returned.
            if ((width < powOf10.Length) && (value >= powOf10[width])) {
                if (overflowChar != null) {
                    return new String(overflowChar.Value, width);
                }
            }
            // Zero-pads with no overflow char, so digits are never replaced here: 123 at width 6
            // gives "000123".
            return HUInt64.ToFixedWidthStrEx(value, width, null, '0');
        }


        public static string ToHexString(UInt64 value) {
            // The one-argument form adds the 0x prefix.
            return HUInt64.ToHexString(value, true);
        }


        public static string ToHexString(UInt64 value, bool withPrefix) {
            // X16 pads to sixteen uppercase hex digits: 1 gives "0000000000000001".
            var str = value.ToString("X16", null);
            if (withPrefix) {
                str = "0x" + str;
            }
            return str;
        }


        public static UInt32 HighPart(UInt64 value) {
            // Upper 32 bits: 0x1122334455667788 gives 0x11223344.
            return (UInt32)(value >> 32);
        }


        public static UInt32 LowPart(UInt64 value) {
            // The cast keeps the low 32 bits: 0x1122334455667788 gives 0x55667788.
            return (UInt32)value;
        }


        public static UInt64 Flag(int bitNo) {
            Contract.Requires<ArgumentOutOfRangeException>(bitNo >= 0);
            Contract.Requires<ArgumentOutOfRangeException>(bitNo < 64);
            Contract.Ensures((0 <= bitNo && bitNo < 64) || Contract.Result<UInt64>() == 0U);

            UInt64 flag = 0X1U;
            // The ulong 1 is shifted by bitNo, which must be 0 to 63: bitNo 40 gives
            // 0x10000000000.
            UInt64 res = (flag << bitNo);
            return res;
        }


        public static string ToFixedWidthStrEx(UInt64 value, int width, Char? overflowChar, char padChar) {
            Contract.Requires<ArgumentOutOfRangeException>(width >= 1);

            var normalStr = value.ToString("D", null);
            // padChar fills the left side: 5 at width 4 with '0' gives "0005".
            if (normalStr.Length < width) {
                return new String(padChar, width - normalStr.Length) + normalStr;
            } else if (normalStr.Length == width || !overflowChar.HasValue) {
                return normalStr;
            } else {
                return new String(overflowChar.Value, width);
            }
        }


        public static UInt64 HexParse(string src) {
            // Bare hex digits only, read with the current culture: "FFFFFFFFFFFFFFFF" gives the
            // maximum value, while "10000000000000000" overflows and throws.
            UInt64 result = UInt64.Parse(src, NumberStyles.AllowHexSpecifier);
            return result;
        }


        public static UInt64 HexParse(string src, UInt64 def) {
            UInt64 result;
            // TryParse with Culture.Invariant; null, malformed or overflowing input yields def.
            if (!UInt64.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 HexParse(string src, HHexParseOptions options) {
            // Styles and culture are taken from options instead of being fixed here.
            UInt64 result = UInt64.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
            return result;
        }


        public static UInt64 HexParse(string src, HHexParseOptions options, UInt64 def) {
            UInt64 result;
            // Returns def when the options-based parse fails.
            if (!UInt64.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out result)) {
                result = def;
            }
            return result;
        }


        public static bool TryHexParse(string src, out UInt64 dst) {
            // Returns false with dst 0 on failure; "0x10" fails because the prefix is not
            // accepted.
            var res = UInt64.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out dst);
            return res;
        }


        public static bool TryHexParse(string src, UInt64 def, out UInt64 dst) {
            // The return value still tells whether def was used.
            var res = UInt64.TryParse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static bool TryHexParse(string src, out UInt64 dst, out HParseValueException e) {
            try {
                // Parse runs inside try so that the original exception can be kept for the report.
                dst = UInt64.Parse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                // e wraps src and the cause, and dst is set to HInvalid.UInt64, so both out values
                // are assigned before returning false.
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static bool TryHexParse(string src, UInt64 def, out UInt64 dst, out HParseValueException e) {
            try {
                dst = UInt64.Parse(src, NumberStyles.AllowHexSpecifier, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                // Same wrapping, but def becomes dst.
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out UInt64 dst) {
            // Options-driven try-parse with no fallback beyond the 0 that TryParse leaves.
            var res = UInt64.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out dst);
            return res;
        }


        public static bool TryHexParse(string src, HHexParseOptions options, UInt64 def, out UInt64 dst) {
            // def replaces dst when the options-based parse fails; the return value still reports
            // it.
            var res = UInt64.TryParse(src, options.GetStdNumberStyles(), options.GetStdCulture(), out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Options-driven parse, with the exception captured in e on failure.
                dst = UInt64.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                // dst is set to HInvalid.UInt64 alongside e.
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static bool TryHexParse(string src, HHexParseOptions options, UInt64 def, out UInt64 dst,
                out HParseValueException e) {
            try {
                // Options plus def plus report: the most complete hex overload.
                dst = UInt64.Parse(src, options.GetStdNumberStyles(), options.GetStdCulture());
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static UInt64 Parse(string src) {
            // Decimal digits only, with the current culture: "18446744073709551615" parses,
            // "18446744073709551616" throws OverflowException, and "-1" throws FormatException.
            UInt64 result = UInt64.Parse(src, NumberStyles.None);
            return result;
        }


        public static UInt64 Parse(string src, UInt64 def) {
            UInt64 result;
            // Unlike Parse(src), this overload uses Culture.Invariant, and every failure returns
            // def.
            if (!UInt64.TryParse(src, NumberStyles.None, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 Parse(string src, NumberStyles styles) {
            // Styles are chosen by the caller, and the culture is fixed to Culture.Invariant.
            UInt64 result = UInt64.Parse(src, styles, Culture.Invariant);
            return result;
        }


        public static UInt64 Parse(string src, NumberStyles styles, UInt64 def) {
            // Invariant culture, caller styles, def on failure.
            UInt64 result;
            if (!UInt64.TryParse(src, styles, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 Parse(string src, IFormatProvider provider) {
            // Only digits, interpreted through provider; a null provider means the current
            // culture.
            UInt64 result = UInt64.Parse(src, NumberStyles.None, provider);
            return result;
        }


        public static UInt64 Parse(string src, IFormatProvider provider, UInt64 def) {
            UInt64 result;
            // Provider-based digits-only parse, def on any failure.
            if (!UInt64.TryParse(src, NumberStyles.None, provider, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 Parse(string src, NumberStyles styles, IFormatProvider provider) {
            UInt64 result = UInt64.Parse(src, styles, provider);
            return result;
        }


        public static UInt64 Parse(string src, NumberStyles styles, IFormatProvider provider, UInt64 def) {
            UInt64 result;
            // Falls back to def on any TryParse failure.
            if (!UInt64.TryParse(src, styles, provider, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 ParseInvariant(string src) {
            // Digits only with Culture.Invariant, throwing on failure.
            UInt64 result = UInt64.Parse(src, NumberStyles.None, Culture.Invariant);
            return result;
        }


        public static UInt64 ParseInvariant(string src, UInt64 def) {
            UInt64 result;
            // Invariant digits-only parse that does not throw and returns def on failure.
            if (!UInt64.TryParse(src, NumberStyles.None, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static UInt64 ParseInvariant(string src, NumberStyles styles) {
            // Caller styles with Culture.Invariant; throws on failure.
            UInt64 result = UInt64.Parse(src, styles, Culture.Invariant);
            return result;
        }


        public static UInt64 ParseInvariant(string src, NumberStyles styles, UInt64 def) {
            UInt64 result;
            if (!UInt64.TryParse(src, styles, Culture.Invariant, out result)) {
                result = def;
            }
            return result;
        }


        public static Boolean TryParse(string src, out UInt64 dst) {
            // A null provider means the current culture.
            var res = UInt64.TryParse(src, NumberStyles.None, null, out dst);
            return res;
        }


        public static Boolean TryParse(string src, UInt64 def, out UInt64 dst) {
            var res = UInt64.TryParse(src, NumberStyles.None, null, out dst);
            // def replaces the 0 left in dst, and the false return remains.
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, out UInt64 dst) {
            // Caller styles, current culture.
            var res = UInt64.TryParse(src, styles, null, out dst);
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, UInt64 def, out UInt64 dst) {
            var res = UInt64.TryParse(src, styles, null, out dst);
            // def replaces dst when the styles-based parse fails.
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, IFormatProvider provider, out UInt64 dst) {
            var res = UInt64.TryParse(src, NumberStyles.None, provider, out dst);
            return res;
        }


        public static Boolean TryParse(string src, IFormatProvider provider, UInt64 def, out UInt64 dst) {
            // Digits through provider, def on failure.
            var res = UInt64.TryParse(src, NumberStyles.None, provider, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, out UInt64 dst) {
            var res = UInt64.TryParse(src, styles, provider, out dst);
            return res;
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, UInt64 def,
                out UInt64 dst) {
            // All parameters are chosen by the caller; def covers failure.
            var res = UInt64.TryParse(src, styles, provider, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParseInvariant(string src, out UInt64 dst) {
            // Invariant, digits only; dst is 0 when false is returned.
            var res = UInt64.TryParse(src, NumberStyles.None, Culture.Invariant, out dst);
            return res;
        }


        public static Boolean TryParseInvariant(string src, UInt64 def, out UInt64 dst) {
            var res = UInt64.TryParse(src, NumberStyles.None, Culture.Invariant, out dst);
            // Invariant, digits only, def on failure; the bool shows whether def was used.
            if (!res) {
                dst = def;
            }
            return res;
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, out UInt64 dst) {
            // Invariant culture with caller styles.
            var res = UInt64.TryParse(src, styles, Culture.Invariant, out dst);
            return res;
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, UInt64 def, out UInt64 dst) {
            // As above, with def as the fallback.
            var res = UInt64.TryParse(src, styles, Culture.Invariant, out dst);
            if (!res) {
                dst = def;
            }
            return res;
        }

        #region with exceptions report

        /// <summary>
        /// The remaining overloads report failures through e instead of throwing. Each has a twin
        /// taking def, and the others fall back to HInvalid.UInt64.
        /// </summary>
        public static Boolean TryParse(string src, out UInt64 dst, out HParseValueException e) {
            try {
                dst = UInt64.Parse(src, NumberStyles.None, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParse(string src, UInt64 def, out UInt64 dst, out HParseValueException e) {
            try {
                // Same digits-only parse; on failure dst becomes def and e holds the cause.
                dst = UInt64.Parse(src, NumberStyles.None, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, out UInt64 dst, out HParseValueException e) {
            try {
                // Caller styles with the current culture inside the try.
                dst = UInt64.Parse(src, styles, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, UInt64 def, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Caller styles, current culture, def on failure.
                dst = UInt64.Parse(src, styles, null);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParse(string src, IFormatProvider provider, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Provider-based digits-only parse, with any failure wrapped in e.
                dst = UInt64.Parse(src, NumberStyles.None, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParse(string src, IFormatProvider provider, UInt64 def, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Provider-based parse with def on failure and e filled.
                dst = UInt64.Parse(src, NumberStyles.None, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }

        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Styles and provider are both supplied; any exception ends up in e.
                dst = UInt64.Parse(src, styles, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParse(string src, NumberStyles styles, IFormatProvider provider, UInt64 def,
            out UInt64 dst, out HParseValueException e) {
            try {
                // Fully specified parse with def on failure.
                dst = UInt64.Parse(src, styles, provider);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, out UInt64 dst, out HParseValueException e) {
            try {
                // Invariant digits only; for example "12a" fails with FormatException, which is
                // wrapped in e.
                dst = UInt64.Parse(src, NumberStyles.None, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, UInt64 def, out UInt64 dst, out HParseValueException e) {
            try {
                // Invariant digits only, def on failure.
                dst = UInt64.Parse(src, NumberStyles.None, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = def;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Invariant culture with caller styles; a failure leaves HInvalid.UInt64 in dst.
                dst = UInt64.Parse(src, styles, Culture.Invariant);
                e = null;
                return true;
            }
            catch (Exception ex) {
                e = HParseValueExceptionCreator.Create(src, ex);
                dst = HInvalid.UInt64;
                return false;
            }
        }


        public static Boolean TryParseInvariant(string src, NumberStyles styles, UInt64 def, out UInt64 dst,
            out HParseValueException e) {
            try {
                // Last of the grid: invariant culture, caller styles, def plus the report.
                dst = UInt64.Parse(src, styles, Culture.Invariant);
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
