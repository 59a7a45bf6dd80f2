/*
 * Converts shortcut files into text files of shortcut properties and back. LnkProperties does the
 * reading and writing, while this class supplies the settings and turns any exception from either
 * step into a localized HOperationFailedException. Each conversion runs in two guarded phases: it
 * loads from the source path, then saves to the target path, so the resulting message names the
 * file of the phase that failed. The nested Verbose class holds the message templates. Each
 * template first asks HCommonHlpResources for a resource keyed by the property's own getter, and
 * only if that yields null falls back to built-in English or Russian text chosen by the UI
 * language. The converter passes itself to the LnkProperties loaders, and its Settings decide how
 * file paths are shown in the wrapped messages.
 */
using System;
using System.Reflection;

using CommonHelpers;


namespace CommonHelpers
{
    /// <summary>
    /// Преобразует файлы ярлыков в текстовые файлы свойств и обратно.
    /// </summary>
    [HFullFunctionalModeRequired]
    public class HLnkConverter
    {


        #region support

        /// <summary>
        /// Локализованные сообщения класса <see cref="HLnkConverter"/>
        /// </summary>
        public static class Verbose
        {
            /// <summary>
            /// Не удаётся загрузить ссылочный файл-куклу: "{0}". {1}
            /// </summary>
            public static string CAN_NOT_LOAD_DUMMY_SHORTCUT_FILE_0__1
            {
                // Every property of Verbose repeats this getter shape: a resource lookup first,
                // then a built-in fallback. Inside a property getter,
                // MethodBase.GetCurrentMethod() returns the get accessor itself, so the lookup key
                // is tied to this property. If the lookup were moved into a shared helper, the
                // call would return the helper's method instead, and every property would ask for
                // the same entry.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    // Null is treated as "no resource found", and only then is the in-code text
                    // used. Any non-null string from resources wins, even if it differs from the
                    // fallback below.
                    if (result is null)
                    {
                        // The language is read on every access and nothing is cached, so a change
                        // of UI language affects the next read of any template.
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // A regular string literal, so \n is a real line break and \" a
                                // quote. {0} receives the dummy shortcut path in quotes and {1}
                                // the cause on the following line. For example, path d.lnk and
                                // cause X give the first line Can not load shortcut dummy-file:
                                // "d.lnk". with X beneath it.
                                result = "Can not load shortcut dummy-file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся загрузить ссылочный файл-куклу: \"{0}\".\n{1}";
                                break;
                            // Only en and ru have texts. Any other language value lands here and
                            // throws the DEAD_BRANCH assertion failure instead of returning null,
                            // so supporting another language means adding a case to every property
                            // of Verbose.
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    // The value is a format template, not a finished message; the placeholders are
                    // left for the caller to fill.
                    return result;
                }
            }

