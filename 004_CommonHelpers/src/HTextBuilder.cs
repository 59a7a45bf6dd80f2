namespace CommonHelpers {
using System;
using System.Collections.Generic;
using System.Text;

public static class HTextBuilder {

	/// <summary>
	/// Returns false and adds nothing when the builder is empty, so text never begins with a line
	/// break.
	/// </summary>
	public static bool AppendLine(StringBuilder sb) {
		if (sb.Length == 0)
			return false;
		sb.AppendLine();
		return true;
	}

	public static void AppendLine(StringBuilder sb, string str)
		 { AppendLine(sb, false, str); }
	/// <summary>
	/// When separate is set, a blank line goes between blocks; the added text has its own breaks
	/// converted to Environment.NewLine.
	/// </summary>
	public static void AppendLine(StringBuilder sb, bool separate, string str) {
		if (sb.Length > 0) {
			AppendLine(sb);
			if (separate)
				AppendLine(sb);
		}
		sb.Append(HString.ConvertAsText(str));
	}

	// NOTE: HTextBuilder.AppendLine(...) is the same as HTextBuilder.AppendLine(sb, false, string.Format(...))
	public static void AppendLine(StringBuilder sb, string format, params object[] parameters)
		 { AppendLine(sb, false, format, parameters); }

	// NOTE: HTextBuilder.AppendLine(...) is the same as HTextBuilder.AppendLine(sb, false, string.Format(...))
	public static void AppendLine(StringBuilder sb, bool separate, string format, params object[] parameters)
		 { AppendLine(sb, separate, String.Format(format, parameters)); }

	// ====


	public static string CombineLines(params string[] strings)
		 { return CombineLines(false, strings); }
	public static string CombineLines(bool separate, params string[] strings) {
		HArgChecking.VerifyNotNull(strings);
		var sb = new StringBuilder();
		foreach (var str in strings)
			AppendLine(sb, separate, str);
		return sb.ToString();
	}

	// ====


	public static StringBuilder ConvertAsText(string multilineStr) {
		return ConvertAsText(new StringBuilder(multilineStr));
	}

	public static StringBuilder ConvertAsText(StringBuilder multilineBld) {
		var result = new StringBuilder();
		// Every '\n' becomes Environment.NewLine and every '\r' is dropped, so a lone '\r' does
		// not break the line.
		for (var i = 0; i < multilineBld.Length; i++) {
			var ch = multilineBld[i];
			// NOTE: This program does not check that "\r" and "\n" comes correctly together.
			if (ch == '\n')
				result.AppendLine();
			else if (ch != '\r')
				result.Append(ch);
		}
		return result;
	}

	// NOTE: HTextBuilder.ToLines(...) is the same as HTextBuilder.ToLines(new StringBuilder(string.Format(...))).
	public static List<string> ToLines(string multilineStrFmt, params object[] parameters)
		 { return ToLines(String.Format(multilineStrFmt, parameters)); }

	// NOTE: HTextBuilder.ToLines(...) should be the same as
	// HTextBuilder.ConvertAsText(...).ToString().Split('\n').
	public static List<string> ToLines(string multilineStr) {
		return ToLines(new StringBuilder(multilineStr));
	}

	public static List<string> ToLines(StringBuilder multilineBld) {
		var result = new List<string>();
		var sb = new StringBuilder();
		for (var i = 0; i < multilineBld.Length; i++) {
			var ch = multilineBld[i];
			// NOTE: This program does not check that "\r" and "\n" comes correctly together.
			if (ch == '\n') {
				result.Add(sb.ToString());
				sb = new StringBuilder();
			}
			else if (ch != '\r')
				sb.Append(ch);
		}
		// A trailing '\n' adds no final empty line, and empty input gives an empty list; e.g.
		// "a\nb\n" gives "a", "b".
		if (sb.Length > 0)
			result.Add(sb.ToString());
		return result;
	}

	// ====


	static HTextBuilder() {
		// Runs CommonHelpers_Core.Access() before any member of this class is used.
		CommonHelpers_Core.Access();
	}
}
}
