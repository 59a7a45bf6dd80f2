using System;
using System.Text;
using CommonHelpers.WASM;

namespace TELRENEX
{
  /// <summary>
  /// Text helpers of the framework: formatting and conversion of plain text to HTML.
  /// </summary>
  public static class UText
  {
    public static string Fmt(string messageFmt, params object[] parameters) => HString.FormatAsText(messageFmt, parameters);

    /// <summary>
    /// HTML-escapes the text and makes its layout visible: each line break becomes "&lt;br/&gt;",
    /// each tab the spaces of UBreakdown.TabSubstSpaceCount, and runs of spaces keep their width.
    /// </summary>
    public static string EscapeAndVisualizeText_Html(string text)
    {
      if (text == null) return null;
      var sb = new StringBuilder();
      string tab = new string(' ', UBreakdown.TabSubstSpaceCount);
      char lastCh = '\0';
      foreach (char ch in text)
      {
        if (ch == '\r' || ch == '\n')
        {
          if (ch != '\n' || lastCh != '\r') sb.Append("<br/>");
        }
        else if (ch == '\t') sb.Append(tab.Replace(" ", "&nbsp;"));
        else if (ch == ' ') sb.Append(lastCh == ' ' ? "&nbsp;" : " ");
        else sb.Append(UMarkup.CharToStr(ch));
        lastCh = ch;
      }
      return sb.ToString();
    }

    /// <summary>
    /// Converts a text with backslash escapes to HTML: "\n" (backslash, n) gives a line break,
    /// "\\" a backslash; everything else is HTML-escaped.
    /// </summary>
    public static string ConvertEscBackslashStrToHtml(string text)
    {
      if (text == null) return null;
      var sb = new StringBuilder();
      for (int i = 0; i < text.Length; i++)
      {
        char ch = text[i];
        if (ch == '\\' && i + 1 < text.Length)
        {
          char next = text[++i];
          if (next == 'n') sb.Append("<br/>");
          else sb.Append(UMarkup.CharToStr(next));
        }
        else if (ch == '\r' || ch == '\n') { if (ch == '\n') sb.Append("<br/>"); }
        else sb.Append(UMarkup.CharToStr(ch));
      }
      return sb.ToString();
    }

    /// <summary>
    /// The message chain of an exception, one message a line.
    /// </summary>
    public static string ExceptionToMessageString(Exception e) => CommonHelpers.HException.ComposeChainedMessage(e);
  }
}