            /// <summary>
            /// Отсутствует обязательное ссылочное свойство Path|DisplayName: {0}{1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Presence of at least one of shortcut properties is required: "Path", "DisplayName".<br/>
            /// <term>{0}: {1}.</term><br/>
            /// <bold>(ru)</bold>Необходимо присутствие хотя бы одного из ссылочных свойств: "Path", "DisplayName".<br/>
            /// <term>{0}: "{1}".</term></remarks>
            ///
            public static string PRESENCE_OF_AT_LEAST_ONE_OF_SHORTCUT_PROPERTIES_IS_REQUIRED_PATH_DISPLAYNAME__0_1
            {
                // Same lookup-then-fallback shape as the first getter; this template has two
                // placeholders.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The first line names the two properties, Path and DisplayName,
                                // of which at least one is required; the second line is {0}:
                                // followed by {1} in quotes, a label and a value.
                                result = "Presence of at least one of shortcut properties is required: \"Path\", \"DisplayName\".\n{0}: \"{1}\".";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Необходимо присутствие хотя бы одного из ссылочных свойств: \"Path\", \"DisplayName\".\n{0}: \"{1}\".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Попытка сохранения в файле
            /// </summary>
            public static string AttemptToSaveInFile
            {
                // A plain label with no placeholders, resolved the same way as the templates.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // A verbatim literal; this makes no difference here because the
                                // text holds no quotes or backslashes.
                                result = @"Attempt to save in file";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Попытка сохранения в файле";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Файл
            /// </summary>
            public static string File
            {
                // Another placeholder-free label, resolved like the rest: resource first, then the
                // built-in text.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                result = @"File";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Файл";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Неизвестное ссылочное свойство: "{0}".
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Unknown shortcut property: "{0}".
            /// 
            /// <bold>(ru)</bold>Неизвестное ссылочное свойство: "{0}".</remarks>
            ///
            public static string UNKNOWN_SHORTCUT_PROPERTY_0
            {
                // One placeholder, the property name; the ru and en fallbacks differ only in
                // wording.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // In a verbatim literal a doubled quote stands for a single quote,
                                // so filling {0} with Foo gives Unknown shortcut property: "Foo".
                                // on one line.
                                result = @"Unknown shortcut property: ""{0}"".";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Неизвестное ссылочное свойство: ""{0}"".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }


            /// <summary>
            /// Unsupported shortcut property: "{0}"; unsupported type: "{1}".
            /// </summary>
            /// <remarks>
            /// <bold>(en)</bold>Unsupported shortcut property: "{0}".<br/>
            /// <term>Unsupported type: "{1}".</term><br/>
            /// <bold>(ru)</bold>Данное ссылочное свойство не поддерживается: "{0}".<br/>
            /// <term>Неподдерживаемый тип: "{1}".</term></remarks>
            ///
            public static string UNSUPPORTED_SHORTCUT_PROPERTY_0__UNSUPPORTED_TYPE_1
            {
                // Two placeholders: the property name and the type that is not supported.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The two parts sit on separate lines, split by \n: first the
                                // property in quotes as {0}, then the type in quotes as {1}.
                                result = "Unsupported shortcut property: \"{0}\".\nUnsupported type: \"{1}\".";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Данное ссылочное свойство не поддерживается: \"{0}\".\nНеподдерживаемый тип: \"{1}\".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся получить значение свойства "{0}" типа "{1}". {2}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not obtain value of property "{0}" of type "{1}".
            /// 
            /// <bold>(ru)</bold>Не удаётся получить значение свойства "{0}" типа "{1}".</remarks>
            ///
            public static string CAN_NOT_OBTAIN_VALUE_OF_PROPERTY_0_OF_TYPE_1__2
            {
                // Three placeholders: property name, type name, and the cause text.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // {0} and {1} stay on the first line in quotes; {2}, the cause,
                                // follows after the line break.
                                result = "Can not obtain value of property \"{0}\" of type \"{1}\".\n{2}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся получить значение свойства \"{0}\" типа \"{1}\".\n{2}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Повторное свойство: "{0}".
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Repeatable property: "{0}".
            /// 
            /// <bold>(ru)</bold>Повторяющееся свойство: "{0}".</remarks>
            ///
            public static string REPEATING_PROPERTY_0
            {
                // One placeholder, the name of a property that appears more than once.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The verbatim doubled quotes produce plain quotes around {0}; the
                                // result is a single line.
                                result = @"Repeatable property: ""{0}"".";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Повторяющееся свойство: ""{0}"".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся обработать переменные среды для данного свойства: "{0}".<br/>
            /// {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(ru)</bold>Не удаётся обработать переменные среды для свойства: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_PROCESS_ENVIRONMENT_VARIABLES_FOR_PROPERTY_0__1
            {
                // Two placeholders: the property whose environment variables could not be
                // processed, and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // {0} is quoted on the first line and {1} starts on the second.
                                result = "Can not process environment variables for property: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся обработать переменные среды для свойства: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Строка не является строкою свойства вида: "name = value"
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>The line is not of name "Name = Value" pattern.
            /// 
            /// <bold>(ru)</bold>Строка не является строкою свойства вида: "Имя = Значение"</remarks>
            ///
            public static string THE_LINE_IS_NOT_OF_NAME_VALUE_PATTERN
            {
                // No placeholders; the text only describes the expected line shape.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The shape shown to the user is written with angle brackets, as
                                // <Name> = <Value>, enclosed in quotes by the doubled-quote
                                // escapes of the verbatim literal.
                                result = @"The line is not of name ""<Name> = <Value>"" pattern.";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Строка не является строкою свойства вида: ""<Имя> = <Значение>"".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся открыть файл "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not open file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся открыть файл: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_OPEN_FILE_0__1
            {
                // Two placeholders: the file that failed to open and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The quoted path ends the first line; the cause {1} follows on
                                // the next.
                                result = "Can not open file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся открыть файл: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Ошибка чтения файла: {0}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>File reading error: "{0}".
            /// {1}
            /// 
            /// <bold>(ru)</bold>Ошибка чтения файла: "{0}".
            /// {1}</remarks>
            ///
            public static string FILE_READING_ERROR_0__1
            {
                // Two placeholders for a read failure: the file and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Same two-line layout as the open-failure template.
                                result = "File reading error: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Ошибка чтения файла: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Ошибка синтаксиса в файле: "{0}" (строка: {1}). {2}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Syntax error in file: "{0}" (line: {1}).<br/>
            /// {2}
            /// 
            /// <bold>(ru)</bold>Синтаксическая ошибка в файле: "{0}" (строка: {1}).<br/>
            /// {2}</remarks>
            ///
            public static string SYNTAX_ERROR_IN_FILE_0_LINE_1__2
            {
                // Three placeholders: the file, the line number, and the error detail.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                result = "Syntax error in file: \"{0}\" (line: {1}).\n{2}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Синтаксическая ошибка в файле: \"{0}\" (строка: {1}).\n{2}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся закрыть файл "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not close file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся закрыть файл: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_CLOSE_FILE_0__1
            {
                // Two placeholders for a close failure: the file and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Same two-line layout: quoted path, then cause.
                                result = "Can not close file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся закрыть файл: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся создать файл "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not create file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся создать файл: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_CREATE_FILE_0__1
            {
                // Two placeholders for a creation failure: the file and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The quoted path ends the first line; {1} follows after \n.
                                result = "Can not create file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся создать файл: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Ошибка записи в файл "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Error of writing in file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Ошибка записи в файл: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string ERROR_OF_WRITING_IN_FILE_0__1
            {
                // Two placeholders for a write failure: the file and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Two-line layout like the other file templates.
                                result = "Error of writing in file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Ошибка записи в файл: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }


            /// <summary>
            /// Не удаётся загрузить ссылочные свойства из файла "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not load shortcut properties from file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся загрузить ссылочные свойства из файла: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_LOAD_SHORTCUT_PROPERTIES_FROM_FILE_0__1
            {
                // Used by CreateCantLoadPropertiesError. {0} receives the display path and {1} the
                // failed exception's Message.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // For example, path s.lnk and message M give Can not load shortcut
                                // properties from file: "s.lnk". with M on the next line.
                                result = "Can not load shortcut properties from file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся загрузить ссылочные свойства из файла: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Не удаётся сохранить ссылочные свойства в файле "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not save shortcut properties to file: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся сохранить ссылочные свойства в файле: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_SAVE_SHORTCUT_PROPERTIES_TO_FILE_0__1
            {
                // Used by CreateCantSavePropertiesError with the target path and the exception's
                // Message.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Mirrors the load template with "save ... to file" wording.
                                result = "Can not save shortcut properties to file: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся сохранить ссылочные свойства в файле: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Непредвиденная ошибка при загрузке ссылочных свойств из файла "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Unexpected error during loading of shortcut properties from file: "{0}".<br/>
            /// ___ {1}: ___<br/>
            /// {2}
            /// 
            /// <bold>(ru)</bold>Непредвиденная ошибка при загрузке ссылочных свойств из файла: "{0}".<br/>
            /// ___ {1}: ___<br/>
            /// {2}</remarks>
            ///
            public static string UNEXPECTED_ERROR_DURING_LOADING_OF_SHORTCUT_PROPERTIES_FROM_FILE_0__1__2
            {
                // Used by CreateUnexpectedErrorDuringFileLoad. {0} is the display path, {1} the
                // ErrorInformation label, and {2} the composed message of the exception chain.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Three lines: the quoted path, then {1} framed by underscores as
                                // a heading, then {2}. With the English label the middle line
                                // reads ___ Error information: ___.
                                result = "Unexpected error during loading of shortcut properties from file: \"{0}\".\n___ {1}: ___\n{2}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Непредвиденная ошибка при загрузке ссылочных свойств из файла: \"{0}\".\n___ {1}: ___\n{2}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Непредвиденная ошибка при сохранении ссылочных свойств в файле "{0}": {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Unexpected error during saving of shortcut properties to file: "{0}".<br/>
            /// ___ {1}: ___<br/>
            /// {2}
            /// 
            /// <bold>(ru)</bold>Непредвиденная ошибка при сохранении ссылочных свойств в файле: "{0}".<br/>
            /// ___ {1}: ___<br/>
            /// {2}</remarks>
            ///
            public static string UNEXPECTED_ERROR_DURING_SAVING_OF_SHORTCUT_PROPERTIES_TO_FILE_0__1__2
            {
                // Used by CreateUnexpectedErrorDuringFileCreation with the same three placeholders
                // as the loading variant.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Same three-line layout as the loading template, with saving
                                // wording.
                                result = "Unexpected error during saving of shortcut properties to file: \"{0}\".\n___ {1}: ___\n{2}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Непредвиденная ошибка при сохранении ссылочных свойств в файле: \"{0}\".\n___ {1}: ___\n{2}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Информация ошибки
            /// </summary>
            public static string ErrorInformation
            {
                // The heading placed into {1} of the two unexpected-error templates.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Resource text, when present, replaces this label, and so also
                                // changes the heading inside those messages.
                                result = @"Error information";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Информация ошибки";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Position from beginning of txt-string: {0}.
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Position from beginning of txt-string: {0}.
            /// 
            /// <bold>(ru)</bold>Позиция от начала txt-строки: {0}.</remarks>
            ///
            public static string POSITION_FROM_BEGINNING_OF_TXT_STRING_0
            {
                // One placeholder: a position counted from the beginning of the txt-string.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The number goes in unquoted, so position 5 gives Position from
                                // beginning of txt-string: 5.
                                result = @"Position from beginning of txt-string: {0}.";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Позиция от начала txt-строки: {0}.";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Ссылка на переменную среды не была завершена знаком процента ("{0}").
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Reference to environment variable was not terminated by percent sign ("{0}").
            /// 
            /// <bold>(ru)</bold>Ссылка на переменную среды не была завершена знаком процента ("{0}").</remarks>
            ///
            public static string REFERENCE_TO_ENVIRONMENT_VARIABLE_WAS_NOT_TERMINATED_BY_PERCENT_SIGN_0
            {
                // One placeholder: the text of a reference that has no closing percent sign.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // {0} is shown between doubled-quote escapes inside the
                                // parentheses, so the text appears quoted.
                                result = @"Reference to environment variable was not terminated by percent sign (""{0}"").";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Ссылка на переменную среды не была завершена знаком процента (""{0}"").";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Ссылка на переменную среды не была завершена знаком круглой скобки ("{0}").
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Reference to environment variable was not terminated by parenthesis ("{0}").
            /// 
            /// <bold>(ru)</bold>Ссылка на переменную среды не была завершена знаком круглой скобки ("{0}").</remarks>
            ///
            public static string REFERENCE_TO_ENVIRONMENT_VARIABLE_WAS_NOT_TERMINATED_BY_PARENTHESIS_0
            {
                // One placeholder: the text of a reference that has no closing parenthesis.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Same quoting as the percent-sign variant.
                                result = @"Reference to environment variable was not terminated by parenthesis (""{0}"").";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Ссылка на переменную среды не была завершена знаком круглой скобки (""{0}"").";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Reference to empty name of environment was encountered.
            /// </summary>
            public static string REFERENCE_TO_EMPTY_NAME_OF_ENVIRONMENT_VARIABLE_WAS_ENCOUNTERED
            {
                // No placeholders; reports a reference whose name is empty.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The en and ru fallbacks carry the same meaning; neither takes
                                // arguments.
                                result = @"Reference to empty name of environment was encountered.";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Ссылка на пустое имя переменной окружающей среды.";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Reference to empty name of dollar-variable of environment was encountered.
            /// </summary>
            public static string REFERENCE_TO_EMPTY_NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_WAS_ENCOUNTERED
            {
                // No placeholders; reports an empty name in the dollar form of a reference.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The ru fallback puts the word for dollar in quotes through the
                                // doubled-quote escapes.
                                result = @"Reference to empty name of dollar-variable of environment was encountered.";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Ссылка на пустое имя ""доллар""-переменной окружающей среды.";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Can not extract value on environment variable: "{0}".<br/>
            /// {1}
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Can not extract value on environment variable: "{0}".<br/>
            /// {1}
            /// 
            /// <bold>(ru)</bold>Не удаётся извлечь значение переменной среды окружения: "{0}".<br/>
            /// {1}</remarks>
            ///
            public static string CAN_NOT_EXTRACT_VALUE_OF_ENVIRONMENT_VARIABLE_0__1
            {
                // Two placeholders: the variable name and the cause.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The quoted name ends the first line; {1} follows after the line
                                // break.
                                result = "Can not extract value on environment variable: \"{0}\".\n{1}";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = "Не удаётся извлечь значение переменной среды окружения: \"{0}\".\n{1}";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Reference to undetermined or empty variable of environment: "{0}".
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Reference to undetermined or empty variable of environment: "{0}".
            /// 
            /// <bold>(ru)</bold>Ссылка на неопределённую либо пустую переменную среды: "{0}".</remarks>
            ///
            public static string REFERENCE_TO_UNDETERMINED_OR_EMPTY_VARIABLE_OF_ENVIRONMENT_0
            {
                // One placeholder: the name of a variable that is undefined or empty.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // The name appears in quotes; the text is a single line.
                                result = @"Reference to undetermined or empty variable of environment: ""{0}"".";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Ссылка на неопределённую либо пустую переменную среды: ""{0}"".";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Name of dollar-variable of environment must not contain percent sign characters ("{0}").
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Name of dollar-variable of environment must not contain percent sign characters ("{0}").
            /// 
            /// <bold>(ru)</bold>Имя доллар-переменной среды не должно содержать символов процента ("{0}").</remarks>
            ///
            public static string NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_MUST_NOT_CONTAIN_PERCENT_SIGN_CHARACTERS_0
            {
                // One placeholder shown in quotes inside parentheses.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // A verbatim literal, so the doubled quotes around {0} become
                                // single quotes in the output.
                                result = @"Name of dollar-variable of environment must not contain percent sign characters (""{0}"").";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Имя доллар-переменной среды не должно содержать символов процента (""{0}"").";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }

            /// <summary>
            /// Name of dollar-variable of environment must not contain parenthesis ("{0}","{1}").
            /// </summary>
            /// 
            /// <remarks>
            /// <bold>(en)</bold>Name of dollar-variable of environment must not contain parenthesis ("{0}","{1}").
            /// 
            /// <bold>(ru)</bold>Имя доллар-переменной среды не должно содержать круглых скобок ("{0}","{1}").</remarks>
            ///
            public static string NAME_OF_DOLLAR_VARIABLE_OF_ENVIRONMENT_MUST_NOT_CONTAIN_PARENTHESIS_0_1
            {
                // Two placeholders, each quoted and separated by a comma inside the parentheses.
                get
                {
                    var result = HCommonHlpResources.TryGetString(MethodBase.GetCurrentMethod());

                    if (result is null)
                    {
                        switch (HInCodeSupportedLanguageSelector.UILanguage)
                        {
                            case HInCodeSupportedLanguage.en:
                                // Both {0} and {1} must be supplied, or formatting the template
                                // will fail.
                                result = @"Name of dollar-variable of environment must not contain parenthesis (""{0}"",""{1}"").";
                                break;
                            case HInCodeSupportedLanguage.ru:
                                result = @"Имя доллар-переменной среды не должно содержать круглых скобок (""{0}"",""{1}"").";
                                break;
                            default:
                                throw HAssertionFailure.DEAD_BRANCH();
                        }
                    }
                    return result;
                }
            }


        }

        #endregion


        #region
        /// <summary>
        /// The backing store for Settings. The constructor substitutes a default for null, and the
        /// setter runs VerifyNotNull before storing a value.
        /// </summary>
        HLnkConverterSettings _Settings_;

        /// <summary>
        /// Read when wrapping errors through GetFilePathForErrorInfo. The getter hands out the
        /// stored object itself, so changing its fields alters later conversions by this converter;
        /// HLnkConverterSettings.Duplicate gives a separate copy.
        /// </summary>
        public HLnkConverterSettings Settings
        {
            get
            {
                return _Settings_;
            }
            set
            {
                // The check comes before the assignment, so if it throws, the previous settings
                // stay in place.
                HArgChecking.VerifyNotNull(value);

                _Settings_ = value;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// Возвращает true если система , с которой взаимодействует данный экземпляр - поддерживает его необходимую функциональность.
        /// 
        /// Для данного класса необходимо как минимум операционная система не ниже Windows Vista.
        /// </summary>
        public bool IsUnderSupportedEnvironment
        {
            // Re-evaluated on every read; the constructor has already called
            // VerifyWindowsVistaOrLater before this property can be reached on an instance.
            get
            {
                return HOperatingSystem.IsWindowsVistaOrLater;
            }
        }

        #endregion

        #region construct
        /// <summary>
        /// CommonHelpers_SysUtils.Access() is an empty method, but calling it forces that class's
        /// static constructor to run, which in turn touches CommonHelpers_Sys and SysUtilsHlp,
        /// before this class is first used.
        /// </summary>
        static HLnkConverter()
        {
            CommonHelpers_SysUtils.Access();
        }

        /// <summary>
        /// Delegates with null, which selects a fresh default HLnkConverterSettings.
        /// </summary>
        public HLnkConverter()
            : this(null)
        {
        }

        public HLnkConverter([HOptional] HLnkConverterSettings settings)
        {
            // The platform check runs before any state is set.
            HOperatingSystem.VerifyWindowsVistaOrLater();
            // A passed object is stored by reference, not duplicated, so later changes made by the
            // caller are seen by this converter; null yields a new default object.
            _Settings_ = settings ?? new HLnkConverterSettings();
        }
        #endregion


        #region methods

        /// <summary>
        /// Reads the properties of the shortcut at sourceFilePath and writes them as text to
        /// targetFilePath. Both paths are checked for null first. Loading and saving are guarded
        /// separately, so a load failure names the source and a save failure names the target; if
        /// loading fails, no save is attempted.
        /// </summary>
        public void ConvertLnkToTxt(string sourceFilePath, string targetFilePath)
        {
            HArgChecking.VerifyNotNulls(sourceFilePath, targetFilePath);

            LnkProperties properties;

            try
            {
                // The converter passes itself to the loader along with the source path.
                properties = LnkProperties.LoadPropertiesFromShellLinkFile(sourceFilePath, this);
            }
            catch (Exception e)
            {
                // An HOperationFailedException is rewrapped with only its Message; any other
                // exception counts as unexpected and is reported with the composed message of its
                // whole chain. Both branches throw, so properties is assigned whenever execution
                // passes this block.
                if (e is HOperationFailedException)

                    throw CreateCantLoadPropertiesError(sourceFilePath, e);
                else
                    throw CreateUnexpectedErrorDuringFileLoad(sourceFilePath, e);
            }

            try
            {
                // Runs only after a successful load; errors here are attributed to the target
                // path.
                properties.SaveToTextFile(targetFilePath);
            }
            catch (Exception e)
            {
                // The same split as for loading: an expected failure gets the short save message,
                // anything else the unexpected-save message.
                if (e is HOperationFailedException)

                    throw CreateCantSavePropertiesError(targetFilePath, e);
                else
                    throw CreateUnexpectedErrorDuringFileCreation(targetFilePath, e);
            }
        }

        /// <summary>
        /// The reverse of ConvertLnkToTxt: parses a text file of properties and writes a shortcut
        /// file, with the same null checks and the same two-phase error wrapping.
        /// </summary>
        public void ConvertTxtToLnk(string sourceFilePath, string targetFilePath)
        {
            HArgChecking.VerifyNotNulls(sourceFilePath, targetFilePath);

            LnkProperties properties;

            try
            {
                // The text loader also receives this converter.
                properties = LnkProperties.LoadPropertiesFromTextFile(sourceFilePath, this);
            }
            catch (Exception e)
            {
                // Load errors always name the source text file, whether they are expected or not.
                if (e is HOperationFailedException)

                    throw CreateCantLoadPropertiesError(sourceFilePath, e);
                else
                    throw CreateUnexpectedErrorDuringFileLoad(sourceFilePath, e);
            }

            try
            {
                // The shortcut is written only if the text file parsed without throwing.
                properties.SaveToShellLinkFile(targetFilePath);
            }
            catch (Exception e)
            {
                // Save errors always name the target shortcut path.
                if (e is HOperationFailedException)

                    throw CreateCantSavePropertiesError(targetFilePath, e);
                else
                    throw CreateUnexpectedErrorDuringFileCreation(targetFilePath, e);
            }
        }


        /// <summary>
        /// Fills the load template: {0} is the path as formatted by GetFilePathForErrorInfo, {1} is
        /// e.Message. Only the outer message of e is included.
        /// </summary>
        HOperationFailedException CreateCantLoadPropertiesError(string sourceFilePath, Exception e)
        {
            return HOpFailedExceptionCreator.Create(Verbose.CAN_NOT_LOAD_SHORTCUT_PROPERTIES_FROM_FILE_0__1,

                this.GetFilePathForErrorInfo(sourceFilePath),

                e.Message
                );
        }

        /// <summary>
        /// The save counterpart: the same template shape, filled with the target path.
        /// </summary>
        HOperationFailedException CreateCantSavePropertiesError(string targetFilePath, Exception e)
        {
            return HOpFailedExceptionCreator.Create(Verbose.CAN_NOT_SAVE_SHORTCUT_PROPERTIES_TO_FILE_0__1,

                this.GetFilePathForErrorInfo(targetFilePath),

                e.Message
                );
        }


        /// <summary>
        /// For unexpected load failures, the ErrorInformation label fills {1}.
        /// HException.ComposeChainedMessage fills {2}, called with flattenRecursiveChains set to
        /// true.
        /// </summary>
        HOperationFailedException CreateUnexpectedErrorDuringFileLoad(string sourceFilePath, Exception e)
        {
            return HOpFailedExceptionCreator.Create(Verbose.UNEXPECTED_ERROR_DURING_LOADING_OF_SHORTCUT_PROPERTIES_FROM_FILE_0__1__2,

                this.GetFilePathForErrorInfo(sourceFilePath),

                Verbose.ErrorInformation,

                HException.ComposeChainedMessage(e, flattenRecursiveChains: true)
                );
        }

        /// <summary>
        /// The save counterpart of the unexpected-error builder, with the target path and the same
        /// label and chained message.
        /// </summary>
        HOperationFailedException CreateUnexpectedErrorDuringFileCreation(string targetFilePath, Exception e)
        {
            return HOpFailedExceptionCreator.Create(Verbose.UNEXPECTED_ERROR_DURING_SAVING_OF_SHORTCUT_PROPERTIES_TO_FILE_0__1__2,

                this.GetFilePathForErrorInfo(targetFilePath),

                Verbose.ErrorInformation,

                HException.ComposeChainedMessage(e, flattenRecursiveChains: true)
                );
        }


        /// <summary>
        /// Formats a path for error messages. With PreferFullFilePathsForErrorInfo on, the path
        /// first goes through HPath.GetFullPathIfPossible; otherwise it is used as given. Either
        /// result then passes through HPath.WithoutLongNamePrefix. For example, with the setting
        /// off, sub\a.lnk reaches that last call unchanged. The method is internal, so other code
        /// in the assembly can show paths the same way.
        /// </summary>
        internal string GetFilePathForErrorInfo(string filePath)
        {
            return HPath.WithoutLongNamePrefix(
                Settings.PreferFullFilePathsForErrorInfo
                ? HPath.GetFullPathIfPossible(filePath)
                : filePath);
        }

        #endregion


    } // public class HLnkConverter


} // namespace CommonHelpers
