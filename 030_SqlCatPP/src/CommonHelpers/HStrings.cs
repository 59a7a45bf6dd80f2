/*
 * String helpers: comparisons that accept null, blank and empty conversions, and line-ending
 * normalization. HString's text methods hand off to HTextBuilder.ConvertAsText, which drops each
 * '\r' and turns each '\n' into Environment.NewLine. OperationFailedException and SqlPPException
 * pass their messages through it.
 */
using System;
using System.Linq;
using System.Text;
namespace CommonHelpers
{
    internal static class HString
    {
        public static bool Equals([HOptional] string str_1, [HOptional] string str_2) { return (CompareOrdinal(str_1, str_2) == 0); }
        public static bool Equals([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) { return (CompareOrdinal(str_1, str_2, ignoreCase) == 0); }
        public static bool EqualsInvariant([HOptional] string str_1, [HOptional] string str_2) { return (CompareInvariant(str_1, str_2) == 0); }
        public static bool EqualsInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) { return (CompareInvariant(str_1, str_2, ignoreCase) == 0); }
        public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2) { return CompareOrdinal(str_1, str_2, false); }
        /// <summary>
        /// Ordinal comparison; String.Compare treats null as less than any string and two nulls as
        /// equal, so Equals(null, null) is true.
        /// </summary>
        public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) { return String.Compare(str_1, str_2, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal); }
        public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2) { return CompareInvariant(str_1, str_2, false); }
        public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) { return String.Compare(str_1, str_2, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture); }
        /// <summary>
        /// Null is not blank and gives false, while the empty string and all-whitespace strings are
        /// blank; so BlankAsEmpty and BlankAsNull pass null through unchanged.
        /// </summary>
        public static bool IsBlank([HOptional] string str) { if (str == null) return false; else foreach (char ch in str) if (!Char.IsWhiteSpace(ch)) return false; return true; }
        [HStrictResult]
        public static char LastChar(string str) { HArgChecking.VerifyNotNull(str); if (str == "") throw new ArgumentException("Can not extract last character from empty string."); return str[str.Length - 1]; }
        public static char? LastCharOrNull([HOptional] string str) { return (string.IsNullOrEmpty(str) ? default(char?) : str[str.Length - 1]); }
        public static bool StartsWithWhiteSpace([HOptional] string str) { return !String.IsNullOrEmpty(str) && Char.IsWhiteSpace(str[0]); }
        /// <summary>
        /// The emptiness check runs first, so LastChar is never reached with an empty string and
        /// cannot throw here.
        /// </summary>
        public static bool EndsWithWhiteSpace([HOptional] string str) { return !String.IsNullOrEmpty(str) && Char.IsWhiteSpace(LastChar(str)); }
        public static bool HasBoundaryWhiteSpace([HOptional] string str) { return StartsWithWhiteSpace(str) || EndsWithWhiteSpace(str); }
        public static string NullAsEmpty([HOptional] string str) { return str ?? ""; }
        public static string BlankAsEmpty(string str) { return IsBlank(str) ? "" : str; }
        [HOptionalResult]
        public static string EmptyAsNull([HOptional] string str) { return (str == "") ? null : str; }
        [HOptionalResult]
        public static string BlankAsNull([HOptional] string str) { return IsBlank(str) ? null : str; }
        public static string ConvertAsText(string multilineStr) { HArgChecking.VerifyNotNull(multilineStr); return HTextBuilder.ConvertAsText(multilineStr).ToString(); }
        /// <summary>
        /// Also stores the converted text back into the caller's variable.
        /// </summary>
        public static string ConvertAsText(ref string multilineStr) { return multilineStr = ConvertAsText(multilineStr); }
        /// <summary>
        /// Formats first and normalizes afterwards, so line breaks that come in through the
        /// parameters are converted too.
        /// </summary>
        public static string FormatAsText(string multilineStrFmt, params object[] parameters) { HArgChecking.VerifyNotNull(multilineStrFmt); HArgChecking.VerifyNotNulls(parameters); return ConvertAsText(String.Format(multilineStrFmt, parameters)); }
    }
    public static class HTextBuilder
    {
        public static StringBuilder ConvertAsText(string multilineStr) { HArgChecking.VerifyNotNull(multilineStr); return ConvertAsText(new StringBuilder(multilineStr)); }
        /// <summary>
        /// Each '\n' becomes Environment.NewLine and each '\r' is dropped: "a\r\nb" and "a\nb" both
        /// give a, newline, b, while a lone '\r' in "a\rb" gives "ab".
        /// </summary>
        public static StringBuilder ConvertAsText(StringBuilder multilineBld) { HArgChecking.VerifyNotNull(multilineBld); StringBuilder txtBld = new StringBuilder(); for (int i = 0; i < multilineBld.Length; i++) { char ch = multilineBld[i]; if (ch == '\n') txtBld.AppendLine(); else if (ch == '\r') { } else txtBld.Append(ch); } return txtBld; }
    }
}
