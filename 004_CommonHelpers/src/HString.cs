/*
 * Static helpers for strings: converting between empty, blank and null, ordinal and invariant
 * comparison, lookup in a list through a pluggable equality callback, checks on first and last
 * characters, joining with separators, cursor-based character skipping, shortest/longest search
 * and a configurable splitter. Most public overloads only fill in defaults and forward to one core
 * method per group: ListIndexOf, GetMinOrMaxLength and the Split taking char[] and options.
 * Behaviour changes therefore belong in those cores. Each ref overload stores its result back into
 * the caller's variable and also returns it, and multiline conversions are delegated to
 * HTextBuilder.
 */
namespace CommonHelpers {
using System;
using System.Collections.Generic;
using System.Text;

public static class HString {

	// ====


	private const string _SeparatedStringSeparator_ = ", ";
	// ====


 	public static string Repeat(string str, int count) {
		// A negative count throws, and a count of zero yields "". Example: Repeat("ab", 3) appends
		// "ab" three times, giving "ababab".
		HArgChecking.VerifyNotNull(str);
		if (count < 0)
			throw new ArgumentException();
		var result = new StringBuilder();
		for (var i = 0; i < count; i++)
			result.Append(str);
		return result.ToString();
	}

	/// <summary>
	/// Only the exact empty string becomes null. Whitespace such as " " is returned unchanged, and
	/// null stays null.
	/// </summary>
	public static string EmptyAsNull(this string str) {
		return (str == "" ? null : str);
	}

	/// <summary>
	/// IsBlank treats "" and whitespace-only text as blank but null as not blank, so null falls
	/// through and is still returned as null.
	/// </summary>
	public static string BlankAsNull(string str) {
		return (IsBlank(str) ? null : str);
	}

	[CLSCompliantAttribute(false)]
	public static string EmptyAsNull(ref string str) {
		// The argument is passed by value here, so overload resolution picks the non-ref
		// EmptyAsNull rather than recursing.
		return str = EmptyAsNull(str);
	}

	[CLSCompliantAttribute(false)]
	public static string BlankAsNull(ref string str) {
		return str = BlankAsNull(str);
	}

	public static string TrimOrNull(string str) {
		// Trims both ends and maps an all-whitespace result to null: " a " gives "a", and "   "
		// gives "" and then null. The Start and End variants differ only in which side is trimmed.
		return (str != null ? EmptyAsNull(str.Trim()) : null);
	}

	public static string TrimStartOrNull(string str) {
		return (str != null ? EmptyAsNull(str.TrimStart()) : null);
	}

	public static string TrimEndOrNull(string str) {
		return (str != null ? EmptyAsNull(str.TrimEnd()) : null);
	}

	[CLSCompliantAttribute(false)]
	public static string TrimOrNull(ref string str) {
		return str = TrimOrNull(str);
	}

	[CLSCompliantAttribute(false)]
	public static string TrimStartOrNull(ref string str) {
		return str = TrimStartOrNull(str);
	}

	[CLSCompliantAttribute(false)]
	public static string TrimEndOrNull(ref string str) {
		return str = TrimEndOrNull(str);
	}

	// ====


	public static string ToWebText(string text) {
		return ToWebText(text, true);
	}

	public static string ToWebText(string text, bool trim) {
		// Rewrites every line-break form (CRLF, lone CR, lone LF) to a single '\n'. Example:
		// "a\r\nb\rc\n" becomes "a\nb\nc\n", and with trim, which also strips line breaks, it ends
		// as "a\nb\nc".
		HArgChecking.VerifyNotNull(text);
		var result = new StringBuilder();
		char prevCh = '\0';
		foreach (var ch in text) {
			if (!HOps.IsOneOf(ch, new char[] { '\r', '\n' })) {
				result.Append(ch);
			}
			else {
		 		// An LF directly after a CR is skipped because the CR already emitted the '\n'.
		 		// prevCh holds the raw previous character, so "\r\r\n" yields two breaks, not
		 		// three.
		 		if (!(ch == '\n' && prevCh == '\r'))
					result.Append('\n');
			}
			prevCh = ch;
		}
		return (trim ? result.ToString().Trim() : result.ToString());
	}

