/*
 * User-facing Russian messages and HTML fragment builders for server and operation errors, plus a
 * helper that turns multi-line text into HTML joined by <br> breaks.
 */
using System;
using System.Linq;
using CommonHelpers;
using System.Data;


namespace MyFlat
{
   public static class MSG
   {
      public static string ServerErrorMessage_DbAccessError => @"Ошибка доступа к базе данных:
<u>Попробуйте позже, пожалуйста</u>.

<i>см. подробности в логах сервера</i>";

      /// <summary>
      /// {0} is filled by string.Format with the column name.
      /// </summary>
      public static string ServerErrorMessageWithColumn_DbAccessError => @"Ошибка доступа к базе данных:
<u>Попробуйте позже, пожалуйста</u>.

<i>см. подробности в логах сервера</i>, 
в столбце ""{0}"".";

      public static string ServerError(string errorMessage) => $@"<h3>Ошибка:</h3>
<p>{errorMessage}</p>";
      
      public static string ServerError(Exception e) => $@"<h3>Ошибка:</h3>
<p>{e.Message}</p>";

      public static string OperationError(string errorMessage, string operationName = null) 
      {
         // When no operation name is given, a generic Russian word for "operation" is used.
         operationName ??= "операция";
         return $@"<h3>Проблемы во время выполнения [{operationName}]:</h3>
<p>{errorMessage}</p>";
      }

      public static string OperationError(Exception e, string operationName = null) 
      {
         operationName ??= "операция";
         return $@"<h3>Проблемы во время выполнения [{operationName}]:</h3>
<p>{e.Message}</p>";
      }

      #region Formatting helpers
      
      public static string ToHTMLBreakedLines(string text)
      {
         // Text is split on Environment.NewLine only, so "a\nb" stays one line where NewLine is
         // "\r\n". Null text becomes a single null element passed to ToHTML. Example: "one" +
         // NewLine + "two" becomes ToHTML("one") + "<br>\n" + ToHTML("two").
         var lines = text == null ? new[]{ text } : text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);

         var html = lines.Select(vl => vl.ToHTML()).JoinAsString("<br>\n");

         return html;
      }
      #endregion
   }
}
