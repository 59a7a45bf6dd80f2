/*
 * Converts flag text "1" or "0" into a bool, with an optional fallback for blank input. Every
 * Parse and TryParse overload ends in ParseEx, and the TryParse forms turn an HParseValueException
 * into a false result instead of letting it escape.
 */
namespace CommonHelpers
{
    #region Class HFlagParser

    public static class HFlagParser
    {
        public static bool Parse(string src)
        {
            return ParseEx(src, null);
        }

        public static bool Parse(string src
            , bool def)
        {
            return ParseEx(src, def);
        }

        public static bool TryParse
        (
            string src
            , out string dst
        )
        {
            bool value;
            HParseValueException e;
            bool ok = TryParse(src, out value, out e);
            // On success the bool is written back as its canonical text, so " 1 " yields "1"; on
            // failure dst is null.
            dst = ok ? (value ? "1" : "0") : null;
            return ok;
        }

        public static bool TryParse<T>
        (
            string src
            , bool def
            , out bool dst
        )
        {
            HParseValueException e;
            return TryParse(src, def, out dst, out e);
        }

        /// <summary>
        /// Only HParseValueException is caught, so any other exception raised while ParseEx checks
        /// src still reaches the caller.
        /// </summary>
        public static bool TryParse
        (
            string src
            , out bool dst
            , out HParseValueException e
        )
        {
            /// <remarks>Не проверяем аргументы, т.к. необходимо сохранить действие прикладного кода.</remarks>
            try
            {
                // Parse without a default is used here, so blank input fails rather than falling
                // back.
                dst = Parse(src);
            }
            catch (HParseValueException ex)
            {
                dst = false;
                e = ex;
                return false;
            }
            e = null;
            return true;
        }

        public static bool TryParse
        (
            string src
            , bool def
            , out bool dst
            , out HParseValueException e
        )
        {
            /// <remarks>Не проверяем аргументы, т.к. необходимо сохранить действие прикладного кода.</remarks>
            try
            {
                dst = Parse(src, def);
            }
            catch (HParseValueException ex)
            {
                dst = false;
                e = ex;
                return false;
            }
            e = null;
            return true;
        }

        public static bool ParseEx(string src
            , bool? def)
        {
            HArgChecking.VerifyNotNull(src);
            // Trimming first makes " 0 " and "0" equal and sends whitespace-only text to the empty
            // case.
            src = src.Trim();
            switch (src)
            {
                case "":
                    // Blank text returns def when one is given; with def null it leaves the switch
                    // and reaches the empty-string throw below, e.g. "" with def true gives true,
                    // while "" with null throws.
                    if (def != null)
                        return def.Value;
                    break;
                case "0":
                    return false;
                case "1":
                    return true;
                // Matching is exact, so text such as "true" or "01" is rejected; only the single
                // characters 0 and 1 pass.
                default:
                    throw new HParseValueException("Incorrect flag value (not 1 or 0).");
            }
            throw new HParseValueException("Empty string for flag value.");
        }
    }

    #endregion
}
