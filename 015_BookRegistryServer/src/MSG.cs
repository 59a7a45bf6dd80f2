/*
 * Builds message strings for responses: a fixed database-access error text, a variant of it with a
 * column placeholder, and runtime or operation error texts. An operation error puts the operation
 * name, when given, in front of the message.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Http;
using System;



namespace BookRegistry.Server
  {
  public static class MSG
    {
    public static string ServerErrorMessage_DbAccessError => "Не удалось получить доступ к базе данных. Если ошибка будет воспроизводиться  постоянно, обратитесь к администратору системы.";
    /// <summary>
    /// The doubled braces leave a literal {0} in the result for a later string.Format with the
    /// column.
    /// </summary>
    public static string ServerErrorMessageWithColumn_DbAccessError => $"{ServerErrorMessage_DbAccessError}\r\nClm: {{0}}";



    public static string ServerError (string errorMessage) => $"Runtime exception.\r\n{errorMessage}";
    public static string ServerError (Exception e) => $"Runtime exception.\r\n{e.Message}";



    /// <summary>
    /// A null operationName adds no prefix; otherwise ("not found", "AddBook") gives
    /// "AddBook\r\nnot found".
    /// </summary>
    public static string OperationError (string errorMessage, string operationName = null)
      {
      return $"{(operationName is null ? string.Empty : $"{operationName}\r\n")}{errorMessage}";
      }



    public static string OperationError (Exception e, string operationName = null)
      {
      return $"{(operationName is null ? string.Empty : $"{operationName}\r\n")}{e.Message}";
      }



    /// <summary>
    /// Both real CRLF pairs and the literal four-character text \r\n become &lt;br /&gt;; a null
    /// text throws from NN.
    /// </summary>
    public static string ToHTMLBreakedLines (string text)
      => text.NN().Replace ("\r\n", "<br />")
             .Replace ("\\r\\n", "<br />");
    }
  }
