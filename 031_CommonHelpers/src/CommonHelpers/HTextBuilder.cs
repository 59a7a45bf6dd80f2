using System.Text;  // NOTE: for StringBuilder

namespace CommonHelpers
{

// Перегружает соответствующие методы из HString, работающие над StringBuilder вместо string.
public static class HTextBuilder
{

  // Заменяет каждый \n (в т.ч. в паре \r+\n) на Environment.NewLine, а одиночные \r удаляются.
  public static StringBuilder ConvertAsText(string multilineStr)
  {
    HArgChecking.VerifyNotNull(multilineStr);
    return ConvertAsText(new StringBuilder(multilineStr));
  }


  // Заменяет каждый \n (в т.ч. в паре \r+\n) на Environment.NewLine, а одиночные \r удаляются.
  public static StringBuilder ConvertAsText(StringBuilder multilineBld)
  {
    HArgChecking.VerifyNotNull(multilineBld);
    // The result goes into a new builder, and the input builder is left unchanged.
    StringBuilder res = new StringBuilder();
    for (int i = 0; i < multilineBld.Length; ++i)
    {
      char ch = multilineBld[i];
      // AppendLine writes Environment.NewLine and lone \r is skipped; for example, "a\r\nb\rc"
      // becomes "a", NewLine, "bc".
      if (ch == '\n')
        res.AppendLine();
      else if (ch != '\r')
        res.Append(ch);
    }
    return res;
  }
}

}
