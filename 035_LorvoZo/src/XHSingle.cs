/*
 * Formats and parses float values using the invariant culture. ToNormalString gives exponential
 * notation, and IsFiniteNumber separates ordinary numbers from NaN and infinities. Every Parse and
 * TryParse overload forwards to a shared generic parser with float as the type argument:
 * XHValueParser when neither NumberStyles nor an invariant variant is involved, XHNumParser
 * otherwise. The static constructor runs before any member is first used.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace LorvoZo
{
    /// <summary>
    /// Unlike the sbyte and ushort helpers, no CLSCompliant(false) attribute is needed, because
    /// float is a CLS-compliant type.
    /// </summary>
    public static class XHSingle
    {
        #region Number Ops

        [NotNull]
        public static string ToNormalString(float value)
        {
            // "E" uses the default six decimals and a three-digit signed exponent, so 1.5f becomes
            // "1.500000E+000" and -0.001f becomes "-1.000000E-003". NaN and infinities come out as
            // their invariant symbols.
            return value.ToString(@"E", NumberFormatInfo.InvariantInfo);
        }

        public static bool IsFiniteNumber(float value)
        {
            // Returns false for NaN, positive infinity and negative infinity. Zero, subnormals and
            // float.MaxValue all count as finite.
            return !float.IsNaN(value) && !float.IsInfinity(value);
        }

        /// <summary>
        /// Runs LorvoZo_Core.Access() once before first use of any member of this type.
        /// </summary>
        static XHSingle()
        {
            LorvoZo_Core.Access();
        }

        #endregion

        #region Parsing

        public static float Parse(string src)
        {
            // Overloads without NumberStyles go to XHValueParser, and those with NumberStyles go
            // to XHNumParser. The result is whatever that parser produces for float.
            return XHValueParser.Parse<float>(src);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static float Parse(string src, float def)
        {
            // The def value is passed through unchanged. Its effect is decided inside
            // XHValueParser.
            return XHValueParser.Parse<float>(src, def);
        }

        public static float Parse(string src, NumberStyles styles)
        {
            // NumberStyles flows straight to XHNumParser, so allowing an exponent, decimal point
            // or thousands separators depends entirely on the styles the caller passes.
            return XHNumParser.Parse<float>(src, styles);
        }

        public static float Parse(string src, NumberStyles styles, float def)
        {
            return XHNumParser.Parse<float>(src, styles, def);
        }

        public static float Parse(string src, IFormatProvider provider)
        {
            return XHValueParser.Parse<float>(src, provider);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static float Parse(string src, IFormatProvider provider, float def)
        {
            return XHValueParser.Parse<float>(src, provider, def);
        }

        public static float Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return XHNumParser.Parse<float>(src, styles, provider);
        }

        public static float Parse(string src, NumberStyles styles, IFormatProvider provider, float def)
        {
            return XHNumParser.Parse<float>(src, styles, provider, def);
        }

        public static float ParseInvariant(string src)
        {
            // The invariant overloads take no provider and instead call XHNumParser's invariant
            // entry points, which pairs them with the invariant output of ToNormalString.
            return XHNumParser.ParseInvariant<float>(src);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "RedundantOverload.Local")]
        public static float ParseInvariant(string src, float def)
        {
            return XHNumParser.ParseInvariant<float>(src, def);
        }

        public static float ParseInvariant(string src, NumberStyles styles)
        {
            return XHNumParser.ParseInvariant<float>(src, styles);
        }

        public static float ParseInvariant(string src, NumberStyles styles, float def)
        {
            return XHNumParser.ParseInvariant<float>(src, styles, def);
        }

        public static bool TryParse(string src, out float dst)
        {
            // TryParse variants return the parser's success flag and fill dst through the out
            // parameter. The generic type is inferred from the float out argument.
            return XHValueParser.TryParse(src, out dst);
        }

        public static bool TryParse(string src, float def, out float dst)
        {
            return XHValueParser.TryParse(src, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, out float dst)
        {
            return XHNumParser.TryParse(src, styles, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, float def, out float dst)
        {
            return XHNumParser.TryParse(src, styles, def, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, out float dst)
        {
            return XHValueParser.TryParse(src, provider, out dst);
        }

        public static bool TryParse(string src, IFormatProvider provider, float def, out float dst)
        {
            return XHValueParser.TryParse(src, provider, def, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out float dst)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, float def, out float dst)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst);
        }

        public static bool TryParseInvariant(string src, out float dst)
        {
            return XHNumParser.TryParseInvariant(src, out dst);
        }

        public static bool TryParseInvariant(string src, float def, out float dst)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out float dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, float def, out float dst)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst);
        }

        /// <summary>
        /// These overloads also return an XHParseValueException through e, from the same parser the
        /// matching overload without e uses.
        /// </summary>
        public static bool TryParse(string src, out float dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, out dst, out e);
        }

        public static bool TryParse(string src, float def, out float dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, out float dst, out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, float def, out float dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, def, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, out float dst, out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, out dst, out e);
        }

        public static bool TryParse(string src, IFormatProvider provider, float def, out float dst,
            out XHParseValueException e)
        {
            return XHValueParser.TryParse(src, provider, def, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out float dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, out dst, out e);
        }

        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, float def, out float dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParse(src, styles, provider, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, out float dst, out XHParseValueException e)
        {
            // All four invariant TryParse forms with e delegate to XHNumParser, matching the
            // parser chosen by the invariant forms without e.
            return XHNumParser.TryParseInvariant(src, out dst, out e);
        }

        public static bool TryParseInvariant(string src, float def, out float dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, def, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, out float dst, out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, out dst, out e);
        }

        public static bool TryParseInvariant(string src, NumberStyles styles, float def, out float dst,
            out XHParseValueException e)
        {
            return XHNumParser.TryParseInvariant(src, styles, def, out dst, out e);
        }

        #endregion
    }
}
