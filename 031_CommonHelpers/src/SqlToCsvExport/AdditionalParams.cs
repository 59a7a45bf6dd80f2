/*
 * Reads optional export settings from environment variables named with the prefix
 * "SqlToCsvExport." followed by a parameter name. The Obtain methods read the trimmed value and
 * overwrite the caller's default only when it is non-empty. A malformed char or flag value raises
 * OperationFailedException with a message localized by HLocal.TEXT. VerifyNames scans every
 * environment variable and rejects any prefixed name that is not in the supported list, comparing
 * case-insensitively.
 */
using System;
using CommonHelpers;

namespace SqlToCsvExport
{
internal static class AdditionalParams
{
  public static string NamePrefix { get { return "SqlToCsvExport."; } }

  // Имена доп.параметров - далее.
  public static class Names
  {
    public const string InsertColHeaders = "InsertColHeaders";
    public const string InsertRecNoColumn = "InsertRecNoColumn";
    public const string ColSepChar = "ColSepChar";
    public const string EmbraceAllWithQuotes = "EmbraceAllWithQuotes";
    public const string IncorrectCharSubst = "IncorrectCharSubst";
    public const string RecNoCaption = "RecNoCaption";
    public const string SuppressAlienLetters = "SuppressAlienLetters";
    public const string ExportInUTF8 = "ExportInUTF8";
  }


  // Значения доп.параметров-умолчаний - далее.
  public static class DefaultValues
  {
    public const bool InsertColHeaders = true;
    public const bool InsertRecNoColumn = true;
    public const char ColSepChar = ';';
    public const bool EmbraceAllWithQuotes = true;
    public const char IncorrectCharSubst = '#';
    public const string RecNoCaption = "0";
    public const bool SuppressAlienLetters = true;
    public const bool ExportInUTF8 = true;
  }


  /// <summary>
  /// Keeps the caller's value when the variable is missing, empty or whitespace-only, because the
  /// value is trimmed first.
  /// </summary>
  public static void ObtainStr(string name, ref string value)
  {
    string str = EnvironmentVariableValue(name);
    if (!string.IsNullOrEmpty(str))
      value = str;
  }


  /// <summary>
  /// Accepts exactly one character after trimming, so " , " yields ','; two or more characters
  /// throw.
  /// </summary>
  public static void ObtainChar(string name, ref char value)
  {
    string str = EnvironmentVariableValue(name);
    if (!string.IsNullOrEmpty(str))
      if (str.Length == 1)
        value = str[0];
      else
        throw AdditionalParamObtainmentError(name);
  }


  /// <summary>
  /// Only "1" and "0" are accepted; any other text, such as "true" or "yes", throws.
  /// </summary>
  public static void ObtainFlag(string name, ref bool value)
  {
    string str = EnvironmentVariableValue(name);
    if (!string.IsNullOrEmpty(str))
      if (str == "1")
        value = true;
      else if (str == "0")
        value = false;
      else
        throw AdditionalParamObtainmentError(name);
  }


  public static void VerifyNames()
  {
    // Prefix matching ignores case, so a variable like "sqltocsvexport.Foo" is also checked and
    // rejected as unsupported.
    foreach (var varName in Environment.GetEnvironmentVariables().Keys)
      if (varName is string strVarName && !string.IsNullOrEmpty(strVarName))
        if (strVarName.StartsWith(NamePrefix, StringComparison.InvariantCultureIgnoreCase))
          VerifyNameSupported(strVarName);
  }


  private static readonly string[] _SupportedParameters_ = new string[]
  {
    Names.InsertColHeaders,
    Names.InsertRecNoColumn,
    Names.ColSepChar,
    Names.EmbraceAllWithQuotes,
    Names.IncorrectCharSubst,
    Names.RecNoCaption,
    Names.SuppressAlienLetters,
    Names.ExportInUTF8,
  };


  private static string ComposeName(string name)  { return NamePrefix + name; }


  /// <summary>
  /// The reported name is rebuilt with the canonical prefix, so it may differ in case from the
  /// actual variable.
  /// </summary>
  private static OperationFailedException AdditionalParamObtainmentError(string name)
    { return OpFailedExceptionCreator.Create(HLocal.TEXT("Incorrect value of additional parameter (environment variable): \"{0}\" (look syntax).", "Некорректное значение доп.параметра (переменная среды): \"{0}\" (см.синтаксис)."), ComposeName(name)); }


  private static void VerifyNameSupported(string varName)
  {
    // Strips the prefix by length, so "SqlToCsvExport.ColSepChar" leaves "ColSepChar", which is
    // then matched case-insensitively against the supported list.
    string name = varName.Substring(NamePrefix.Length);  // NOTE: after prefix removing.
    if (Array.Exists(_SupportedParameters_, nm => HString.Equals(nm, name, ignoreCase: true)))
      return;

    throw OpFailedExceptionCreator.Create(HLocal.TEXT("Unknown/unsupported additional parameter (environment variable): \"{0}\" (look syntax).", "Неизвестный/неподдерживаемый доп.параметр (переменная среды): \"{0}\" (см.синтаксис)."), ComposeName(name));
  }


  private static string EnvironmentVariableValue(string name)
  {
    var value = Environment.GetEnvironmentVariable(ComposeName(name));
    // Trimming means surrounding spaces never reach the Obtain methods.
    return value == null ? null : value.Trim();
  }
}

}
