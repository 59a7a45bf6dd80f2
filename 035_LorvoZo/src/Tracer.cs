using System;
using System.Diagnostics;

namespace LorvoZo
{
    /// <summary>
    /// Writes one line per message through Debug or Trace. All instances share one static lock, so
    /// lines from different threads never interleave.
    /// </summary>
    internal class Tracer
    {
        #region >--< Fields: Fields >------------------------------------------------------------------------------------

        /// <summary>
        /// <para>Синхронизатор для Trace-методов.</para>
        /// </summary>
        private static readonly object _StaticSyncRoot_ = new object();

        /// <summary>
        /// <para>Содержит ли <see cref="System.Diagnostics.Debug"/> или <see cref="System.Diagnostics.Trace"/> сообщения
        /// помимо сообщений об ошибках.</para>
        /// </summary>
        private bool _Debug_;
        /// <summary>
        /// Static, so it is shared by the Debug and Trace instances: only the first message of all
        /// gets the leading newline.
        /// </summary>
        private static bool _WasPrinted_;

        #endregion
        #region >--< Constructor >---------------------------------------------------------------------------------------

        /// <summary>
        /// <para>Устанавливает, какой модуль трассировки - <see cref="System.Diagnostics.Debug"/> или <see cref="System.Diagnostics.Trace"/>
        /// - будет использоваться для вывода сообщений.</para>
        /// </summary>
        public Tracer(bool debug)
        {
            _Debug_ = debug;
        }

        #endregion
        #region >--< Methods: Trace Text >------------------------------------------------------------------------------

        /// <summary>
        /// <para>Выводит текст, обозначающий пустое сообщение, используя метод <c>Print(message)</c>.</para>
        /// </summary>
        public void Print()
        {
            // An empty message still yields a line carrying the module name and category mark.
            Print("");
        }

