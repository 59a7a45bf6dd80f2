using System;


namespace LorvoZo
{
  using LorvoZo.Private;


  /* -------------------------------------------------------------------------------------------------------------------- */


  // Делегат возвращает, нужно ли продолжать пробегание переданного коллекции объекта Object.
  public delegate bool XHContinueEnumerationCallback(Object element);


  // Делегат получает объект для проверки предиката.
  public delegate bool XHConditionDelegate(Object obj);


  // Делегат устанавливает завершающий код, в зависимости от переданных прежнего и нового значений.
  public delegate bool XHOverwriteExitCodeCallback(Int32 oldValue, Int32 newValue);


  // Делегат для сравнения строк.
  public delegate Int32 XHStringComparisonCallback([XHOptional] String s1, [XHOptional] String s2);


  // Делегат для проверки на равентсво. Интерпретируйте округлённые равные элементы расценивающимися равными по усмотрению.
  public delegate bool XHEqualsCallback([XHOptional] Object o1, [XHOptional] Object o2);


  // Делегат возвращает строковое представление ссылочного объекта.
  public delegate String XHToStringCallback(Object obj);


  // Делегат форматирует число согласно правил языка.
  public delegate String XHNumeralFormatDelegate(Int32 number);


  // Делегат выполняет действие.
  public delegate void XHRepeatCallback();
  /// <summary>
  /// WithIndex callbacks get a position; WithNo callbacks get a number. The base each one counts
  /// from is decided by the caller.
  /// </summary>
  public delegate void XHRepeatWithIndexCallback(Int32 idx);
  public delegate void XHRepeatWithNoCallback(Int32 no);


  // Делегат выполняет действие и определяет, нужно ли продолжать повторение.
  public delegate bool XHContinueRepeatCallback();
  /// <summary>
  /// Returning false stops the repetition.
  /// </summary>
  public delegate bool XHContinueRepeatWithIndexCallback(Int32 idx);
  public delegate bool XHContinueRepeatWithNoCallback(Int32 no);


  // Делегат выполняет действие с элементом.
  public delegate void XHEnumerationCallback(Object element);
  /// <summary>
  /// These are the element versions of the repeat callbacks, with the same index and number split.
  /// </summary>
  public delegate void XHEnumerationWithIndexCallback(Object element, Int32 idx);
  public delegate void XHEnumerationWithNoCallback(Object element, Int32 no);


  // Делегат выполняет действие с элементом и определяет, нужно ли продолжать пробегание.
  public delegate bool XHContinueEnumerationWithIndexCallback(Object element, Int32 idx);
  /// <summary>
  /// Returning false ends the enumeration early.
  /// </summary>
  public delegate bool XHContinueEnumerationWithNoCallback(Object element, Int32 no);


  // Делегаты выполняют действия, пока не выполнится условие.
  public delegate bool XHWhileCallback();
  /// <summary>
  /// The numeric suffix gives the count of same-typed arguments; all are of type T.
  /// </summary>
  public delegate bool XHWhileCallback_1<in T>(T v1);
  public delegate bool XHWhileCallback_2<in T>(T v1, T v2);
  public delegate bool XHWhileCallback_3<in T>(T v1, T v2, T v3);
  public delegate bool XHWhileCallback_4<in T>(T v1, T v2, T v3, T v4);
  public delegate bool XHWhileCallback_5<in T>(T v1, T v2, T v3, T v4, T v5);
  /// <summary>
  /// Same name as the non-generic XHWhileCallback; the type parameter is unused in the signature
  /// and only tells the two apart.
  /// </summary>
  public delegate bool XHWhileCallback<in T>();


  // Делегат получает текст отчёта для критической ошибки.
  public delegate void XHFatalErrorEmergencyCallback(String reportText);


  /* -------------------------------------------------------------------------------------------------------------------- */


  // Параметры разбора перечислимых значений.
  [Flags]
  public enum XHEnumParsingOptions
  {
    None       = 0,
    IgnoreCase = 1 << 0,
    /// <summary>
    /// SoleValue is a separate bit from IgnoreCase, so the two options can be combined.
    /// </summary>
    SoleValue  = 1 << 1,
  }


  // Параметры удаления файлов и каталогов.
  [Flags]
  public enum XHFileDirDeletionOptions
  {
    None                = 0,
    RemoveReadonly      = 1 << 0,
    /// <summary>
    /// Bits can be combined; None means neither deletion option is set.
    /// </summary>
    IgnoreNotFoundError = 1 << 1,
  }


  // Параметры разбора шестнадцатеричных чисел.
  [Flags]
  public enum XHHexParseOptions
  {
    None                 = 0,
    AllowPrefix          = 1 << 0,
    /// <summary>
    /// RequirePrefix and AllowPrefix are separate bits; how they interact is up to the parser.
    /// </summary>
    RequirePrefix        = 1 << 1,
    RequireRegularLength = 1 << 2,
    RequireFullLength    = 1 << 3,
  }


  // Языки, поддерживаемые в коде.
  public enum XHInCodeSupportedLanguage
  {
    English = 0,
    Russian = 1,
  }


  // Минимум или максимум.
  public enum XHMinOrMax
  {
    Min = 0,
    Max = 1,
  }


  // Параметры разбиения строк.
  [Flags]
  public enum XHStringSplitOptions
  {
    /// <summary>
    /// Auto is the zero value, meaning no flag is set, so the splitter chooses its defaults.
    /// </summary>
    Auto                           = 0,
    TrimElementStart               = 1 << 0,
    TrimElementEnd                 = 1 << 1,
    RemoveEmptyEntries             = 1 << 2,
    AlwaysReturnNonEmptyArray      = 1 << 3,

    /// <summary>
    /// The composite members are unions of the single bits above; they add no new bits.
    /// </summary>
    TrimElement                    = TrimElementStart | TrimElementEnd,
    WhiteSpaceSeparatorDefaults    = RemoveEmptyEntries,
    /// <summary>
    /// Non-whitespace separators default to trimming elements, and whitespace separators default to
    /// dropping empty entries.
    /// </summary>
    NonWhiteSpaceSeparatorDefaults = TrimElement,
  }


  // Категории сообщений протоколирования.
  public enum XHTraceMessageCategory
  {
    /// <summary>
    /// None is 0 and the other values are ordered from Neutral up to Error.
    /// </summary>
    None        = 0,
    Neutral     = 1,
    Information = 2,
    Warning     = 3,
    Error       = 4,
  }
}
