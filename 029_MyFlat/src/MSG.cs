/*
 * Builds error text for users in English or Russian through HLocal.TEXT. When
 * Program.DevelopmentBehaviour is on, the messages carry the underlying error detail. Otherwise a
 * generic localized sentence is returned, and OperationError adds the operation name to it. Every
 * method reads DevelopmentBehaviour, which throws until SpecifyDevelopmentBehaviour has been
 * called.
 */
using CommonHelpers;
using System;
using System.Text;


namespace MyFlat
{
  public static class MSG
  {
    public static string ServerErrorMessage_DbAccessError =>
                         HLocal.TEXT("Server error has occured during request performance.",
                                     "Произошла ошибка сервера при исполнении запроса.");

    public static string ServerErrorMessageWithColumn_DbAccessError =>
                         HLocal.TEXT("Server error during request performance (debug info):",
                                     "Ошибка сервера при исполнении запроса (информация отладки):");

    public static string ServerError(string errorMessage)
    {
      // In development the result is the debug header, a newline, then the message converted by
      // ToWebText.
      return Program.DevelopmentBehaviour ?    
               ServerErrorMessageWithColumn_DbAccessError + "\n" + errorMessage.ToWebText() :
               ServerErrorMessage_DbAccessError;
    }

    public static string ServerError(Exception e)
    {
      // Same shape as the string overload, with the detail taken from the exception's
      // GetErrorMessage.
      return Program.DevelopmentBehaviour ?
               ServerErrorMessageWithColumn_DbAccessError + "\n" + e.GetErrorMessage().ToWebText() :
               ServerErrorMessage_DbAccessError;
    }

    public static string OperationError(string errorMessage, string operationName = null)
    {
      if (Program.DevelopmentBehaviour)
        return errorMessage.ToWebText().ConvertAsText();

      // For example, operationName "Save" yields "Operation has failed.\n(Operation: "Save".)" in
      // English. A null name yields the first sentence alone.
      return HLocal.TEXT("Operation has failed.", "Операция потерпела неудачу.") +
             (operationName != null ? HString.FormatAsText("\n({0}: \"{1}\".)",
                 HLocal.TEXT("Operation", "Операция"), operationName) : "");
    }

    public static string OperationError(Exception e, string operationName = null)
    {
      // Only e.Message is used. It is already passed through ConvertAsText here, and the
      // development path converts it again.
      return OperationError(e.Message.ConvertAsText(), operationName);
    }

    /// <summary>
    /// Runs ToWebText first, then replaces line breaks with &lt;br&gt;. For text that ToWebText
    /// leaves intact, "a\r\nb\nc" becomes "a&lt;br&gt;b&lt;br&gt;c". "\n\r", however, gives two
    /// &lt;br&gt;, because only \r followed by \n is merged.
    /// </summary>
    public static string ToHTMLBreakedLines(string text)
    {
      text = text.ToWebText();
      StringBuilder sb = new();
      char prevChar = '\0';
      for (int index = 0; index < (text.Length); index = ++index)
      {
        char prevCh = prevChar;
        char ch = text[index];
        prevChar = ch;
        if (ch.IsOneOf('\r', '\n'))
        {
          if (ch != '\n' || prevCh != '\r')  // предотвращение двойного переноса для пары "\r\n"
            sb.Append("<br>");
        }
        else
          sb.Append(ch);
      }

      return sb.ToString();
    }


  }
}