	// ==== Compare functions.


	public static bool Equals([HOptional] string str_1, [HOptional] string str_2)
		 { return Equals(str_1, str_2, false); }
	/// <summary>
	/// String.Compare treats two nulls as equal and null as less than any string, so Equals(null,
	/// null) is true and Equals(null, "") is false.
	/// </summary>
	public static bool Equals([HOptional] this string str_1, [HOptional] string str_2, bool ignoreCase)
		 { return (CompareOrdinal(str_1, str_2, ignoreCase) == 0); }

	public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2)
		 { return CompareOrdinal(str_1, str_2, false); }
	/// <summary>
	/// Ordinal comparison uses UTF-16 code values with no culture rules. The ignoreCase form also
	/// ignores case but still uses no culture rules.
	/// </summary>
	public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
		 { return String.Compare(str_1, str_2, (ignoreCase ? StringComparison.OrdinalIgnoreCase :
							StringComparison.Ordinal)); }

	public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2)
		 { return CompareInvariant(str_1, str_2, false); }
	/// <summary>
	/// Uses the invariant culture's linguistic rules, so for accented or mixed-case text the order
	/// can differ from CompareOrdinal.
	/// </summary>
	public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
		 { return String.Compare(str_1, str_2, (ignoreCase ? StringComparison.InvariantCultureIgnoreCase :
							StringComparison.InvariantCulture)); }

	public static bool IsOneOf([HOptional] string str, params string[] strings)
		 { return IsOneOf(false, str, strings); }
	public static bool IsOneOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
		return IsOneOf((s1, s2) => Equals(s1, s2, ignoreCase), str, strings);
	}

	public static int ListIndexOf([HOptional] string str, params string[] strings)
		 { return ListIndexOf(false, str, strings); }
	public static int ListIndexOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
		return ListIndexOf((s1, s2) => Equals(s1, s2, ignoreCase), str, strings);
	}

 	public static int StrictListIndexOf([HOptional] string str, params string[] strings)
		 { return StrictListIndexOf(false, str, strings); }
 	public static int StrictListIndexOf(bool ignoreCase, [HOptional] string str, params string[] strings) {
		return StrictListIndexOf((s1, s2) => Equals(s1, s2, ignoreCase), str, strings);
	}

	public static string NormilizeCaseByList([HOptional] string str, params string[] strings) {
		// Always matches ignoring case and returns the list's own spelling of the match. Example:
		// NormilizeCaseByList("ABC", "Abc", "x") returns "Abc". With no match it returns null.
		return NormilizeByList((s1, s2) => Equals(s1, s2, true), str, strings);
	}

 	public static string StrictNormilizeCaseByList([HOptional] string str, params string[] strings) {
		return StrictNormilizeByList((s1, s2) => Equals(s1, s2, true), str, strings);
	}

	public static bool IsOneOf([HOptional] HEqualsCallback<string> equalsCallback,
		[HOptional] string str, params string[] strings)
	{
		var index = ListIndexOf(equalsCallback, str, strings);
		return (index != HArray.NotFoundElementIndexOf(strings));
	}

	// NOTE: If equalsCallback = null, then simple Equals-method is used on strings.
	public static int ListIndexOf([HOptional] HEqualsCallback<string> equalsCallback,
		[HOptional] string str, params string[] strings)
	{
		// strings must not be null, but str and the list entries may be. The scan runs from the
		// array's lower to its upper bound and returns the first match, so with duplicates the
		// earliest index wins.
		HArgChecking.VerifyNotNull(strings);
		for (var i = strings.GetLowerBound(0); i <= strings.GetUpperBound(0); i++)
			if ((equalsCallback != null ? equalsCallback(str, strings[i]) : Equals(str, strings[i])))
				return i;
		return HArray.NotFoundElementIndexOf(strings);
	}

	// NOTE: If equalsCallback = null, then simple Equals-method is used on strings.
	[HStrictResult]
 	public static int StrictListIndexOf([HOptional] HEqualsCallback<string> equalsCallback,
		[HOptional] string str, params string[] strings)
	{
		var index = ListIndexOf(equalsCallback, str, strings);
		// Performs the same search as ListIndexOf, but a miss throws HElementNotFoundException
		// instead of returning HArray's not-found value.
		if (index == HArray.NotFoundElementIndexOf(strings))
			throw new HElementNotFoundException();
		return index;
	}

	// Normalizes the case of strings in list.
	public static string NormilizeByList([HOptional] HEqualsCallback<string> equalsCallback,
		[HOptional] string str, params string[] strings)
	{
		var index = ListIndexOf(equalsCallback, str, strings);
		// Returns the list element rather than str. A null result means either no match or a match
		// against a null entry.
		return (index != HArray.NotFoundElementIndexOf(strings) ? strings[index] : null);
	}

	// Normalizes the case of strings in list.
	[HStrictResult]
 	public static string StrictNormilizeByList([HOptional] HEqualsCallback<string> equalsCallback,
		[HOptional] string str, params string[] strings)
	{
		var result = NormilizeByList(equalsCallback, str, strings);
		// The null check covers both of those cases, so a match against a null list entry (str
		// null and a null in the list) throws just like no match.
		if (result == null)
			throw new HElementNotFoundException();
		return result;
	}

	// ====


	public static bool IsBlank([HOptional] string str) {
		// Null is not blank. "" is blank because it has no characters to test, and text made only
		// of whitespace, such as " \t", is blank.
		if (str == null)
			return false;
		foreach (var ch in str)
			if (!Char.IsWhiteSpace(ch))
				return false;
		return true;
	}

	public static bool IsSpaceNormalizedName([HOptional] string str) {
		// True only for text that has a non-whitespace character, no whitespace at either end and
		// no two whitespace characters in a row. "a b" passes, while "a  b", " a" and "" do not.
		return (str != null && !IsBlank(str) && !StartsWithWhiteSpace(str) &&
			 !EndsWithWhiteSpace(str) && !ContainsDoubleWhiteSpace(str));
	}

	public static bool StartsWithWhiteSpace([HOptional] string str) {
   		return (!String.IsNullOrEmpty(str) && Char.IsWhiteSpace(str[0]));
	}

	public static bool EndsWithWhiteSpace([HOptional] string str) {
   		// LastChar throws on "", so the empty check must come first.
   		return (!String.IsNullOrEmpty(str) && Char.IsWhiteSpace(LastChar(str)));
	}

	public static bool HasBoundaryWhiteSpace([HOptional] this string str) {
		return (StartsWithWhiteSpace(str) || EndsWithWhiteSpace(str));
	}

	public static bool ContainsWhiteSpace([HOptional] string str) {
		if (str != null)
        	foreach (var ch in str)
				if (Char.IsWhiteSpace(ch))
					return true;
		return false;
	}

	public static bool ContainsDoubleWhiteSpace([HOptional] string str) {
	    if (str != null && str.Length > 1) {
            // isWhiteSpace tracks whether the previous character was whitespace. Any two kinds
            // count, so "a \tb" (a space followed by a tab) returns true.
            var isWhiteSpace = Char.IsWhiteSpace(str[0]);
			for (var i = 1; i < str.Length; i++) {
                var isWsp = Char.IsWhiteSpace(str[i]);
                if (isWsp && isWhiteSpace)
                    return true;
                isWhiteSpace = isWsp;
            }
        }
	    return false;
    }

	// ====


	[HStrictResult]
 	public static char FirstChar(string str) {
		// Both null and "" fail. FirstCharOrNull returns null for them instead.
		HArgChecking.VerifyNotNull(str);
		if (str == "")
			throw new ArgumentException("Can not extract first character from empty string.");
		return str[0];
	}

	public static char? FirstCharOrNull([HOptional] string str)
		 { return (!String.IsNullOrEmpty(str) ? str[0] : (char?)null); }

	[HStrictResult]
 	public static char LastChar(this string str) {
		HArgChecking.VerifyNotNull(str);
		if (str == "")
			throw new ArgumentException("Can not extract last character from empty string.");
		return str[str.Length - 1];
	}

	public static char? LastCharOrNull([HOptional] string str)
		 { return (!String.IsNullOrEmpty(str) ? str[str.Length - 1] : (char?)null); }

	// ====


	public static bool StartsWith([HOptional] string str, char ch)
		 { return (!String.IsNullOrEmpty(str) && (FirstChar(str) == ch)); }

	public static bool StartsWith([HOptional] string str, params char[] chars)
	{
		return (!String.IsNullOrEmpty(str) && HArray.Contains(chars, str[0]));
	}

	public static bool EndsWith([HOptional] string str, char ch)
		 { return (!String.IsNullOrEmpty(str) && (LastChar(str) == ch)); }

	public static bool EndsWith([HOptional] string str, params char[] chars)
		 { return (!String.IsNullOrEmpty(str) && HArray.Contains(chars, LastChar(str))); }

	public static bool IsEmbracedWith([HOptional] string str, char ch)
	{
		// At least two characters are required, so a lone "'" is not embraced by '\''. Both "'a'"
		// and "''" are.
		return (str != null && str.Length > 1 && StartsWith(str, ch) && EndsWith(str, ch));
	}

	public static bool IsEmbracedWith([HOptional] string str, params char[] chars)
	{
		if (str == null || str.Length < 2)
			return false;
		var firstCh = str[0];
		// The first and last characters must be identical and in chars, so "(a)" with '(' and ')'
		// does not count, while "|a|" with '|' does.
		return ((LastChar(str) == firstCh) && HArray.Contains(chars, firstCh));
	}

	// ====


	public static string SubstNullOrEmpty([HOptional] string str, string replacement) {
		// The replacement is validated before str is looked at, so a bad replacement fails even
		// when str would be returned. Whitespace-only str is kept here, unlike in
		// SubstNullOrWhiteSpace.
		HStringArgChecking.VerifyNotNullOrEmpty(replacement);
		return (String.IsNullOrEmpty(str) ? replacement : str);
	}

	public static string SubstNullOrWhiteSpace([HOptional] string str, string replacement) {
		HStringArgChecking.VerifyNotNullOrWhiteSpace(replacement);
		return (String.IsNullOrWhiteSpace(str) ? replacement : str);
	}

	[CLSCompliantAttribute(false)]
	public static string SubstNullOrEmpty([HOptional] ref string str, string replacement) {
		return (str = SubstNullOrEmpty(str, replacement));
	}

	[CLSCompliantAttribute(false)]
	public static string SubstNullOrWhiteSpace([HOptional] ref string str, string replacement) {
		return (str = SubstNullOrWhiteSpace(str, replacement));
	}

	// ====


	public static int SkipChar(string str, char ch, ref int pos) {
		// pos is a cursor shared with the caller: it is moved past a run of ch, and the number of
		// skipped characters is returned. Example: "aaab" with ch 'a' and pos 0 gives 3 and leaves
		// pos at 3. If pos is at or past the end, the method returns 0 and leaves pos unchanged.
		HArgChecking.VerifyNotNull(str);

		var result = 0;
		while (pos < str.Length && str[pos] == ch) {
			pos++;
			result++;
		}
		return result;
	}

	public static int SkipChars(string str, char[] chars, ref int pos) {
		HArgChecking.VerifyNotNull(str);

		var result = 0;
		while (pos < str.Length && HOps.IsOneOf(str[pos], chars)) {
			pos++;
			result++;
		}
		return result;
	}

	/// <summary>
	/// Follows the same cursor contract, skipping whatever Char.IsWhiteSpace accepts, so calls can
	/// be chained to walk a string token by token.
	/// </summary>
	public static int SkipWhiteSpaces(this string str, ref int pos) {
		HArgChecking.VerifyNotNull(str);

		var result = 0;
		while (pos < str.Length && Char.IsWhiteSpace(str[pos])) {
			pos++;
			result++;
		}
		return result;
	}

	public static string UndecorateEmbracement([HOptional] string str, char ch)
		 { return UndecorateEmbracement(str, new char[] { ch }); }

	public static string UndecorateEmbracement([HOptional] string str, params char[] chars)
	{
		// Removes the outer characters only when IsEmbracedWith holds: "'abc'" gives "abc" and
		// "''" gives "". Any other value, including null, comes back unchanged.
		return (IsEmbracedWith(str, chars) ? str.Substring(1, str.Length - 2) : str);
	}

	public static char[] ToCharArray([HOptional] string str)
		 { return ToCharArray(str, false); }
	public static char[] ToCharArray([HOptional] string str, bool nullToEmpty) {
		// nullToEmpty decides whether a null string gives a zero-length array or null.
		return (str != null ? str.ToCharArray() : (nullToEmpty ? new char[] { } : null));
	}

	public static string FromCharArray([HOptional] char[] chars)
		 { return FromCharArray(chars, false); }
	public static string FromCharArray([HOptional] char[] chars, bool nullToEmpty) {
		return (chars != null ? new string(chars) : (nullToEmpty ? "" : null));
	}

	// NOTE: string = "", if object array is null.
	public static string MakeSeparation<T>([HOptional] params T[] parameters)
		 { return MakeSeparationWith<T>((string)null, parameters); }
	public static string MakeSeparationWith<T>(char separator, [HOptional] params T[] parameters)
		 { return MakeSeparationWith<T>(separator.ToString(), parameters); }
	public static string MakeSeparationWith<T>([HOptional] string separator, [HOptional] params T[] parameters) {
		if (parameters == null)
			return "";
		// A null parameter array has already returned "", and a null separator becomes ", ".
		separator = separator ?? _SeparatedStringSeparator_;
		var sb = new StringBuilder();
		// The flag starts false and becomes true after the first element is written, so a
		// separator goes before every later element. Null elements are skipped without a
		// separator: MakeSeparation(1, null, 3) gives "1, 3". An empty string element still gets
		// one: ("a", "", "b") gives "a, , b".
		var isFirstTime = false;
		foreach (var param in parameters)
			if (param != null) {
				if (isFirstTime)
					sb.Append(separator);
				sb.Append(param.ToString());
				isFirstTime = true;
			}
		return sb.ToString();
	}

	public static string AppendSeparator(string str)
		 { return AppendSeparator(str, null); }
	public static string AppendSeparator(string str, char separator)
		 { return AppendSeparator(str, separator.ToString()); }
	public static string AppendSeparator(string str, [HOptional] string separator) {
		HArgChecking.VerifyNotNull(str);
		// An empty str is returned unchanged, so text never starts with a separator. Otherwise the
		// separator is appended, with ", " given as the substitute for null.
		return (str != "" ? str + HOps.IsNullSubstitution(separator, _SeparatedStringSeparator_) : str);
	}

	public static void AppendSeparator(StringBuilder sb)
		 { AppendSeparator(sb, null); }
	public static void AppendSeparator(StringBuilder sb, [HOptional] char separator)
		 { AppendSeparator(sb, separator.ToString()); }
	public static void AppendSeparator(StringBuilder sb, [HOptional] string separator) {
		HArgChecking.VerifyNotNull(sb);
		// Nothing is added to an empty builder, so calling this before each item puts separators
		// only between items.
		if (sb.Length > 0)
			sb.Append(HOps.IsNullSubstitution(separator, _SeparatedStringSeparator_));
	}

	// ====


	public static string AppendLine(ref string str, string line) {
		// CombineLines inserts Environment.NewLine only when str is non-empty and converts line
		// breaks in both parts. Example: str "a" and line "b" give "a" + newline + "b", while str
		// null gives just "b".
		return str = HTextBuilder.CombineLines(str, line);
	}

	public static string NullAsEmpty([HOptional] this string str) {
		return str ?? "";
	}

	public static string BlankAsEmpty([HOptional] string str) {
		// IsBlank(null) is false, so null comes back unchanged here. NullOrBlankAsEmpty is the
		// variant that maps null to "".
		return (IsBlank(str) ? "" : str);
	}

	public static string NullOrBlankAsEmpty([HOptional] string str) {
		return (str == null || IsBlank(str) ? "" : str);
	}

	[CLSCompliantAttribute(false)]
	public static string NullAsEmpty([HOptional] ref string str) {
		return (str = NullAsEmpty(str));
	}

	[CLSCompliantAttribute(false)]
	public static string BlankAsEmpty([HOptional] ref string str) {
		return (str = BlankAsEmpty(str));
	}

	[CLSCompliantAttribute(false)]
	public static string NullOrBlankAsEmpty([HOptional] ref string str) {
		return (str = NullOrBlankAsEmpty(str));
	}

	// ====


	public static string ConvertAsText(string multilineStr) {
		// Each '\n' becomes Environment.NewLine and each '\r' is dropped. So "a\r\nb" keeps its
		// break, but a lone CR joins lines: "a\rb" gives "ab".
		return HTextBuilder.ConvertAsText(multilineStr).ToString();
	}

	[CLSCompliantAttribute(false)]
	public static string ConvertAsText(ref string multilineStr) {
		return (multilineStr = ConvertAsText(multilineStr));
	}

	// NOTE: HString.FormatAsText(...) is the same as HString.ConvertAsText(string.Format(...)).
	public static string FormatAsText(string multilineStrFmt, params object[] parameters){
		// Formatting runs first, so line breaks inside the parameter values are converted too.
		return ConvertAsText(String.Format(multilineStrFmt, parameters));
	}

	// ====


	public static string[] ToLines(string multilineStr) {
		// Lines are split at '\n' and '\r' is removed. No trailing empty line is added, so
		// "a\nb\n" gives ["a", "b"], "a\n\nb" gives ["a", "", "b"] and "" gives an empty array.
		return HTextBuilder.ToLines(multilineStr).ToArray();
	}

	// NOTE: HString.ToLines(...) is the same as HString.ToLines(string.Format(...)).
	public static string[] ToLines(string multilineStrFmt, params object[] parameters)
		 { return ToLines(String.Format(multilineStrFmt, parameters)); }

	// ====


	public static void Trim(ref string str) {
		// Unlike TrimOrNull, null fails here, and an all-whitespace string becomes "" rather than
		// null.
		HArgChecking.VerifyNotNull(str);
		str = str.Trim();
	}

	public static void TrimStart(ref string str) {
		HArgChecking.VerifyNotNull(str);
		str = str.TrimStart();
	}

	public static void TrimEnd(ref string str) {
		HArgChecking.VerifyNotNull(str);
		str = str.TrimEnd();
	}

	// ====


	public static void ForEach(string str, HEnumerationWithIndexCallback<char> procedure) {
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = 0; i < str.Length; i++)
			procedure(str[i], i);
	}

	/// <summary>
	/// Stops at the first callback that returns false and reports false. It returns true when every
	/// character was visited, including for "".
	/// </summary>
	public static bool ForEach(string str, HContinueEnumerationWithIndexCallback<char> procedure) {
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = 0; i < str.Length; i++)
			if (!procedure(str[i], i))
				return false;
		return true;
	}

	// ====


	public static void BackwardForEach(string str, HEnumerationCallback<char> procedure) {
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = str.Length - 1; i >= 0; i--)
			procedure(str[i]);
	}

	public static bool BackwardForEach(string str, HContinueEnumerationCallback<char> procedure) {
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = str.Length - 1; i >= 0; i--)
			if (!procedure(str[i]))
				return false;
		return true;
	}

	// ====


	public static void BackwardForEach(string str, HEnumerationWithIndexCallback<char> procedure) {
		// The index passed is the character's position in str, counting down from Length - 1 to 0.
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = str.Length - 1; i >= 0; i--)
			procedure(str[i], i);
	}

	public static bool BackwardForEach(string str, HContinueEnumerationWithIndexCallback<char> procedure) {
		HArgChecking.VerifyNotNulls(str, procedure);
		for (var i = str.Length - 1; i >= 0; i--)
			if (!procedure(str[i], i))
				return false;
		return true;
	}

	// ==== Length of the longest/shortest string in the list.


	static HString() {
		// The static constructor runs once, before the first use of any member of the class.
		CommonHelpers_Core.Access();
	}

	// NOTE: If collection is empty, then returning value = 0.
	public static int MinLength(IEnumerable<string> collection) {
		int index;
		return GetMinLength(collection, out index);
	}

	// NOTE: If collection is empty, then returning value = 0.
	public static int MaxLength(IEnumerable<string> collection) {
		int index;
		return GetMaxLength(collection, out index);
	}

	/// <summary>
	/// The cast picks the IEnumerable overload. Without it, the call would bind to this params
	/// overload again and recurse.
	/// </summary>
	public static int MinLength(params string[] array)
		 { return MinLength((IEnumerable<string>)array); }

	public static int MaxLength(params string[] array)
		 { return MaxLength((IEnumerable<string>)array); }

	public static int GetMinLength(IEnumerable<string> collection, out int index)
		 { return GetMinOrMaxLength(collection, HMinOrMax.Min, out index); }

	public static int GetMaxLength(IEnumerable<string> collection, out int index)
		 { return GetMinOrMaxLength(collection, HMinOrMax.Max, out index); }

	/// <summary>
	/// Returns -1 when the collection is empty or holds only nulls, because the index is never set
	/// in those cases.
	/// </summary>
	public static int MinLengthIndex(IEnumerable<string> collection) {
		int result;
		GetMinLength(collection, out result);
		return result;
	}

	public static int MaxLengthIndex(IEnumerable<string> collection) {
		int result;
		GetMaxLength(collection, out result);
		return result;
	}

	public static int MinLengthIndex(params string[] array)
		 { return MinLengthIndex((IEnumerable<string>)array); }
	public static int MaxLengthIndex(params string[] array)
		 { return MaxLengthIndex((IEnumerable<string>)array); }

	// ====


	public static int GetMinOrMaxLength(IEnumerable<string> collection, HMinOrMax minmax, out int index) {
		HArgChecking.VerifyNotNull(collection);

		var resultLen = 0;
		index = -1;
		using (var enumer = collection.GetEnumerator()) {
			if (!enumer.MoveNext())
				return resultLen;
			// Here we know that the count is > 0.

			var j = 0;
			do {
				var str = enumer.Current;
				// Null entries are skipped but still counted by j, so the index refers to the
				// original position. Example: ["abc", null, "a", "zz"] gives length 1 at index 2
				// for Min and length 3 at index 0 for Max.
				if (str != null) {
					var len = str.Length;
					// The first non-null string is taken unconditionally while index is -1. After
					// that the comparison is strict, so on ties the earliest string is kept.
					if (index < 0 || (minmax == HMinOrMax.Min ? len < resultLen :
								(minmax == HMinOrMax.Max && len > resultLen)))
					{
						resultLen = len;
						index = j;
					}
				}
				j++;
			}
			while (enumer.MoveNext());
		}
		return resultLen;
	}

	// ====


	public static string[] Split(string str)
		 { return Split(str, (char[])null); }
	public static string[] Split(string str, HStringSplitOptions options)
		 { return Split(str, (char[])null, options); }

	public static string[] Split(string str, char separator)
		 { return Split(str, new char[] { separator }); }
	public static string[] Split(string str, char separator, HStringSplitOptions options)
		 { return Split(str, new char[] { separator }, options); }

	/// <summary>
	/// A null separators string becomes a null char array, which means splitting on whitespace.
	/// </summary>
	public static string[] Split(string str, [HOptional] string separators)
		 { return Split(str, ToCharArray(separators)); }
	public static string[] Split(string str, [HOptional] string separators, HStringSplitOptions options)
		 { return Split(str, ToCharArray(separators), options); }

	public static string[] Split(string str, [HOptional] char[] separators)
		 { return Split(str, separators, HStringSplitOptions.Auto); }

	// If separators = null, then platform default (white spaces) separators are used.
	public static string[] Split(string str, [HOptional] char[] separators,
		HStringSplitOptions options)
	{
		HArgChecking.VerifyNotNull(str);
		// Auto is resolved here. Explicit separators with no whitespace cause both element ends to
		// be trimmed, and null or whitespace separators cause empty entries to be removed.
		// Example: "a, b" on ',' gives ["a", "b"] by trimming, and "  a  b " on whitespace gives
		// ["a", "b"] by dropping empties.
		if (options == HStringSplitOptions.Auto)
			options |= (separators != null && !HArray.Exists(separators, ch => Char.IsWhiteSpace(ch))) ?
				 HStringSplitOptions.TrimElementStart | HStringSplitOptions.TrimElementEnd
				 : HStringSplitOptions.RemoveEmptyEntries;

		var result = new List<string>();

		var len = str.Length;
		for (var i = 0; i < len; i++) {
			// Iterate through the string.
			// We are doing it in order to do not make copies of substrings.

			var sb = new StringBuilder();
			var isSeparatorFound = false;
			// The inner loop collects characters until a separator or the end and leaves i on the
			// separator; the outer i++ then steps over it. A leading or doubled separator yields
			// an empty element, so ",a" on ',' gives ["", "a"].
			while (i < len) {
				var ch = str[i];
				if ((separators != null && HArray.Contains(separators, ch)) ||
					(separators == null && Char.IsWhiteSpace(ch)))
				{
					isSeparatorFound = true;
					break;
				}
				sb.Append(ch);
				i++;
			}

			var element = sb.ToString();
			if ((options & HStringSplitOptions.TrimElementStart) != 0 &&
				 (options & HStringSplitOptions.TrimElementEnd) != 0)
				element = element.Trim();
			else if ((options & HStringSplitOptions.TrimElementStart) != 0)
				element = element.TrimStart();
			else if ((options & HStringSplitOptions.TrimElementEnd) != 0)
				element = element.TrimEnd();

			// This check runs after trimming, so "a, ,b" with both trim flags and
			// RemoveEmptyEntries gives ["a", "b"].
			if (element != "" || (options & HStringSplitOptions.RemoveEmptyEntries) == 0)
				result.Add(element);

			// When the separator is the last character, the outer loop ends right after it and no
			// pass would produce the empty element that follows. It is added here instead: "a,b,"
			// on ',' gives ["a", "b", ""] unless empties are removed.
			if ((i == len - 1) && isSeparatorFound &&
					 (options & HStringSplitOptions.RemoveEmptyEntries) == 0)
				result.Add("");
		}

		// An empty input, or one whose elements were all removed, produces no elements. This flag
		// turns that result into [""].
		if (result.Count == 0 && (options & HStringSplitOptions.AlwaysReturnNonEmptyArray) != 0)
			result.Add("");
		return result.ToArray();
	}
}
}
