/*
 * Builds multi-line text in a StringBuilder by putting line breaks only between entries and never
 * before the first one. It also splits or normalizes text on '\n' while dropping every '\r'. The
 * AppendLine overloads all lead into the bool/string form, and CombineLines repeats that form for
 * each input string.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace LorvoZo
{
  using LorvoZo.Private;


  /* -------------------------------------------------------------------------------------------------------------------- */


  // Класс XHTextBuilder.
  public static class XHTextBuilder
  {
    // Присоединить к форматируемому тексту перевод строки.
    public static void AppendLine(StringBuilder sb)
    {
      // An empty builder gets no newline, so the first entry starts at the very beginning.
      if(sb.Length != 0)
        sb.AppendLine();
    }

    public static void AppendLine(StringBuilder sb, string str)
    {
      AppendLine(sb, false, str);
    }

    public static void AppendLine(StringBuilder sb, bool separate, string str)
    {
      // With separate set, a blank line is inserted: "a" then "b" gives "a", an empty line, then
      // "b". Because only a non-empty builder gets breaks, an empty leading entry leaves no trace:
      // CombineLines("", "x") returns "x".
      if(sb.Length != 0)
      {
        AppendLine(sb);
        if(separate)
          AppendLine(sb);
      }
      sb.Append(str);
    }

    public static void AppendLine(StringBuilder sb, string format, params object[] parameters)
    {
      AppendLine(sb, false, format, parameters);
    }

    public static void AppendLine(StringBuilder sb, bool separate, string format, params object[] parameters)
    {
      AppendLine(sb, separate, String.Format(format, parameters));
    }


    // Методы, комбинирующие строки в одну.
    public static string CombineLines(params string[] strings)
    {
      return CombineLines(false, strings);
    }

    public static string CombineLines(bool separate, params string[] strings)
    {
      StringBuilder sb = new StringBuilder();
      foreach(string s in strings)
        AppendLine(sb, separate, s);
      return sb.ToString();
    }


    // Методы, возвращающие многострочный построитель текстового многострочного представления многострочной строки.
    public static StringBuilder ConvertAsText(string multilineStr)
    {
      return ConvertAsText(new StringBuilder(multilineStr));
    }

    public static StringBuilder ConvertAsText(StringBuilder multilineBld)
    {
      StringBuilder result = new StringBuilder();
      for(int i = 0; i < multilineBld.Length; ++i)
      {
        char ch = multilineBld[i];
        // '\n' becomes Environment.NewLine and '\r' is discarded, so "a\r\nb" and "a\nb" give the
        // same result, while a lone '\r' simply disappears and turns "a\rb" into "ab".
        if(ch == '\n')
          result.AppendLine();
        else
          if(ch != '\r')
            result.Append(ch);
      }
      return result;
    }


    // Методы, возвращающие многострочное текстовое представление многострочной строки.
    public static List<string> ToLines(string multilineStr)
    {
      return ToLines(new StringBuilder(multilineStr));
    }

    public static List<string> ToLines(string multilineStrFmt, params object[] parameters)
    {
      return ToLines(String.Format(multilineStrFmt, parameters));
    }

    public static List<string> ToLines(StringBuilder multilineBld)
    {
      List<string> lines = new List<string>();
      StringBuilder bld = new StringBuilder();
      for(int i = 0; i < multilineBld.Length; ++i)
      {
        char ch = multilineBld[i];
        if(ch == '\n')
        {
          lines.Add(bld.ToString());
          bld = new StringBuilder();
        }
        else
          if(ch != '\r')
            bld.Append(ch);
      }
      // Only a non-empty tail becomes a line, so "a\nb\n" yields ["a", "b"] and empty input yields
      // an empty list, yet "a\n\nb" keeps the empty middle line.
      if(bld.Length > 0)
        lines.Add(bld.ToString());
      return lines;
    }


    // Статический конструктор.
    static XHTextBuilder()
    {
      LorvoZo_Core.Access();
    }
  }
} // namespace LorvoZo
