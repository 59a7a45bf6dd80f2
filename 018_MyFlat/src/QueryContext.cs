/*
 * Per-request holder of the query language, kept as an ambient item of the HTTP or ambient data
 * context.
 */
using System.Collections.Concurrent;
using DummyHelpers;
using CommonHelpers;

namespace MyFlat
{
   internal class QueryContext
   {
      public string Language { get; set; }

      [
         HAsyncStatic,
      ]
      public static QueryContext Current => HttpContextOrAmbientDataContext.GetAmbientItem<QueryContext>();

      public static void Assign(QueryContext value)
      {
         // Assign and Reset create the ambient item if it is absent and change only Language.
         var queryContext = HttpContextOrAmbientDataContext.AssertAmbientItem<QueryContext>(autoSave: true);
         
         queryContext.Language = value.Language;
      }
      
      public static void Reset()
      {
         var queryContext = HttpContextOrAmbientDataContext.AssertAmbientItem<QueryContext>(autoSave: true);

         queryContext.Language = null;
      }

      /// <summary>
      /// GetLanguage needs Current to exist; DBLanguageOrDefault instead falls back to the database
      /// language when the context or its language is null.
      /// </summary>
      public static string GetLanguage()
      {
          var queryContext = Current;
          return queryContext.Language;
      }

      public static string DBLanguageOrDefault()
      {
         var queryContext = Current;

         if(queryContext == null || queryContext.Language == null)
         {
            return StartupData.DatabaseLanguage;
         }
         
         return queryContext.Language;
      }
   }
}