        /// <summary>
        /// <para>Выводит <paramref name="message"/>, используя метод <c>Print(XHTraceMessageCategory.Neutral, message)</c>.</para>
        /// </summary>
        public void Print(string message)
        {
            Print(XHTraceMessageCategory.Neutral, message);
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Neutral, messageFmt, parameters)</c>.</para>
        /// </summary>
        public void Print(string messageFmt, params object[] parameters)
        {
            Print(XHTraceMessageCategory.Neutral, string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// <para>Выводит квазиуникальное текстовое представление <paramref name="obj"/>-а без категорирования.</para>
        /// </summary>
        /// <remarks>
        /// <para>Используется <see cref="Object.ToString"/>.</para>
        /// </remarks>
        public void Print(object obj)
        {
            // obj must be non-null, since ToString is called on it directly.
            Print(XHTraceMessageCategory.Neutral, obj.ToString());
        }

        /// <summary>
        /// <para>Выводит <paramref name="message"/> с указанным параметром категории.</para>
        /// </summary>
        /// <remarks>
        /// <para>Синхронизирует методы <c>Write</c>.</para>
        /// </remarks>
        public void Print(XHTraceMessageCategory messageCategory, string message)
        {
            // Отступы заглушаются:
            bool doPrint = (messageCategory != XHTraceMessageCategory.None);

            // Блокировка:
            lock (_StaticSyncRoot_)
            {
                // Если нам доверяют отступы:
                int indent = Trace.IndentLevel;
                // The indent is read from Trace for both modes, because in .NET Framework Debug
                // and Trace share one indent level. It is saved here and restored in finally, so
                // the caller's indentation survives even a throw.
                if (doPrint)
                {
                    // Forcing level 0 makes each message start at column 0, whatever nesting the
                    // caller has set.
                    if (_Debug_) Debug.IndentLevel = 0;
                    else Trace.IndentLevel = 0;
                }
                // The text is built inside the lock, so _WasPrinted_ is changed by one thread at a
                // time. An unknown category throws here, before anything is written.
                try
                {
                    // Результирующая строка:
                    string text = XHString.FormatAsText("{0}{1} {2} >> {3}",
                        XHOps.Exchange(ref _WasPrinted_, true) ? "" : Environment.NewLine,
                        XHProgram.MainModuleName,
                        GetMessageCategotyChar(messageCategory),
                        message);
                    // The None category formats the line but writes nothing and leaves the indent
                    // untouched.
                    if (doPrint)
                    {
                        // Вывод:
                        if (_Debug_)
                        {
                            // Debug methods are conditional on DEBUG, so nothing appears unless
                            // the calling assembly defines that symbol.
                            Debug.WriteLine(text);
                            // Flushing after every line pushes it to the listeners at once instead
                            // of leaving it buffered.
                            Debug.Flush();
                        }
                        else
                        {
                            // Trace methods are conditional on TRACE, so the calling assembly must
                            // define it.
                            Trace.WriteLine(text);
                            Trace.Flush();
                        }
                    }
                }
                finally
                {
                    if (doPrint)
                    {
                        // Восстанавливаем отступ:
                        if (_Debug_) Debug.IndentLevel = indent;
                        else Trace.IndentLevel = indent;
                    }
                }
            }
        }

        /// <summary>
        /// <para>Выводит сообщение с указанием категории.</para>
        /// </summary>
        public void Print(XHTraceMessageCategory messageCategory, string messageFmt, params object[] parameters)
        {
            Print(messageCategory, string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Information, message)</c>.</para>
        /// </summary>
        public void PrintInformation(string message)
        {
            Print(XHTraceMessageCategory.Information, message);
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Information, messageFmt, parameters)</c>.</para>
        /// </summary>
        public void PrintInformation(string messageFmt, params object[] parameters)
        {
            Print(XHTraceMessageCategory.Information, string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Warning, message)</c>.</para>
        /// </summary>
        public void PrintWarning(string message)
        {
            Print(XHTraceMessageCategory.Warning, message);
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Warning, messageFmt, parameters)</c>.</para>
        /// </summary>
        public void PrintWarning(string messageFmt, params object[] parameters)
        {
            Print(XHTraceMessageCategory.Warning, string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Error, message)</c>.</para>
        /// </summary>
        public void PrintError(string message)
        {
            Print(XHTraceMessageCategory.Error, message);
        }

        /// <summary>
        /// <para>Выводит сообщение, используя метод <c>Print(XHTraceMessageCategory.Error, messageFmt, parameters)</c>.</para>
        /// </summary>
        public void PrintError(string messageFmt, params object[] parameters)
        {
            Print(XHTraceMessageCategory.Error, string.Format(messageFmt, parameters));
        }

        /// <summary>
        /// <para>Выводит сообщение <paramref name="e"/>-а с категорией <see cref="XHTraceMessageCategory.Error"/>, используя метод <c>Print(XHTraceMessageCategory.Error, ...)</c>.</para>
        /// </summary>
        public void PrintError(Exception e)
        {
            // e must be non-null. Only its Message is printed, without type or stack trace.
            PrintError(e.Message);
        }

        /// <summary>
        /// <para>Выводит <c>message + "..."</c>, используя метод <c>PrintOperation(false, message)</c>.</para>
        /// </summary>
        public void PrintOperation(string message)
        {
            PrintOperation(false, message);
        }

        /// <summary>
        /// <para>Выводит <c>message + "..."</c>, используя метод <c>PrintOperation(false, messageFmt, parameters)</c>.</para>
        /// </summary>
        public void PrintOperation(string messageFmt, params object[] parameters)
        {
            PrintOperation(false, messageFmt, parameters);
        }

        /// <summary>
        /// <para>Выводит <c>message + "..."</c>, используя метод <c>Print(...)</c>, применяя категорию
        /// <see cref="XHTraceMessageCategory.Information"/> или <see cref="XHTraceMessageCategory.Neutral"/> взависимости
        /// от значения <paramref name="informationCategory"/>.</para>
        /// </summary>
        public void PrintOperation(bool informationCategory, string message)
        {
            // Example: PrintOperation(true, "Loading") prints "* Loading ..." in the Information
            // category.
            Print(informationCategory ? XHTraceMessageCategory.Information : XHTraceMessageCategory.Neutral, "* {0} ...", message);
        }

        /// <summary>
        /// <para>Выводит <c>message + "..."</c>, используя метод <c>PrintOperation(informationCategory, message)</c>.</para>
        /// </summary>
        public void PrintOperation(bool informationCategory, string messageFmt, params object[] parameters)
        {
            PrintOperation(informationCategory, string.Format(messageFmt, parameters));
        }

        public void DetailedPrint(string caption, string details)
        {
            DetailedPrint(XHTraceMessageCategory.Neutral, caption, details);
        }

        public void DetailedPrint(string caption, string detailsFmt, params object[] parameters)
        {
            DetailedPrint(XHTraceMessageCategory.Neutral, caption, detailsFmt, parameters);
        }

        public void DetailedPrint(XHTraceMessageCategory messageCategory, string caption, string details)
        {
            // Example: caption "File" with details "a.txt" gives the message File: "a.txt".
            Print(messageCategory, "{0}: \"{1}\".", caption, details);
        }

        public void DetailedPrint(XHTraceMessageCategory messageCategory, string caption, string detailsFmt, params object[] parameters)
        {
            DetailedPrint(messageCategory, caption, string.Format(detailsFmt, parameters));
        }

        public void DetailedPrintInformation(string caption, string details)
        {
            DetailedPrint(XHTraceMessageCategory.Information, caption, details);
        }

        public void DetailedPrintInformation(string caption, string detailsFmt, params object[] parameters)
        {
            DetailedPrint(XHTraceMessageCategory.Information, caption, detailsFmt, parameters);
        }

        public void DetailedPrintWarning(string caption, string details)
        {
            DetailedPrint(XHTraceMessageCategory.Warning, caption, details);
        }

        public void DetailedPrintWarning(string caption, string detailsFmt, params object[] parameters)
        {
            DetailedPrint(XHTraceMessageCategory.Warning, caption, detailsFmt, parameters);
        }

        public void DetailedPrintError(string caption, string details)
        {
            DetailedPrint(XHTraceMessageCategory.Error, caption, details);
        }

        public void DetailedPrintError(string caption, string detailsFmt, params object[] parameters)
        {
            DetailedPrint(XHTraceMessageCategory.Error, caption, detailsFmt, parameters);
        }

        public void DetailedPrintError(XHTraceMessageCategory messageCategory, string caption, Exception e)
        {
            DetailedPrintError(caption, e.Message);
        }

        #endregion
        #region >--< Utility >-------------------------------------------------------------------------------------------

        /// <summary>
        /// <para>Формирует суффикс для строки вывода <paramref name="messageCategory"/>-а.</para>
        /// </summary>
        /// <exception cref="ArgumentException"><paramref name="messageCategory"/> представляет диапазон.</exception>
        private static char GetMessageCategotyChar(XHTraceMessageCategory messageCategory)
        {
            // The mark follows the module name in every line. None maps to '\0' but is never
            // written. Any other value, such as a combination, goes to the default branch and
            // throws.
            switch (messageCategory)
            {
                case XHTraceMessageCategory.None:        return '\0';
                case XHTraceMessageCategory.Neutral:     return '—';
                case XHTraceMessageCategory.Information: return 'I';
                case XHTraceMessageCategory.Warning:     return 'W';
                case XHTraceMessageCategory.Error:       return 'E';
                default:
                    throw XHArgChecking.ArgumentException_IncorrectArguments;
            }
        }

        #endregion
    }
}
