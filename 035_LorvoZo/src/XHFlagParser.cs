/*
 * Parses "0" and "1" flag strings into Boolean, with every overload reaching ParseEx, which trims
 * the input, maps an empty string to an optional default and throws XHParseValueException for
 * anything else. The TryParse overloads catch only that exception type and turn it into a false
 * result, so exceptions of other types still propagate.
 */
using System;

namespace LorvoZo
{
    public static class XHFlagParser
    {
        public static Boolean Parse(String src)
        {
            return ParseEx(src, null);
        }

        public static Boolean Parse(String src, Boolean def)
        {
            return ParseEx(src, def);
        }

        /// <summary>
        /// This overload gives the parsed flag as "1" or "0", or null when parsing fails.
        /// </summary>
        public static Boolean TryParse(String src, out String dst)
        {
            Boolean flag;
            XHParseValueException e;
            Boolean ok = TryParse(src, out flag, out e);
            dst = ok ? (flag ? "1" : "0") : null;
            return ok;
        }

        public static Boolean TryParse<T>(String src, Boolean def, out Boolean dst)
        {
            XHParseValueException e;
            return TryParse(src, def, out dst, out e);
        }

        public static Boolean TryParse(String src, out Boolean dst, out XHParseValueException e)
        {
            try
            {
                dst = Parse(src);
            }
            catch (XHParseValueException error)
            {
                // dst is false on failure, which looks the same as a parsed "0" unless the return
                // value is checked.
                dst = false;
                e = error;
                return false;
            }
            e = null;
            return true;
        }

        public static Boolean TryParse(String src, Boolean def, out Boolean dst, out XHParseValueException e)
        {
            try
            {
                dst = Parse(src, def);
            }
            catch (XHParseValueException error)
            {
                dst = false;
                e = error;
                return false;
            }
            e = null;
            return true;
        }

        public static Boolean ParseEx(String src, Boolean? def)
        {
            XHArgChecking.VerifyNotNull(src);
            // Trimming lets " 1 " parse as true and makes whitespace-only input count as empty;
            // words such as "true" or "yes" are not accepted.
            src = src.Trim();
            switch (src)
            {
                case "":
                    // def applies only to the empty case, so "2" still throws even when a default
                    // is given.
                    if (def.HasValue) return def.Value;
                    throw new XHParseValueException("Empty string for flag value.");
                case "0":
                    return false;
                case "1":
                    return true;
            }
            throw new XHParseValueException("Incorrect flag value (not 1 or 0).");
        }
    }
}
