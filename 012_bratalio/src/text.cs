using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace bratalio {
	public static class text {

		/// <summary>
		/// Appends a line break
		/// </summary>
		/// <param name="sb"></param>
		/// <returns></returns>
		public static bool AppendLine(StringBuilder sb) {
			sb.AppendLine(); return true;
		}

		/// <summary>
		/// Appends a string, separated by a line break from non-empty content
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="str"></param>
		public static void AppendLine(StringBuilder sb,string str) {
			AppendLine(sb,true,str);
		}

		
		/// <summary>
		/// Appends a string, separated by a line break from non-empty content when 'separate' is set
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="separate"></param>
		/// <param name="str"></param>
		public static void AppendLine(StringBuilder sb,bool separate,string str) {
			// No break is put before the first piece, so CombineLines("a","b") gives "a" + NewLine
			// + "b", with no leading or trailing break.
			if (separate && sb.Length>0) { sb.AppendLine(); }
			// A null str appends nothing, but the break has already been added.
			sb.Append(str);
		}


		/// <summary>
		/// Appends a formatted string, separated by a line break from non-empty content
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="format"></param>
		/// <param name="args"></param>
		public static void AppendLine(StringBuilder sb,string format,params object[] args) {
			AppendLine(sb,true,format,args);
		}

		
		/// <summary>
		/// Appends a formatted string, separated by a line break from non-empty content when 'separate' is set
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="separate"></param>
		/// <param name="format"></param>
		/// <param name="args"></param>
		public static void AppendLine(StringBuilder sb,bool separate,string format,params object[] args) {
			// The text is formatted and normalized to "\n" before it is appended; the separating
			// break is Environment.NewLine.
			AppendLine(sb,separate,str.FMT(format,args));
		}

		[returns_source]
		public static StringBuilder AppendAsSingleLine(StringBuilder sb,string multilineStr) {
			return sb.Append(str.AsSingleLine(multilineStr));	
		}

		[returns_source]
		public static StringBuilder AppendAsSingleLine(StringBuilder sb,[def_true] bool insertLineIfNotEmpty,string multilineStr) {
			// Only the appended text is flattened to a single line; the separator is still a line
			// break.
			if (insertLineIfNotEmpty && sb.Length>0) { sb.AppendLine(); } return sb.Append(str.AsSingleLine(multilineStr));
		}
		
		public static string CombineLines(params string[] strings) {
			return CombineLines(true,strings);
		}

		public static string CombineLines(bool separate,params string[] strings) {
			var sb=new StringBuilder(); foreach(var s in strings) {
				AppendLine(sb,separate,s);
			}
			return sb.ToString();
		}

		[returns_source]
		public static StringBuilder TXT(StringBuilder multilineBld) {
			// The builder is modified in place and returned, not a copy.
			return multilineBld.Replace("\r\n","\n").Replace('\r','\n');
		}

		public static List<string> ToLines(string multilineStr) {
			return ToLines(TXT(new StringBuilder(multilineStr)));
		}

		public static List<string> ToLines(string multilineStrFmt,params object[] args) {
			return ToLines(str.FMT(multilineStrFmt,args));
		}

		public static List<string> ToLines(StringBuilder multilineBld) {
			// An empty input gives one empty line, and a trailing "\n" gives a final empty
			// element.
			return new List<string>(str.TXT_N(multilineBld.ToString()).Split('\n'));
		}

	}

	public static class text_i {
		public static bool AppendLine(StringBuilder sb) {
			return text.AppendLine(sb);
		}

		public static void AppendLine(StringBuilder sb,string str) {
			text.AppendLine(sb,str);
		}

		public static void AppendLine(StringBuilder sb,bool separate,string str) {
			text.AppendLine(sb,separate,str);
		}

		public static void AppendLine(StringBuilder sb,string format,params object[] args) {
			text.AppendLine(sb,format,args);
		}

		public static void AppendLine(StringBuilder sb,bool separate,string format,params object[] args) {
			text.AppendLine(sb,separate,format,args);
		}

		[returns_source]
		public static StringBuilder AppendAsSingleLine(StringBuilder sb,string multilineStr) {
			return text.AppendAsSingleLine(sb,multilineStr);
		}

		[returns_source]
		public static StringBuilder AppendAsSingleLine(StringBuilder sb,[def_true] bool insertLineIfNotEmpty,string multilineStr) {
			return text.AppendAsSingleLine(sb,insertLineIfNotEmpty,multilineStr);
		}

		public static string CombineLines(params string[] strings) {
			return text.CombineLines(strings);
		}

		public static string CombineLines(bool separate,params string[] strings) {
			return text.CombineLines(separate,strings);
		}

		public static StringBuilder TXT(StringBuilder multilineBld) {
			return (text.TXT(multilineBld));
		}
	}
}
