/*
 * Sets the current thread's culture for a request and then applies the query language, or the
 * database language, to it. UseLanguage changes the query language and reapplies the culture
 * straight away.
 */
using System.Threading;
using System.Globalization;
using CommonHelpers;
using MyFlat.DB;

namespace MyFlat
{
   public static class LocaleHlp
   {
      [
         HThreadStatic,
      ]
      public static void UpdateCulture()
      {
         var culture = CultureInfo.CurrentCulture;
         CultureInfo operand;

         if(StartupData.UseInvariantCulture)
         {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            operand = CultureInfo.InvariantCulture;
         }
         else
         {
            // The culture is cloned because the current one may be read-only and must not be
            // changed in place. The copy uses dots, so 3.5 formats as "3.5" and short dates as
            // dd.MM.yyyy.
            var spcCulture = (CultureInfo) culture.Clone();

            spcCulture.NumberFormat.NumberDecimalSeparator = ".";
            spcCulture.NumberFormat.CurrencyDecimalSeparator = ".";
            spcCulture.DateTimeFormat.DateSeparator = ".";
            spcCulture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
            spcCulture.DateTimeFormat.LongDatePattern = "dd.MM.yyyy HH:mm:ss";

            Thread.CurrentThread.CurrentCulture = spcCulture;
            operand = spcCulture;
         }

         // A null query language falls back to the configured database language.
         var langCode = QueryContext.GetLanguage() ?? StartupData.DatabaseLanguage;

         try
         {
            DBHelpers.ApplyLanguageToCulture(operand, langCode);
         }
         catch(UndefinedLocalizationException e)
         {
            // Localization failures surface as query errors built by EXC.
            throw EXC.QueryError(e);
         }
      }
      
      [
         HThreadStatic
      ]
      public static void UseLanguage(string language)
      {
         var queryContext = QueryContext.Current.NN();
         queryContext.Language = language;
         // UpdateCulture runs again so the culture follows the new language at once; passing null
         // restores the database language.
         UpdateCulture();
      }
   }
}
