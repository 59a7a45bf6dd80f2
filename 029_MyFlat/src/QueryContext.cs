/*
 * Keeps request settings in an AsyncLocal, so code in each async flow sees only the context
 * assigned in that flow. DBLanguageOrDefault maps a language code, ignoring case, to a database
 * language name; for example "ru" gives "Russian". When there is no context or the code matches
 * neither case, it falls back to the configured StartupData.DatabaseLanguage.
 */
using System;
using System.Threading;

using DebugCodes;
using CommonHelpers;

namespace MyFlat {

    internal class QueryContext {
        private static readonly AsyncLocal<QueryContext> _QueryContext_ = new();

        public String Language { get; set; }

        [HAsyncStatic]
        public static QueryContext Current => _QueryContext_.Value;

        public static void Assign(QueryContext value) => _QueryContext_.Value = value;

        public static void Reset() => _QueryContext_.Value = null;

        public static String GetLanguage() => Current?.Language;

        public static String DBLanguageOrDefault() {
            switch(GetLanguage()?.ToUpper()){
                case "EN":
                    return "English";
                case "RU":
                    return "Russian";
                default:
                    return StartupData.DatabaseLanguage;
            }
        }

    }
}
