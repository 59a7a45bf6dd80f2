/*
 * Supplies the exceptions and messages that stored-procedure result types use when a result is
 * read in a state that does not allow it. Every property is an expression-bodied getter, so each
 * access builds a new InvalidOperationException or string. The text comes from HLocal.TEXT, which
 * is given an English and a Russian variant of the same message. Because each throw gets its own
 * exception object, callers can write "throw HSPResultError.X" without sharing a stack trace or
 * other exception state between throws.
 */
using System;

namespace CommonHelpers;

/// <summary>
/// Each getter returns a new exception instance on every read, so the same property can be thrown
/// from many places and many times. Caching one instance in a static field would make all those
/// throws share one object.
/// </summary>
[HDbOrmType]
internal static class HSPResultError
{
    // Properties:
    public static InvalidOperationException Unavailable => new InvalidOperationException(
                                                             HLocal.TEXT(
                                                                 "Stored procedure result is unavailable.",
                                                                 "Результаты хранимой процедуры недоступны."));

    /// <summary>
    /// Covers the case where a result is treated as an error result but holds none; it has the same
    /// construction as Unavailable and differs only in its message.
    /// </summary>
    public static InvalidOperationException NotException => new InvalidOperationException(
                                                             HLocal.TEXT(
                                                                 "Stored procedure result is not an exception.",
                                                                 "Результат хранимой процедуры не является исключением."));

    /// <summary>
    /// Used for a missing output message, as distinct from OutputDataUnavailable, which concerns
    /// the typed output object.
    /// </summary>
    public static InvalidOperationException OutMessageUnavailable => new InvalidOperationException(
                                                                   HLocal.TEXT(
                                                                       "Stored procedure output message is unavailable.",
                                                                       "Выходное сообщение хранимой процедуры недоступно."));

    /// <summary>
    /// Concerns the typed output data of a result, not its lists; list failures use the
    /// OutputListUnavailable family below.
    /// </summary>
    public static InvalidOperationException OutputDataUnavailable => new InvalidOperationException(
                                                                     HLocal.TEXT(
                                                                         "Output data of stored procedure result is unavailable.",
                                                                         "Выходные данные результатов хранимой процедуры недоступны."));

    /// <summary>
    /// This is the unnumbered general form. The numbered variants that follow tell the caller which
    /// list position was missing.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable => new InvalidOperationException(
                                                                     HLocal.TEXT(
                                                                         "Output list of stored procedure result is unavailable.",
                                                                         "Выходной список результатов хранимой процедуры недоступен."));

    /// <summary>
    /// The suffix number matches the list position. For example, ListNN_1 throws this variant when
    /// List_1 is null, and ListNN_3 throws the _3 variant, so the message shows which result set
    /// was absent.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable_1 => new InvalidOperationException(
                                                                       HLocal.TEXT(
                                                                           "Output list of stored procedure result is unavailable (#1).",
                                                                           "Выходной список результатов хранимой процедуры недоступен (#1)."));

    /// <summary>
    /// Thrown by ListNN_2 when the second list is null.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable_2 => new InvalidOperationException(
                                                                       HLocal.TEXT(
                                                                           "Output list of stored procedure result is unavailable (#2).",
                                                                           "Выходной список результатов хранимой процедуры недоступен (#2)."));

    /// <summary>
    /// Thrown by ListNN_3 when the third list is null.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable_3 => new InvalidOperationException(
                                                                       HLocal.TEXT(
                                                                           "Output list of stored procedure result is unavailable (#3).",
                                                                           "Выходной список результатов хранимой процедуры недоступен (#3)."));

    /// <summary>
    /// Thrown by ListNN_4 when the fourth list is null.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable_4 => new InvalidOperationException(
                                                                       HLocal.TEXT(
                                                                           "Output list of stored procedure result is unavailable (#4).",
                                                                           "Выходной список результатов хранимой процедуры недоступен (#4)."));

    /// <summary>
    /// Thrown by ListNN_5 when the fifth list is null; only the five-list result types reach it.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable_5 => new InvalidOperationException(
                                                                       HLocal.TEXT(
                                                                           "Output list of stored procedure result is unavailable (#5).",
                                                                           "Выходной список результатов хранимой процедуры недоступен (#5)."));
}

/// <summary>
/// This class returns plain localized strings instead of exceptions, for use where a message is
/// stored or shown rather than thrown. Like the exceptions above, each one is rebuilt through
/// HLocal.TEXT on every access.
/// </summary>
[HDbOrmType]
internal static class HSPResultErrorMsg
{
    // Properties:
    public static string ErrorMessageNotProvided => HLocal.TEXT(
                                                     "Error message was not provided.",
                                                     "Сообщение ошибки не было предоставлено.");

    /// <summary>
    /// This is the text for a successful outcome, the counterpart to ErrorMessageNotProvided for
    /// the error case.
    /// </summary>
    public static string NoError => HLocal.TEXT(
                                     "Operation completed successfully.",
                                     "Операция выполнена успешно.");
}
