/*
 * Each text is chosen through HLocal.TEXT when its member is read, not stored, so a change of UI
 * language shows in the next response; the two builders fill their placeholders with
 * HString.FormatAsText.
 */
using CommonHelpers;

namespace BookRegistry.Server.Resources
{
    /// <summary>
    /// Texts of the API responses (015 GeneralApiResponse, GeneralApiResponseNI import it with
    /// "using static"), in the current UI language (HLocal: English or Russian).
    /// </summary>
    public static class Resource_ru_RU
    {
        /// <summary>
        /// The placeholders are used out of order: {1} is the property and {0} the type, so
        /// ("Book", "ISBN") yields "\"ISBN\"-property of successful response has no value
        /// (\"Book\")."
        /// </summary>
        public static string msg_NoValueEntry(string typeName, string propertyName) =>
            HString.FormatAsText(HLocal.TEXT("\"{1}\"-property of successful response has no value (\"{0}\").",
                                             "Свойство \"{1}\" успешного отклика не имеет значения (\"{0}\")."), typeName, propertyName);

        /// <summary>
        /// Here the type and property join in order as one dotted name: ("Book", "ISBN") gives
        /// "Book.ISBN".
        /// </summary>
        public static string msg_Internal_Invalid_ResultData(string typeName, string propertyName) =>
            HString.FormatAsText(HLocal.TEXT("Internal error: inconsistent result data of response (\"{0}.{1}\").",
                                             "Внутренняя ошибка: несогласованные данные результата отклика (\"{0}.{1}\")."), typeName, propertyName);

        /// <summary>
        /// These are properties, so each read picks the language anew.
        /// </summary>
        public static class GeneralMessages
        {
            public static string Msg_GeneralFailure =>
                HLocal.TEXT("The query has completed with failure.", "Запрос завершился неудачей.");

            public static string Msg_Undefined_SuccessfulCompletion =>
                HLocal.TEXT("Server operation completed successfully.", "Серверная операция выполнилась успешно.");

            public static string Msg_Undefined_ErrorMessage =>
                HLocal.TEXT("Undefined error of server operation.", "Неопределённая ошибка серверной операции.");
        }
    }
}
