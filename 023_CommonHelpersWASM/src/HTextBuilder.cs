/*
 * Adds line-oriented operations on StringBuilder and strings. It appends text so that each piece
 * starts on its own line, joins strings one per line, turns CRLF and lone CR into LF, and breaks
 * text into a list of lines. Line-start checks look only at whether the builder's last char is
 * '\n', read through HStringBuilder.LastChar after a length test, so its empty-builder exception
 * is not reached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers.WASM {
    public static class HTextBuilder {
        /// <summary>
        /// Returns whether a line break was added; an empty builder or one already ending in '\n'
        /// is left unchanged and gives false.
        /// </summary>
        public static bool AppendLine(StringBuilder sb) {
            if ((sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                sb.AppendLine();
                return true;
            } else {
                return false;
            }
        }


        public static void AppendLine(StringBuilder sb, string str) {
            if ((sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                sb.AppendLine();
            }
            // str is always followed by a line break, and a null str gives just the break, as
            // StringBuilder.AppendLine does.
            sb.AppendLine(str);
        }


        public static void AppendLine(StringBuilder sb, bool separate, string str) {
            // With separate false the line-start check is skipped, so str is appended right after
            // existing text.
            if (separate && (sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                sb.AppendLine();
            }
            sb.AppendLine(str);
        }


        public static void AppendLine(StringBuilder sb, string format, params object[] parameters) {
            if ((sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                sb.AppendLine();
            }
            // AppendFormat uses the current culture, and the line is then terminated.
            sb.AppendFormat(format, parameters);
            sb.AppendLine();
        }


        public static void AppendLine(StringBuilder sb, bool separate, string format, params object[] parameters) {
            if (separate && (sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                sb.AppendLine();
            }
            sb.AppendFormat(format, parameters);
            sb.AppendLine();
        }


        public static string CombineLines(params string[] strings) {
            StringBuilder sb = new StringBuilder();
            // Every string is appended with its own line break, so CombineLines("a", "b") yields
            // "a", a break, "b" and a break.
            foreach (var str in strings) {
                if ((sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                    sb.AppendLine();
                }
                sb.AppendLine(str);
            }
            return sb.ToString();
        }


        public static string CombineLines(bool separate, params string[] strings) {
            StringBuilder sb = new StringBuilder();
            foreach (var str in strings) {
                if (separate && (sb.Length > 0) && (HStringBuilder.LastChar(sb) != '\n')) {
                    sb.AppendLine();
                }
                sb.AppendLine(str);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Replaces various line separators \r\n etc in a string with \n only
        /// </summary>
        /// <param name="multilineStr"></param>
        /// <returns>
        /// Returns a string with all \r\n, \r, or \n converted to \n. Returns null, if multilineStr is null
        /// </returns>
        public static StringBuilder ConvertAsText(string multilineStr) {
            if (null == multilineStr) {
                return null;
            }
            // CRLF is replaced before lone CR, because the reverse order would turn each CRLF into
            // two breaks; "a\r\nb\rc" gives "a\nb\nc".
            var strippedStr = multilineStr.Replace("\r\n", "\n").Replace("\r", "\n");
            var res = new StringBuilder(strippedStr);
            return res;
        }


        public static StringBuilder ConvertAsText(StringBuilder multilineBld) {
            // Edits the given builder in place and returns that same instance; null and empty
            // builders pass through.
            if ((multilineBld != null) && (multilineBld.Length > 0)) {
                multilineBld.Replace("\r\n", "\n");
                multilineBld.Replace("\r", "\n");
            }
            return multilineBld;
        }
        #region lines
        #region As lines

        /// <summary>
        /// Converts a string into a List of strings using \n, \r\n or \r as a line separator
        /// </summary>
        /// <param name="multilineStr"></param>
        /// <returns></returns>
        public static List<string> ToLines(string multilineStr) {
            var strList = new List<string>();
            int startIndex = 0;
            // Cuts a line at each LF, CR, CRLF (as one break), VT or FF. A trailing break adds no
            // empty last line, so "a\r\nb\n" gives ["a", "b"] and "a\n\nb" gives ["a", "", "b"].
            for (int index = 0; index < multilineStr.Length; index++) {
                Char c = multilineStr[index];
                if (c == HAscii.LF) {
                    var line = multilineStr.Substring(startIndex, index - startIndex);
                    strList.Add(line);
                    startIndex = index + 1;
                    continue;
                } else if (c == HAscii.CR) {
                    var line = multilineStr.Substring(startIndex, index - startIndex);
                    strList.Add(line);
                    // Skips the LF of a CRLF pair so that it does not close a second, empty line.
                    if ((index + 1 < multilineStr.Length) && multilineStr[index + 1] == HAscii.LF) {
                        index++;
                    }
                    startIndex = index + 1;
                    continue;
                } else if ((HAscii.VT <= c) && (c <= HAscii.FF) || (c == HAscii.NL)) {
                    var line = multilineStr.Substring(startIndex, index - startIndex);
                    strList.Add(line);
                    startIndex = index + 1;
                    continue;
                }
            }
            // Text after the last break becomes the final line; an empty input gives an empty
            // list.
            if (startIndex < multilineStr.Length) {
                var line = multilineStr.Substring(startIndex, multilineStr.Length - startIndex);
                strList.Add(line);
            }
            return strList;
        }


        public static List<string> ToLines(string multilineStrFmt, params object[] parameters) {
            // Formats with the current culture first.
            var tempString = String.Format(null, multilineStrFmt, parameters);
            return HTextBuilder.ToLines(tempString);
        }


        public static List<string> ToLines(StringBuilder multilineBld) {
            var tempString = multilineBld.ToString();
            return HTextBuilder.ToLines(tempString);
        }
        #endregion
        #endregion
    }
}
