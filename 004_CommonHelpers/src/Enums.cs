using System;

namespace CommonHelpers
{
  [Flags]
  public enum HHexParseOptions
  {
    None                 = 0,
    AllowPrefix          = 1 << 0,
    RequirePrefix        = 1 << 1,
    RequireRegularLength = 1 << 2,
    RequireFullLength    = 1 << 3,
  }

  public enum HTraceMessageCategory
  {
    None        = 0,
    Neutral     = 1,
    Information = 2,
    Warning     = 3,
    Error       = 4,
  }

  /// <summary>
  /// Each language goes by its name, its upper-case name and its two-letter code.
  /// </summary>
  public enum HInCodeSupportedLanguage
  {
    English = 0, ENGLISH = English, en = English,
    Russian = 1, RUSSIAN = Russian, ru = Russian,
  }

  [Flags]
  public enum HEnumParsingOptions
  {
    None       = 0,
    IgnoreCase = 1 << 0,
    SoleValue  = 1 << 1,
  }

  [Flags]
  public enum HStringSplitOptions
  {
    /// <summary>
    /// No flag: the splitter chooses by the separators (trimming for given separators, dropping
    /// empty entries for white space).
    /// </summary>
    Auto                      = 0,
    Default                   = Auto,
    TrimElementStart          = 1 << 0,
    TrimElementEnd            = 1 << 1,
    RemoveEmptyEntries        = 1 << 2,
    AlwaysReturnNonEmptyArray = 1 << 3,
  }

  public enum HMinOrMax
  {
    None    = 0,
    Minimal = 1, Min = Minimal, MINIMUM = Minimal,
    Maximal = 2, Max = Maximal, MAXIMUM = Maximal,
  }

  [Flags]
  public enum HFileDirDeletionOptions
  {
    Undefined           = 0,
    RemoveReadonly      = 1 << 0,
    IgnoreNotFoundError = 1 << 1,
  }
}
