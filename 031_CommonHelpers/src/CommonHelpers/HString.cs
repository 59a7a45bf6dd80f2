using System;

using StringComparison = System.StringComparison;

namespace CommonHelpers
{
// Обеспечивает реализацию дополнительных возможностей для работы со строками.
internal static class HString
{
    // Признак равенства двух строк с учетом регистра.
  // Учитываются также String.Empty and null.
  public static bool Equals([HOptional] string str_1, [HOptional] string str_2)
    { return Equals(str_1, str_2, false); }


  // Признак равенства двух строк с учетом/без учета регистра.
  // Учитываются также String.Empty and null.
  // ignoreCase = true - сравнение регистронезависимое;
  // иначе - регистрозависимое.
  public static bool Equals([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
    { return CompareOrdinal(str_1, str_2, ignoreCase) == 0; }


  // Признак равенства двух строк (инвариантным к языку) с учетом регистра.
  // Учитываются также String.Empty and null.
  public static bool EqualsInvariant([HOptional] string str_1, [HOptional] string str_2)
    { return EqualsInvariant(str_1, str_2, false); }


  // Признак равенства двух строк (инвариантным к языку) с учетом/без учета регистра.
  // Учитываются также String.Empty and null.
  // ignoreCase = true - сравнение регистронезависимое;
  // иначе - регистрозависимое.
  public static bool EqualsInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
    { return CompareInvariant(str_1, str_2, ignoreCase) == 0; }


  // Сравнивает строки порядково (по кодам символов) и
  // возвращает целое число, указывающее их взаимный порядок.
  // Учитываются также String.Empty and null.
  public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2)
    { return CompareOrdinal(str_1, str_2, false); }


  // Сравнивает строки порядково (по кодам символов) и
  // возвращает целое число, указывающее их взаимный порядок.
  // ignoreCase= true - сравнение регистронезависимое;
  // иначе - регистрозависимое.
  // Учитываются также String.Empty and null.
  public static int CompareOrdinal([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
    { return String.Compare(str_1, str_2, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal); }


  // Сравнивает строки (инвариантно к языку) с использованием параметров культурного контекста и
  // возвращает целое число, указывающее, обладают ли строки одинаковой культурной семантикой.
  // Учитываются также String.Empty and null.
  public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2)
    { return CompareInvariant(str_1, str_2, false); }


  // Сравнивает строки (инвариантно к языку) с использованием параметров культурного контекста и
  // возвращает целое число, указывающее, обладают ли строки одинаковой культурной семантикой.
  // ignoreCase= true - сравнение регистронезависимое;
  // иначе - регистрозависимое.
  // Учитываются также String.Empty and null.
  public static int CompareInvariant([HOptional] string str_1, [HOptional] string str_2, bool ignoreCase)
    { return String.Compare(str_1, str_2, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture); }


  // Признак pure-пробельной строки: строка, которая состоит только из whitespace-символов (null таковой не считается).
  public static bool IsBlank([HOptional] string str)
  {
    // Null is not treated as blank, so it stays distinct from an all-whitespace string.
    if (str == null)
      return false;

    // An empty string counts as blank because the loop finds no non-whitespace character to reject
    // it.
    foreach (char ch in str)
      if (!Char.IsWhiteSpace(ch))
        return false;

    return true;
  }


  // Последний символ строки; для пустой строки - исключение.
  [HStrictResult]
  public static char LastChar(string str)
  {
    HArgChecking.VerifyNotNull(str);
    // Null is rejected above and empty here, so the index below is always within range.
    if (str == "")  throw new ArgumentException("Can not extract last character from empty string.");
    return str[str.Length - 1];
  }


  /// <summary>
  /// Returns null for null or empty input instead of throwing; for example, "abc" gives 'c'.
  /// </summary>
  public static char? LastCharOrNull([HOptional] string str)
    { return !string.IsNullOrEmpty(str) ? (char?)str[str.Length - 1] : null; }


  // Признак того что первым символом строки является whitespace-символ, такой как пробел, символ перевода каретки, новой строки, возврата и т.д.
  // Всегда false если строка null or Empty.
  public static bool StartsWithWhiteSpace([HOptional] string str)
    { return !string.IsNullOrEmpty(str) && Char.IsWhiteSpace(str[0]); }


  // Признак того что последний символ строки является whitespace-символ, такой как пробел, символ перевода каретки, новой строки, возврата и т.д.
  // Всегда false если строка null or Empty.
  public static bool EndsWithWhiteSpace([HOptional] string str)
    { return !string.IsNullOrEmpty(str) && Char.IsWhiteSpace(LastChar(str)); }


  // Признак того что первый или последний символ строки (или оба сразу) является whitespace-символом, такими как пробелы, символы перевода каретки, новой строки, возврата и т.д.
  // Всегда false если строка null or Empty.
  public static bool HasBoundaryWhiteSpace([HOptional] string str)
    { return StartsWithWhiteSpace(str) || EndsWithWhiteSpace(str); }


  /// <summary>
  /// Any non-null string, including a whitespace-only one, is returned unchanged.
  /// </summary>
  public static string NullAsEmpty([HOptional] string str)  { return str ?? ""; }


  // Если строка - pure-пробельная (состоит только из whitespace-символов), то
  // получается пустая строка.
  public static string BlankAsEmpty(string str)
    { return IsBlank(str) ? "" : str; }


  // Если строка пуста (не null): то получается - null.
  [HOptionalResult]
  public static string EmptyAsNull([HOptional] string str)
    { return str == "" ? null : str; }


  // Если строка - pure-пробельная (состоит только из whitespace-символов), то получается null.
  [HOptionalResult]
  public static string BlankAsNull([HOptional] string str)
    { return IsBlank(str) ? null : str; }


  // Заменяет каждый \n (в т.ч. в паре \r+\n) на Environment.NewLine, а одиночные \r удаляются.
  public static string ConvertAsText(string multilineStr)
  {
    HArgChecking.VerifyNotNull(multilineStr);
    // Builds a new string; the argument itself is not modified.
    return HTextBuilder.ConvertAsText(multilineStr).ToString();
  }


  /// <summary>
  /// Overwrites the caller's variable with the converted text and also returns that same value.
  /// </summary>
  public static string ConvertAsText(ref string multilineStr)  { return multilineStr = ConvertAsText(multilineStr); }


  // Форматирует строку через String.Format(), после чего переводы строк приводятся к Environment.NewLine (см. ConvertAsText()).
  public static string FormatAsText(string multilineStrFmt, params object[] parameters)
  {
    HArgChecking.VerifyNotNull(multilineStrFmt);
    HArgChecking.VerifyNotNulls(parameters);
    // Formatting runs before the line-break conversion, so breaks coming from parameter values are
    // converted too; for example, "a{0}" with "\r\nb" gives "a", NewLine, "b".
    return ConvertAsText(String.Format(multilineStrFmt, parameters));
  }
}

}
