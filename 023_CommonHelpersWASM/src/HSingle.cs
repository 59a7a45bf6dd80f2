/*
 * Formats, classifies and parses single-precision floats. Text output uses the invariant culture,
 * and IsFiniteNumber separates ordinary numbers from NaN and infinities. The parsing overloads
 * default to NumberStyles.Float and a null (current-culture) provider and chain down to
 * Single.Parse or Single.TryParse, with optional default substitution and HParseValueException
 * reporting.
 */
using System;
using System.Globalization;

namespace CommonHelpers.WASM
{
    public static class HSingle
    {
        /// <summary>
        /// With the invariant culture, the decimal separator is always '.', so 0.5f gives "0.5".
        /// </summary>
        public static string ToNormalString(float value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// NaN, positive infinity and negative infinity give false; every other float, including
        /// zero, gives true.
        /// </summary>
        public static bool IsFiniteNumber(float value)
        {
            if (Single.IsNaN(value))
                return false;

            if (Single.IsInfinity(value))
                return false;

            return true;
        }


        /// <summary>
        /// NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point and
        /// an exponent, but no thousands separators. Under the invariant culture, "1e3" gives 1000
        /// while "1,000" is rejected.
        /// </summary>
        public static float Parse(string src)
        {
            return Parse(src, NumberStyles.Float, (IFormatProvider)null);
        }


        /// <summary>
        /// Returns def instead of throwing when the text is null or is not a float.
        /// </summary>
        public static float Parse(string src, float def)
        {
            return Parse(src, NumberStyles.Float, null, def);
        }


        public static float Parse(string src, NumberStyles styles)
        {
            return Parse(src, styles, null);
        }


        public static float Parse(string src, NumberStyles styles, float def)
        {
            return Parse(src, styles, null, def);
        }


        public static float Parse(string src, IFormatProvider provider)
        {
            return Parse(src, NumberStyles.Float, provider);
        }


        public static float Parse(string src, IFormatProvider provider, float def)
        {
            return Parse(src, NumberStyles.Float, provider, def);
        }


        /// <summary>
        /// The throwing core; the decimal separator follows provider, or the current culture when
        /// provider is null.
        /// </summary>
        public static float Parse(string src, NumberStyles styles, IFormatProvider provider)
        {
            return Single.Parse(src, styles, provider);
        }


        /// <summary>
        /// Null returns def immediately. Otherwise TryParse stores the parsed number or def in dst,
        /// and its result is not needed.
        /// </summary>
        public static float Parse(string src, NumberStyles styles, IFormatProvider provider, float def)
        {
            if (src == null)
                return def;

            float dst;
            TryParse(src, styles, provider, def, out dst);
            return dst;
        }


        /// <summary>
        /// Invariant parse: "3.5" is read as 3.5 regardless of the thread culture.
        /// </summary>
        public static float ParseInvariant(string src)
        {
            return Parse(src, CultureInfo.InvariantCulture);
        }


        public static float ParseInvariant(string src, float def)
        {
            return Parse(src, CultureInfo.InvariantCulture, def);
        }


        public static float ParseInvariant(string src, NumberStyles styles)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture);
        }


        public static float ParseInvariant(string src, NumberStyles styles, float def)
        {
            return Parse(src, styles, CultureInfo.InvariantCulture, def);
        }



        public static bool TryParse(string src, out float dst)
        {
            return TryParse(src, NumberStyles.Float, null, out dst);
        }


        public static bool TryParse(string src, float def, out float dst)
        {
            return TryParse(src, NumberStyles.Float, null, def, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, out float dst)
        {
            return TryParse(src, styles, null, out dst);
        }


        public static bool TryParse(string src, NumberStyles styles, float def, out float dst)
        {
            return TryParse(src, styles, null, def, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, out float dst)
        {
            return TryParse(src, NumberStyles.Float, provider, out dst);
        }


        public static bool TryParse(string src, IFormatProvider provider, float def, out float dst)
        {
            return TryParse(src, NumberStyles.Float, provider, def, out dst);
        }


        /// <summary>
        /// Thin wrapper; after a failure dst holds 0.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out float dst)
        {
            return Single.TryParse(src, styles, provider, out dst);
        }


        /// <summary>
        /// Returns false with def for null or unreadable text. def is assigned after the call
        /// because a failed Single.TryParse has written 0 into dst.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, float def, out float dst)
        {
            if (src == null)
            {
                dst = def;
                return false;
            }

            if (Single.TryParse(src, styles, provider, out dst))
                return true;

            dst = def;
            return false;
        }


        public static bool TryParseInvariant(string src, out float dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, float def, out float dst)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out float dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, float def, out float dst)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst);
        }


        public static bool TryParse(string src, out float dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Float, null, out dst, out e);
        }


        public static bool TryParse(string src, float def, out float dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Float, null, def, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, out float dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, out dst, out e);
        }


        public static bool TryParse(string src, NumberStyles styles, float def, out float dst, out HParseValueException e)
        {
            return TryParse(src, styles, null, def, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, out float dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Float, provider, out dst, out e);
        }


        public static bool TryParse(string src, IFormatProvider provider, float def, out float dst, out HParseValueException e)
        {
            return TryParse(src, NumberStyles.Float, provider, def, out dst, out e);
        }


        /// <summary>
        /// Also reports failures as an HParseValueException: null text gives dst 0 and an exception
        /// with a null type; other failures give one typed as Single.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, out float dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = 0;
                e   = new HParseValueException(src, (Type)null);
                return false;
            }


            bool success = Single.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                e = new HParseValueException(src, typeof(Single));
                return false;
            }
        }


        /// <summary>
        /// A null src returns true with def and no exception. Unreadable text returns false with
        /// def and an exception object.
        /// </summary>
        public static bool TryParse(string src, NumberStyles styles, IFormatProvider provider, float def, out float dst, out HParseValueException e)
        {
            if (src == null)
            {
                dst = def;
                e   = null;
                return true;
            }


            bool success = Single.TryParse(src, styles, provider, out dst);
            if (success)
            {
                e = null;
                return true;
            }
            else
            {
                dst = def;
                e   = new HParseValueException(src, typeof(Single));
                return false;
            }
        }


        /// <summary>
        /// Invariant forms; CultureInfo.InvariantCulture becomes the provider.
        /// </summary>
        public static bool TryParseInvariant(string src, out float dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, float def, out float dst, out HParseValueException e)
        {
            return TryParse(src, CultureInfo.InvariantCulture, def, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, out float dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, out dst, out e);
        }


        public static bool TryParseInvariant(string src, NumberStyles styles, float def, out float dst, out HParseValueException e)
        {
            return TryParse(src, styles, CultureInfo.InvariantCulture, def, out dst, out e);
        }
    }
}
