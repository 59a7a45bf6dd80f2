/*
 * Collects static string helpers, many of which give a defined result for null input. They map
 * between empty, blank and null strings, compare strings or match them against lists, and test
 * first and last characters. They also skip runs of characters at a cursor, join values with
 * separators, walk characters, find the shortest or longest string and split text. Most overloads
 * fix a comparison mode or an option and forward to one worker, such as ListIndexOf with a
 * callback, GetMinOrMaxLength or Split with a char array, so changing a worker changes every front
 * end built on it. Nothing keeps state between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Diagnostics.Contracts;

namespace CommonHelpers.WASM {
    /// <summary>
    /// Helper methods for strings, including methods for null-strings
    /// </summary>
    public static partial class HString {
        #region Substitutions

        /// <summary>
        /// Appends the null-as-empty text count times, so count 0 or a null or empty str gives an
        /// empty string and Repeat("ab", 3) gives "ababab". The builder is presized to the final
        /// length.
        /// </summary>
        public static string Repeat(string str, int count) {
            Contract.Requires<ArgumentOutOfRangeException>(count >= 0);

            var str2 = HString.NullAsEmpty(str);
            var builder = new StringBuilder(str2.Length * count);
            for (int i = 0; i < count; i++) {
                builder.Append(str2);
            }
            return builder.ToString();
        }


        /// <summary>
        /// Помогает, когда строка не представляет УИМЯ. Результатом является null-строку в случае если 
        /// входной параметр содержит пустую строку, или null-строку. В остальных случаях - исходная строка.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string EmptyAsNull(string str) {
            // Only null and "" become null; a string of spaces is returned unchanged, unlike
            // BlankAsNull.
            if (String.IsNullOrEmpty(str))
                return null;
            return str;
        }


        /// <summary>
        /// Помогает, когда строка не представляет УИМЯ. Результатом является null-строку в случае если 
        /// входной параметр содержит Пустую строку, Null-строку, или строку, содержащую только пробелы. 
        /// В остальных случаях - исходная строка.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string BlankAsNull(string str) {
            if (String.IsNullOrWhiteSpace(str))
                return null;
            return str;
        }


        [CLSCompliant(false)]
        public static string EmptyAsNull(ref string str) {
            if (String.IsNullOrEmpty(str))
                return null;
            return str;
        }


        [CLSCompliant(false)]
        public static string BlankAsNull(ref string str) {
            if (String.IsNullOrWhiteSpace(str))
                return null;
            return str;
        }


        /// <summary>
        /// Returns the trimmed text, or null when the input is null, empty or whitespace only: "
        /// ab " gives "ab" and "   " gives null.
        /// </summary>
        public static string TrimOrNull(string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.Trim()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        /// <summary>
        /// Same null rules as TrimOrNull, but only leading whitespace is removed: "  ab " gives "ab
        /// ".
        /// </summary>
        public static string TrimStartOrNull(string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.TrimStart()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        /// <summary>
        /// "  ab " gives "  ab"; blank or null input gives null.
        /// </summary>
        public static string TrimEndOrNull(string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.TrimEnd()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        [CLSCompliant(false)]
        public static string TrimOrNull(ref string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.Trim()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        [CLSCompliant(false)]
        public static string TrimStartOrNull(ref string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.TrimStart()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        [CLSCompliant(false)]
        public static string TrimEndOrNull(ref string str) {
            string res;
            if (str == null) {
                return null;
            } else if (String.IsNullOrWhiteSpace(str)) {
                return null;
            } else if (((res = str.TrimEnd()) == null) || (res.Length == 0)) {
                return null;
            }
            return res;
        }


        public static string ToWebText(string text) {
            return ToWebText(text, false);
        }


        /// <summary>
        /// Whitespace-only or null text maps to Strings.HTML.blank. Otherwise each plain space
        /// (U+0020) is replaced by Strings.HTML.sp, while tabs and line breaks stay as they are.
        /// </summary>
        public static string ToWebText(string text, bool trim) {
            // With trim set, blank text is first turned into null by SubstNullOrWhiteSpace;
            // non-blank text is passed on untouched.
            if (trim) {
                text = HString.SubstNullOrWhiteSpace(text, null);
            }
            if (String.IsNullOrWhiteSpace(text)) {
                return Strings.HTML.blank;

            } else {
                string res = text.Replace(" ", Strings.HTML.sp);
                return res;
            }

        }
        #endregion

        #region Comparison methods
        /// <summary>
        /// string.Equals compares ordinally and case-sensitively; two nulls are equal, while null
        /// and "" are not.
        /// </summary>
        public static bool Equals([HOptional] string str_1, [HOptional] string str_2) {
            return string.Equals(str_1, str_2);
        }


        public static bool Equals([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) {
            // Case-insensitive mode uses ordinal rules, not culture rules.
            return (ignoreCase) ? string.Equals(str_1, str_2, StringComparison.OrdinalIgnoreCase) :
                string.Equals(str_1, str_2);
        }


        /// <summary>
        /// string.Compare orders null before any string, including "", so CompareOrdinal(null, "")
        /// is negative.
        /// </summary>
        public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2) {
            var res = string.Compare(str_1, str_2, StringComparison.Ordinal);
            return res;
        }


        public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) {
            var comparisonType = (ignoreCase) ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var res = string.Compare(str_1, str_2, comparisonType);
            return res;
        }


        /// <summary>
        /// Culture-aware ordering under the invariant culture: it places "a" before "B", whereas
        /// ordinal order puts "B" first.
        /// </summary>
        public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2) {
            var res = string.Compare(str_1, str_2, StringComparison.InvariantCulture);
            return res;
        }


        public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase) {
            var comparisonType = (ignoreCase) ? StringComparison.InvariantCultureIgnoreCase :
                                                StringComparison.InvariantCulture;
            var res = string.Compare(str_1, str_2, comparisonType);
            return res;
        }


        /// <summary>
        /// True when ListIndexOf finds str among strings under case-sensitive ordinal equality.
        /// </summary>
        public static bool IsOneOf([HOptional] string str, params string[] strings) {
            return HString.ListIndexOf(str, strings) >= 0;
        }


        public static bool IsOneOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
            // The lambda captures ignoreCase so the callback fits the two-argument equality shape
            // that ListIndexOf expects.
            return HString.ListIndexOf((s1, s2) => HString.Equals(s1, s2, ignoreCase), str, strings) >= 0;
        }


        /// <summary>
        /// Checks if a specified string contents one of specified strings. Controls sample by list strings
        /// Uses OrdianlCulture at default
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strings"></param>
        /// <returns>Returns the index of the sample string in the list, or -1 when it is not found</returns>
        public static int ListIndexOf([HOptional] string str, params string[] strings) {
            // The method group binds the two-argument Equals, so matching is ordinal and
            // case-sensitive and a null str matches a null entry: ListIndexOf(null, "a", null)
            // returns 1.
            return HString.ListIndexOf(HString.Equals, str, strings);
        }


        /// <summary>
        /// Checks if a specified string contents one of specified strings. Controls sample by list strings
        /// Uses OrdianlCulture at default
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strings"></param>
        /// <returns>Returns the index of the sample string in the list, or -1 when it is not found</returns>
        public static int ListIndexOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
            return HString.ListIndexOf((s1, s2) => HString.Equals(s1, s2, ignoreCase), str, strings);
        }


        /// <summary>
        /// Checks if a specified string contents one of specified strings. Controls sample by list strings
        /// Uses OrdianlCulture at default
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strings"></param>
        /// <returns>Returns the index of the sample string in the list; throws when it is not found</returns>
        public static int StrictListIndexOf([HOptional] string str, params string[] strings) {
            var index = HString.StrictListIndexOf(HString.Equals, str, strings);
            return index;
        }


        /// <summary>
        /// Checks if a specified string contents one of specified strings. Controls sample by list strings
        /// Uses OrdianlCulture at default
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strings"></param>
        /// <returns>Returns the index of the sample string in the list; throws when it is not found</returns>
        public static int StrictListIndexOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
            var index = HString.StrictListIndexOf((s1, s2) => HString.Equals(s1, s2, ignoreCase), str, strings);
            return index;
        }


        public static string NormilizeCaseByList([HOptional] string str, params string[] strings) {
            // Via NormilizeByList, returns the list's own spelling when EqualsOrdinalIgnoreCase
            // matches an entry, and str unchanged otherwise.
            return HString.NormilizeByList(HString.EqualsOrdinalIgnoreCase, str, strings);
        }


        public static string StrictNormilizeCaseByList([HOptional] string str, params string[] strings) {
            // A miss throws from StrictListIndexOf, so indexing strings afterwards stays in range.
            int index = HString.StrictListIndexOf(HString.EqualsOrdinalIgnoreCase, str, strings);
            return strings[index];
        }


        #region with callbacks

        /// <summary>
        /// Same callback search as ListIndexOf, reduced to a found or not-found answer.
        /// </summary>
        public static bool IsOneOf([HOptional] HEqualsCallback<string> equalsCallback, [HOptional] string str,
                params string[] strings) {
            return HString.ListIndexOf(equalsCallback, str, strings) >= 0;
        }


        public static int ListIndexOf([HOptional] HEqualsCallback<string> equalsCallback, [HOptional] string str,
                params string[] strings) {
            // Checked before the array, so a null callback throws even for an empty list.
            if (equalsCallback == null) {
                throw new ArgumentNullException("equalsCallback");
            }
            // An empty list answers -1 without calling the callback.
            if (strings.Length == 0) {
                return -1;
            }
            // The first entry for which equalsCallback(str, entry) is true wins, and later
            // duplicates are never reported; Array.FindIndex returns -1 when none match.
            var index = Array.FindIndex<string>(strings, record => equalsCallback(str, record));
            return index;
        }


        [HStrictResult]
        public static int StrictListIndexOf([HOptional] HEqualsCallback<string> equalsCallback,
                [HOptional] string str, params string[] strings) {
            // Relies on ListIndexOf for both the search and its null-callback check; a miss
            // becomes the exception from LorvoZo.CreateUnknownElementException, which receives
            // str.
            var index = HString.ListIndexOf(equalsCallback, str, strings);
            if ((index < 0) || (index >= strings.Length)) {
                throw LorvoZo.CreateUnknownElementException("unknownStringInStrictArray", str);
            }
            return index;
        }


        public static string NormilizeByList([HOptional] HEqualsCallback<string> equalsCallback,
                [HOptional] string str, params string[] strings) {
            var index = HString.ListIndexOf(equalsCallback, str, strings);
            // A miss returns str itself, possibly null; a hit returns the stored entry. With a
            // case-insensitive callback, str "abc" and list {"ABC"} give "ABC".
            if (index < 0) {
                return str;
            } else {
                return strings[index];
            }
        }


        [HStrictResult]
        public static string StrictNormilizeByList([HOptional] HEqualsCallback<string> equalsCallback,
                [HOptional] string str, params string[] strings) {
            // Throws on a miss, so the returned string is always an element of strings.
            int index = HString.StrictListIndexOf(equalsCallback, str, strings);
            return strings[index];
        }



        #endregion
        #endregion

        #region char and char array members

        public static bool IsBlank([HOptional] string str) {
            // Null, empty and whitespace-only strings count as blank.
            return (str == null) || (str.Length == 0) || (str.Trim().Length == 0);
        }


        public static bool IsSpaceNormalizedName([HOptional] string str) {
            // Null and "" pass, because both helpers return false for them; "a b" passes, while "a
            // b" and " a" fail.
            return (HString.ContainsDoubleWhiteSpace(str) == false) && (HString.HasBoundaryWhiteSpace(str) == false);
        }


        /// <summary>
        /// Null or empty strings give false rather than throwing.
        /// </summary>
        public static bool StartsWithWhiteSpace([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return false;
            }
            return Char.IsWhiteSpace(str[0]);
        }


        public static bool EndsWithWhiteSpace([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return false;
            }
            return Char.IsWhiteSpace(str[str.Length - 1]);
        }


        public static bool HasBoundaryWhiteSpace([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return false;
            }
            // Either end is enough: "a " and " a" both give true.
            return (Char.IsWhiteSpace(str[0]) || Char.IsWhiteSpace(str[str.Length - 1]));
        }


        public static bool ContainsWhiteSpace([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return false;
            }
            // Any single whitespace char anywhere, such as the tab in "a\tb", makes this true.
            for (int index = str.Length - 1; index >= 0; index--) {
                if (Char.IsWhiteSpace(str[index]))
                    return true;
            }
            return false;
        }


        public static bool ContainsDoubleWhiteSpace([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return false;
            }
            // Checks each adjacent pair and stops at index 1 so that index - 1 stays valid. Any
            // two whitespace kinds count, so "a \tb" gives true.
            for (int index = str.Length - 1; index >= 1; index--) {
                if (Char.IsWhiteSpace(str, index) && Char.IsWhiteSpace(str, index - 1)) {
                    return true;
                }
            }
            return false;
        }


        [HStrictResult]
        public static char FirstChar(string str) {
            // Null and empty are rejected alike with an ArgumentException carrying
            // EmptyStringArgumentMessage; FirstCharOrNull is the variant that does not throw.
            if ((str == null) || (str.Length == 0)) {
                throw new ArgumentException(HString.EmptyStringArgumentMessage);
            }
            return str[0];
        }


        /// <summary>
        /// Null stands for a null or empty string, so callers need no separate length check.
        /// </summary>
        public static char? FirstCharOrNull([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return null;
            }
            return str[0];
        }


        [HStrictResult]
        public static char LastChar(string str) {
            // Reads str[Length - 1] after the same null and empty guard as FirstChar.
            if ((str == null) || (str.Length == 0)) {
                throw new ArgumentException(HString.EmptyStringArgumentMessage);
            }
            return str[str.Length - 1];
        }


        public static char? LastCharOrNull([HOptional] string str) {
            if ((str == null) || (str.Length == 0)) {
                return null;
            }
            return str[str.Length - 1];
        }


        /// <summary>
        /// A single-char test that returns false for null or empty strings instead of indexing
        /// them.
        /// </summary>
        public static bool StartsWith([HOptional] string str, char ch) {
            if ((str == null) || (str.Length == 0) || (str[0] != ch)) {
                return false;
            }
            return true;
        }


        /// <summary>
        /// True when the first char is any of chars: StartsWith("-x", '+', '-') is true.
        /// </summary>
        public static bool StartsWith([HOptional] string str, params char[] chars) {
            if ((str == null) || (str.Length == 0) || (Array.IndexOf(chars, str[0])) < 0) {
                return false;
            }
            return true;
        }


        public static bool EndsWith([HOptional] string str, char ch) {
            if ((str == null) || (str.Length == 0) || (str[str.Length - 1] != ch)) {
                return false;
            }
            return true;
        }


        public static bool EndsWith([HOptional] string str, params char[] chars) {
            if ((str == null) || (str.Length == 0) || (Array.IndexOf(chars, str[str.Length - 1])) < 0) {
                return false;
            }
            return true;
        }


        public static bool IsEmbracedWith([HOptional] string str, char ch) {
            // Length 2 is the minimum, so one char cannot be both ends: "'" gives false and "''"
            // gives true.
            if ((str == null) || (str.Length < 2) || (str[0] != ch) || (str[str.Length - 1] != ch)) {
                return false;
            }
            return true;
        }


        public static bool IsEmbracedWith([HOptional] string str, params char[] chars) {
            // The two ends are tested against the set separately and need not match each other:
            // with chars ( and ), both "(x)" and ")x(" give true.
            if ((str == null) || (str.Length < 2) || (Array.IndexOf(chars, str[0]) < 0) ||
                    (Array.IndexOf(chars, str[str.Length - 1]) < 0)) {
                return false;
            }
            return true;
        }
        #endregion

        #region Substitutions

        /// <summary>
        /// Only null and "" are replaced; "  " is returned as is, whereas SubstNullOrWhiteSpace
        /// replaces it too.
        /// </summary>
        public static string SubstNullOrEmpty([HOptional] string str, string replacement) {
            if (String.IsNullOrEmpty(str)) {
                return replacement;
            } else {
                return str;
            }
        }


        /// <summary>
        /// Whitespace-only strings are replaced too: SubstNullOrWhiteSpace(" ", "-") gives "-".
        /// </summary>
        public static string SubstNullOrWhiteSpace([HOptional] string str, string replacement) {
            if (String.IsNullOrWhiteSpace(str)) {
                return replacement;
            } else {
                return str;
            }
        }


        [CLSCompliant(false)]
        public static string SubstNullOrEmpty([HOptional] ref string str, string replacement) {
            if (String.IsNullOrEmpty(str)) {
                return replacement;
            } else {
                return str;
            }
        }


        [CLSCompliant(false)]
        public static string SubstNullOrWhiteSpace([HOptional] ref string str, string replacement) {
            if (String.IsNullOrWhiteSpace(str)) {
                return replacement;
            } else {
                return str;
            }
        }


        /// <summary>
        /// Advances pos past a run of ch and returns how many chars it skipped, leaving pos on the
        /// first different char or at str.Length. SkipChar("aab", 'a', ref pos) with pos 0 returns
        /// 2 and leaves pos at 2. pos must not be negative.
        /// </summary>
        public static int SkipChar(string str, char ch, ref int pos) {
            if (str == null) {
                throw new ArgumentNullException("str");
            }
            if (pos == str.Length)
                return 0;
            int count = 0;
            for (; ((pos < str.Length) && (str[pos] == ch)); pos++) {
                count++;
            }
            return count;
        }


        public static int SkipChars(string str, char[] chars, ref int pos) {
            if (str == null) {
                throw new ArgumentNullException("str");
            }
            if (pos == str.Length)
                return 0;
            int count = 0;
            // chars acts as a set and any member continues the run, so " ,x" with chars {' ', ','}
            // and pos 0 returns 2.
            for (; ((pos < str.Length) && (Array.IndexOf(chars, str[pos]) >= 0)); pos++) {
                count++;
            }
            return count;
        }


        public static int SkipWhiteSpaces(string str, ref int pos) {
            if (str == null) {
                throw new ArgumentNullException("str");
            }
            if (pos == str.Length)
                return 0;
            int count = 0;
            // Works like SkipChar with Char.IsWhiteSpace as the test, so tabs and line breaks are
            // skipped too.
            for (; ((pos < str.Length) && (Char.IsWhiteSpace(str[pos]))); pos++) {
                count++;
            }
            return count;
        }


        public static string UndecorateEmbracement([HOptional] string str, char ch) {
            // Strips exactly one char from each end when IsEmbracedWith holds: "'ab'" gives "ab",
            // "''" gives "", and "'ab" is returned unchanged.
            return HString.IsEmbracedWith(str, ch) ?
                str.Substring(1, str.Length - 2) : str;
        }


        public static string UndecorateEmbracement([HOptional] string str, params char[] chars) {
            return HString.IsEmbracedWith(str, chars) ?
                str.Substring(1, str.Length - 2) : str;
        }


        public static char[] ToCharArray([HOptional] string str) {
            // Copies the whole string into a new array; null stays null.
            return (str == null) ? null : str.ToCharArray(0, str.Length);
        }


        public static char[] ToCharArray([HOptional] string str, bool nullToEmpty) {
            // nullToEmpty chooses between a zero-length array and null for a null string.
            // Split(string, string) relies on the empty array to fall back to whitespace
            // separators.
            return (str == null) ? ((nullToEmpty) ? (new char[0]) : null) : str.ToCharArray(0, str.Length);
        }


        public static string FromCharArray([HOptional] char[] chars) {
            // new String(chars) copies the array; a null array gives null, not "".
            return (chars == null) ? null : new String(chars);
        }


        public static string FromCharArray([HOptional] char[] chars, bool nullToEmpty) {
            return (chars == null) ? ((nullToEmpty) ? String.Empty : null) : new String(chars);
        }

        #endregion

        #region Formatting methods
        /// <summary>
        /// Функция создает строку, составленную из значений всех переданных объектов, разделенных пробелом.
        /// Функция следит, чтобы только последний элемент, определяющий длину строки, был бы пуст. То есть
        /// специальный разделитель будет вставлен, только если не пуст предыдущий член данных
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string MakeSeparation<T>([HOptional] params T[] parameters) {
            var builder = new StringBuilder();
            for (int index = 0; index < parameters.Length; index++) {
                // The separator is requested before every element after the first, but
                // AppendSeparator adds ' ' only if the builder is non-empty and its last char is
                // not whitespace. Trace ("a", null, "b"): "a", then "a ", the null is skipped, and
                // the trailing space blocks a second separator, giving "a b".
                if (index > 0) {
                    HString.AppendSeparator(builder);
                }
                var param = parameters[index];
                // Null elements and elements equal to "" add nothing; other values contribute
                // their ToString.
                if ((param == null) || (param.Equals(String.Empty))) {
                    continue;
                }
                builder.Append(param.ToString());
            }
            return builder.ToString();
        }


        /// <summary>
        /// Функция создает строку, составленную из значений всех переданных объектов, разделенных рахделителем
        /// <paramref name="separator"/>. Функция следит, чтобы только последний элемент, определяющий длину строки,
        /// был бы пуст. То есть специальный разделитель будет вставлен, только если не пуст предыдущий член данных
        /// </summary>
        /// <param name="separator"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string MakeSeparationWith<T>(char separator, [HOptional] params T[] parameters) {
            var builder = new StringBuilder();
            for (int index = 0; index < parameters.Length; index++) {
                // Unlike MakeSeparation, the separator needs the previous element to be non-null
                // and not "". With ',' the values ("a", null, "b") give "a,b" and (null, "b")
                // gives "b".
                if ((index > 0) && (parameters[index - 1] != null) && !parameters[index - 1].Equals(String.Empty)) {
                    HString.AppendSeparator(builder, separator);
                }
                var param = parameters[index];
                if ((param == null) || (param.Equals(String.Empty))) {
                    continue;
                }
                builder.Append(param.ToString());
            }
            return builder.ToString();
        }


        /// <summary>
        /// Функция создает строку, составленную из значений всех переданных объектов, разделенных рахделителем
        /// <paramref name="separator"/>. Функция следит, чтобы только последний элемент, определяющий длину строки,
        /// был бы пуст. То есть специальный разделитель будет вставлен, только если не пуст предыдущий член данных
        /// </summary>
        /// <param name="separator"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string MakeSeparationWith<T>([HOptional] string separator, [HOptional] params T[] parameters) {
            var builder = new StringBuilder();
            for (int index = 0; index < parameters.Length; index++) {
                // A null or empty separator appends nothing, because StringBuilder.Append ignores
                // null and adds no chars for "", so the elements are joined directly.
                if ((index > 0) && (parameters[index - 1] != null) && !parameters[index - 1].Equals(String.Empty)) {
                    HString.AppendSeparator(builder, separator);
                }
                var param = parameters[index];
                if ((param == null) || (param.Equals(String.Empty))) {
                    continue;
                }
                builder.Append(param.ToString());
            }
            return builder.ToString();
        }


        public static string AppendSeparator(string str) {
            // Blank input gives null, not ""; otherwise one space is added, so "x" gives "x ".
            return (HString.IsBlank(str)) ? null : (str + ' ');
        }


        public static string AppendSeparator(string str, char separator) {
            return (HString.IsBlank(str)) ? null : (str + separator);
        }


        public static string AppendSeparator(string str, [HOptional] string separator) {
            // A null or empty separator also yields null, even when str has text.
            return (HString.IsBlank(str) || string.IsNullOrEmpty(separator)) ? null : (str + separator);
        }


        public static void AppendSeparator(StringBuilder sb) {
            HString.AppendSeparator(sb, ' ');
        }


        public static void AppendSeparator(StringBuilder sb, [HOptional] char separator) {
            // No separator goes into an empty builder or after trailing whitespace, so a space or
            // line break already present is never doubled.
            if ((sb.Length > 0) && !Char.IsWhiteSpace(HStringBuilder.LastChar(sb))) {
                sb.Append(separator);
            }
        }


        public static void AppendSeparator(StringBuilder sb, [HOptional] string separator) {
            if ((sb.Length > 0) && !Char.IsWhiteSpace(HStringBuilder.LastChar(sb))) {
                sb.Append(separator);
            }
        }


        public static string AppendLine(ref string str, string line) {
            // StringBuilder.AppendLine adds Environment.NewLine after line. The result is written
            // back into str and also returned, and a null str starts from empty.
            var builder = (str != null) ? new StringBuilder(str) : new StringBuilder();
            builder.AppendLine(line);
            str = builder.ToString();
            return str;
        }


        public static string NullAsEmpty([HOptional] string str) {
            return str ?? string.Empty;
        }


        /// <summary>
        /// Blank input, whitespace-only text included, becomes ""; anything else is returned
        /// unchanged.
        /// </summary>
        public static string BlankAsEmpty([HOptional] string str) {
            return HString.IsBlank(str) ? string.Empty : str;
        }


        public static string NullOrBlankAsEmpty([HOptional] string str) {
            return String.IsNullOrWhiteSpace(str) ? String.Empty : str;
        }


        [CLSCompliant(false)]
        public static string NullAsEmpty([HOptional] ref string str) {
            return str ?? string.Empty;
        }


        [CLSCompliant(false)]
        public static string BlankAsEmpty([HOptional] ref string str) {
            return HString.IsBlank(str) ? string.Empty : str;
        }


        [CLSCompliant(false)]
        public static string NullOrBlankAsEmpty([HOptional] ref string str) {
            return String.IsNullOrWhiteSpace(str) ? String.Empty : str;
        }
        #endregion

        #region Lines

        public static string ConvertAsText(string multilineStr) {
            return HString.NormilizeLineSeparators(multilineStr);
        }


        [CLSCompliant(false)]
        public static string ConvertAsText(ref string multilineStr) {
            return HString.NormilizeLineSeparators(ref multilineStr);
        }


        public static string FormatAsText(string multilineStrFmt, params object[] parameters) {
            // Formats with a null provider, so the current culture applies, then passes the result
            // through NormilizeLineSeparators.
            var multilineStr = String.Format(null, multilineStrFmt, parameters);
            var normalStr = HString.NormilizeLineSeparators(ref multilineStr);
            return normalStr;
        }


        /// <summary>
        /// Splitting is left to AsLines; the string is passed on unchanged.
        /// </summary>
        public static string[] ToLines(string multilineStr) {
            var lines = HString.AsLines(multilineStr);
            return lines;
        }


        /// <summary>
        /// Formats with the current culture before splitting with AsLines.
        /// </summary>
        public static string[] ToLines(string multilineStrFmt, params object[] parameters) {
            var multilineStr = String.Format(null, multilineStrFmt, parameters);
            var lines = HString.AsLines(multilineStr);
            return lines;
        }
        #endregion

        #region queue

        #region Trimming

        /// <summary>
        /// Trim leading and trailing whitespace from a string.
        /// </summary>
        /// <param name="str"></param>
        public static void Trim(ref string str) {
            // Null is left as null; otherwise the caller's variable receives a new trimmed string.
            if (str != null) {
                str = str.Trim();
            }
        }


        /// <summary>
        /// Trim leading whitespace from a string.
        /// </summary>
        /// <param name="str"></param>
        public static void TrimStart(ref string str) {
            if (str != null) {
                str = str.TrimStart();
            }
        }


        /// <summary>
        /// Trim trailing whitespace from a string.
        /// </summary>
        /// <param name="str"></param>
        public static void TrimEnd(ref string str) {
            if (str != null) {
                str = str.TrimEnd();
            }
        }

        #endregion

        #region Queue

        /// <summary>
        /// Обходит все символы строки по порядку
        /// </summary>
        /// <param name="str"></param>
        /// <param name="procedure"></param>
        public static void ForEach(string str, HEnumerationWithIndexCallback<char> procedure) {
            if (str == null)
                return;
            // Visits index 0 upwards, passing each char with its index; a null string makes no
            // calls.
            for (int index = 0; index < str.Length; index++) {
                procedure(str[index], index);
            }
        }


        public static bool ForEach(string str, HContinueEnumerationWithIndexCallback<char> procedure) {
            if (str == null)
                return true;
            for (int index = 0; index < str.Length; index++) {
                // Stops at the first false and reports false; true means every char was visited or
                // str was null.
                var res = procedure(str[index], index);
                if (res == false)
                    return false;
            }
            return true;
        }


        public static void BackwardForEach(string str, HEnumerationCallback<char> procedure) {
            if (str == null)
                return;
            // index starts at Length and is decremented before use, so the procedure sees Length -
            // 1 down to 0 and an empty string makes no calls.
            for (int index = str.Length; index > 0; ) {
                index--;
                procedure(str[index]);
            }
        }


        /// <summary>
        /// Обходит символы строки в обратном порядке, пока процедура возвращает true
        /// </summary>
        /// <param name="str"></param>
        /// <param name="procedure"></param>
        public static bool BackwardForEach(string str, HContinueEnumerationCallback<char> procedure) {
            if (str == null)
                return true;
            // Returns false as soon as the procedure does, and the chars before that one are never
            // visited.
            for (int index = str.Length; index > 0; ) {
                index--;
                var res = procedure(str[index]);
                if (res == false)
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Обходит все символы строки в обратном порядке
        /// </summary>
        /// <param name="str"></param>
        /// <param name="procedure"></param>
        public static void BackwardForEach(string str, HEnumerationWithIndexCallback<char> procedure) {
            if (str == null)
                return;
            for (int index = str.Length; index > 0; ) {
                index--;
                procedure(str[index], index);
            }
        }


        /// <summary>
        /// Обходит символы строки в обратном порядке, пока процедура возвращает true
        /// </summary>
        /// <param name="str"></param>
        /// <param name="procedure"></param>
        public static bool BackwardForEach(string str, HContinueEnumerationWithIndexCallback<char> procedure) {
            if (str == null)
                return true;
            // Like the overload above, but also passes each char's index, still counting down.
            for (int index = str.Length; index > 0; ) {
                index--;
                var res = procedure(str[index], index);
                if (res == false)
                    return false;
            }
            return true;
        }
        #endregion
        #endregion

        #region MinMax
        /// <summary>
        /// Returns -1 when the collection is null or holds only null strings; the out index is
        /// discarded.
        /// </summary>
        public static int MinLength(IEnumerable<string> collection) {
            int index;
            return HString.GetMinLength(collection, out index);
        }


        public static int MaxLength(IEnumerable<string> collection) {
            int index;
            return HString.GetMaxLength(collection, out index);
        }


        public static int MinLength(params string[] array) {
            int index;
            return HString.GetMinLength(array, out index);
        }


        public static int MaxLength(params string[] array) {
            int index;
            return HString.GetMaxLength(array, out index);
        }


        /// <summary>
        /// The out index is the position of the first string with that length.
        /// </summary>
        public static int GetMinLength(IEnumerable<string> collection, out int index) {
            return HString.GetMinOrMaxLength(collection, HMinOrMax.Minimal, out index);
        }


        public static int GetMaxLength(IEnumerable<string> collection, out int index) {
            return HString.GetMinOrMaxLength(collection, HMinOrMax.Maximal, out index);
        }


        /// <summary>
        /// Index of the first shortest non-null string, or -1 when there is none.
        /// </summary>
        public static int MinLengthIndex(IEnumerable<string> collection) {
            int index;
            HString.GetMinOrMaxLength(collection, HMinOrMax.Minimal, out index);
            return index;
        }


        public static int MaxLengthIndex(IEnumerable<string> collection) {
            int index;
            HString.GetMinOrMaxLength(collection, HMinOrMax.Maximal, out index);
            return index;
        }


        public static int MinLengthIndex(params string[] array) {
            int index;
            HString.GetMinOrMaxLength(array, HMinOrMax.Minimal, out index);
            return index;
        }


        public static int MaxLengthIndex(params string[] array) {
            int index;
            HString.GetMinOrMaxLength(array, HMinOrMax.Maximal, out index);
            return index;
        }


        /// <summary>
        /// Both results start at -1 and stay there for a null collection, HMinOrMax.None or no
        /// non-null items. Null items still advance the position, so indexes match the source
        /// order. Ties keep the earliest item, because only a strictly smaller or larger length
        /// replaces it. Trace {"ab", null, "c", "d"}: Minimal gives 1 with index 2, and Maximal
        /// gives 2 with index 0.
        /// </summary>
        public static int GetMinOrMaxLength(IEnumerable<string> collection, HMinOrMax minmax, out int index) {
            int dest = -1;
            index = -1;
            if ((null != collection) && (minmax != HMinOrMax.None)) {
                int curr = -1;
                foreach (var item in collection) {
                    curr++;
                    if (null == item)
                        continue;
                    var currItem = item.Length;
                    // dest < 0 means no item has been taken yet, so the first non-null item is
                    // always accepted.
                    bool isNew = (dest < 0) || ((HMinOrMax.Minimal == minmax) && (currItem < dest)) ||
                        ((HMinOrMax.Maximal == minmax) && (currItem > dest));
                    if (isNew) {
                        dest = currItem;
                        index = curr;
                    }
                }
            }
            return dest;
        }


        public static string[] Split(string str) {
            // A null char array selects the whitespace mode of the worker overload.
            return HString.Split(str, (char[])null, HStringSplitOptions.Default);
        }


        public static string[] Split(string str, HStringSplitOptions options) {
            return HString.Split(str, (char[])null, options);
        }


        /// <summary>
        /// Wraps the single separator in an array for the worker.
        /// </summary>
        public static string[] Split(string str, char separator) {
            char[] chars = { separator };
            return HString.Split(str, chars, HStringSplitOptions.Default);
        }


        public static string[] Split(string str, char separator, HStringSplitOptions options) {
            char[] chars = { separator };
            return HString.Split(str, chars, options);
        }


        /// <summary>
        /// Each char of separators is its own separator; "" becomes an empty array and therefore
        /// whitespace splitting, and so does null.
        /// </summary>
        public static string[] Split(string str, [HOptional] string separators) {
            if (separators == null) {
                return HString.Split(str, (char[])null, HStringSplitOptions.Default);
            }
            var chars = HString.ToCharArray(separators, true);
            return HString.Split(str, chars, HStringSplitOptions.Default);
        }


        /// <summary>
        /// Like the overload above, but options such as RemoveEmptyEntries are passed through.
        /// </summary>
        public static string[] Split(string str, [HOptional] string separators, HStringSplitOptions options) {
            if (separators == null) {
                return HString.Split(str, (char[])null, options);
            }
            var chars = HString.ToCharArray(separators, true);
            return HString.Split(str, chars, options);
        }


        public static string[] Split(string str, [HOptional] char[] separators) {
            return HString.Split(str, separators, HStringSplitOptions.Default);
        }

        /// <summary>
        /// Walks str once, collecting non-separator chars in builder; used tells whether the
        /// current piece has any chars yet.
        /// </summary>
        public static string[] Split(string str, [HOptional] char[] separators, HStringSplitOptions options) {
            var list = new List<string>();
            // Null or "" give an empty array, not one empty entry.
            if ((str == null) || (str.Length == 0)) {
                return list.ToArray();
            }
            var builder = new StringBuilder(str.Length);
            bool used = false;
            for (int index = 0; index < str.Length; index++) {
                var ch = str[index];
                // With no separators given, every Char.IsWhiteSpace char separates.
                var matched = (separators == null) || (separators.Length <= 0) ? Char.IsWhiteSpace(ch) :
                    Array.IndexOf(separators, ch) >= 0;
                if (!matched) {
                    builder.Append(ch);
                    used = true;
                    continue;
                }
                // A separator right after text closes that piece. A separator with nothing before
                // it, at the start or after another separator, yields "" unless RemoveEmptyEntries
                // is set. Trace "a,," + "b" on ',', that is "a,,b": "a" closes, the second ','
                // adds "", then "b" is added at the end, giving ["a", "", "b"].
                if (used) {
                    list.Add(builder.ToString());
                    builder.Clear();
                    used = false;
                } else if (!options.HasFlag(HStringSplitOptions.RemoveEmptyEntries)) {
                    list.Add(string.Empty);
                }
            }
            // A trailing separator leaves used false, so one more empty entry follows: "a," gives
            // ["a", ""], or ["a"] with RemoveEmptyEntries.
            if (!used) {
                if (!options.HasFlag(HStringSplitOptions.RemoveEmptyEntries)) {
                    list.Add(string.Empty);
                }
                return list.ToArray();
            } else {
                // Text after the last separator, or the whole string when there was none, becomes
                // the final entry.
                list.Add(builder.ToString());
                return list.ToArray();
            }
        }
        #endregion
    }
}
