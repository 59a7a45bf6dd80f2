/*
 * Preprocesses an SQL script file into one string. LoadNParse reads the file line by line and
 * passes each line through ProcessScriptLine, which returns "--" comment lines unchanged.
 * ProcessScriptLine turns ":SETVAR name "value"" lines into commented-out lines after storing the
 * value in InsertionDictionary, and replaces each $(name) with a stored value or, failing that,
 * the environment variable. The dictionary is cleared at the start of each LoadNParse, so a
 * definition applies only to later lines of the same file. The result is cut after the last line
 * that is neither blank nor a GO separator, and errors report 1-based line numbers and positions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using CommonHelpers;

namespace SqlToCsvExport {
    internal class Scripter {
        
        // Вставки, используемые при предварительной обработке файла SQL
        private readonly Dictionary<string, string> InsertionDictionary = new Dictionary<string, string>(
            StringComparer.OrdinalIgnoreCase);
        #region Обработка строк
        /// <summary>
        /// Scans the line one character at a time, with envVarInsertionStart holding the index of
        /// an open "$(" or -1. Characters are copied only while no insertion is open, and a closed
        /// insertion appends its value instead. For example, "SELECT $(DB)" with DB set to X yields
        /// "SELECT X". A "$" that is not followed by "(" is copied as plain text.
        /// </summary>
        private string ProcessScriptLine(string str, int strNo)
        {
            var context = new ScanState();
            context.strNo = strNo;
            HArgChecking.VerifyNotNull(str);
            int len = str.Length;
            int ic = 0;
            while(ic < str.Length && str[ic] == ' ') ic++;
            // A line whose first non-space characters are "--" is returned as is, so neither
            // SETVAR nor $(...) is processed in it.
            if(ic <= len-2 && str[ic] == '-' && str[ic + 1] == '-') return str;    // комментарий
            // UseInsertionDef either records the definition and returns true, or throws on a
            // malformed ":" line.
            if(this.UseInsertionDef(str, context.strNo)) return "-- " + str; // "-- ": MariaDB takes "--" as a comment only before a space       
            context.pos = -1;
            int envVarInsertionStart = -1;
            var strBuild = new StringBuilder();
            while (++context.pos < len)
            {
                char ch = str[context.pos];
                switch(ch)
                {
                    case '$':
                        // A second "$" while an insertion is open is an error. Otherwise "$" opens
                        // an insertion only when the next character is "(".
                        if(envVarInsertionStart < 0)
                            { if(context.pos + 1 < len && str[context.pos + 1] == '(') envVarInsertionStart = context.pos; }
                        else
                            throw CreateError(HLocal.TEXT("Unexpected character \"$\" "
                                + "of environment variable insertion", "Неожиданный символ \"$\" "
                                + "вставки переменной стреды"), ref context);
                        break;
                    case '(':
                        // Outside an insertion "(" is ordinary text. Inside one, it is allowed
                        // only directly after "$".
                        if(envVarInsertionStart < 0);
                        else if(context.pos > envVarInsertionStart + 1)
                            throw CreateError(HLocal.TEXT("Unexpected character \"(\" "
                                + "in environment variable insertion", "Неожиданный символ \"(\" "
                                + "во вставке переменной стреды"), ref context);
                        break;
                    case ')':
                        if(envVarInsertionStart < 0);
                        else if(context.pos == envVarInsertionStart + 1)
                            throw CreateError(HLocal.TEXT("Unexpected character \")\" "
                                + "in opening of environment variable insertion", "Неожиданный символ \")\" "
                                + "при открытии вставки переменной стреды"), ref context);
                        else if(context.pos == envVarInsertionStart + 2)
                            throw CreateError(HLocal.TEXT("Attempt of insertion of environment variable "
                                + "with empty name", "Попытка вставки переменной среды с пустым именем"), 
                                envVarInsertionStart, ref context);
                        else
                        {
                            // The name lies between "$(" and ")". For "$(AB)" at index 0, pos is 4
                            // and Substring(2, 2) gives "AB". An empty name ("$()") is rejected
                            // just above, with the position of "$".
                            string insertEnvVarName = str.Substring(envVarInsertionStart + 2, context.pos - envVarInsertionStart - 2);
                            string insertEnvVarValue = null;
                            try
                            {
                                if(!IsNormalAsciiIdent(insertEnvVarName)) 
                                    throw OpFailedExceptionCreator.Create(HLocal.TEXT("Incorrect ASCII identifier: \"{0}\".",
                                        "Некорректный идентификатор ASCII: \"{0}\"."), insertEnvVarName);
                                // A value from an earlier :SETVAR takes precedence over the
                                // environment. The name lookup ignores case because of the
                                // comparer given to the dictionary.
                                if(!this.InsertionDictionary.TryGetValue(insertEnvVarName, out insertEnvVarValue))
                                {
                                    insertEnvVarValue = Environment.GetEnvironmentVariable(insertEnvVarName);
                                    if(insertEnvVarValue == null)
                                        throw OpFailedExceptionCreator.Create(HLocal.TEXT("Inserted environment variable "
                                            + "is not defined or empty: $({0}).", "Вставляемая переменная среды не определена "
                                            + "либо пустая: $({0})."), insertEnvVarName);
                                }
                            }
                            catch(Exception ex)
                            {
                                // Any failure above, including the two thrown just before, is
                                // rewrapped with the line number and the 1-based position of "$",
                                // keeping the inner message.
                                throw OpFailedExceptionCreator.Create(HLocal.TEXT("Error during attempt of environment variable "
                                    + "insertion in line {0} (position: {1}).\n{2}", "Ошибка вставки переменной среды "
                                    + "в строке {0} (позиция {1}).\n{2}"), context.strNo, envVarInsertionStart + 1, ex.Message);
                            }
                            strBuild.Append(insertEnvVarValue);
                            envVarInsertionStart = -1;
                            // Skips the append at the end of the loop, so the closing ")" is not
                            // copied.
                            continue;
                        }
                        break;
                    default: 
                        if(envVarInsertionStart >= 0 && context.pos == envVarInsertionStart + 1)
                            throw CreateError(HLocal.TEXT("Character \"(\" was expected, as continuation of "
                                + "environment variable insertion", "Ожидался символ \"(\" продолжения "
                                + "открытия вставки переменной стреды"), ref context);
                        break;
                }
                // Characters of an open insertion, from "$" up to the last name character, are
                // held back here.
                if(envVarInsertionStart < 0) strBuild.Append(ch);
            }
            // An unclosed "$(" is reported at len + 1, because pos equals len once the loop ends.
            if(envVarInsertionStart >= 0)
                throw CreateError(HLocal.TEXT("Unclosed insertion of environment variable",
                    "Незакрытая вставка переменной стреды"), ref context);
            return strBuild.ToString();
        }

        /// <summary>
        /// Returns false when the first non-space character is not ":". Otherwise the line must be
        /// ":SETVAR name "value"" (the prefix ignores case) or the method throws. A valid line
        /// stores the value under the name, replacing any earlier one, and returns true. Example:
        /// ':setvar DB "Sales"' stores Sales under DB.
        /// </summary>
        private bool UseInsertionDef(string str, int strNo)
        {
            var context = new SetVarState();
            context.strNo = strNo;
            int len = str.Length;
            int ic = 0;
            while(ic < str.Length && str[ic] == ' ') ic++;
            if(ic == len || str[ic] != ':') return false;
            str = str.Trim();
            int pcIdx = this.RecognizePPPrefix(ref str, "SETVAR");
            if(pcIdx < 0) throw OpFailedExceptionCreator.Create(HLocal.TEXT("Unknown proprocessor "
                + "instrunction (\":...\") in line {0}.", "Неизвестная инструкция препроцессора "
                + "(\":...\") в строке {0}."), context.strNo);
            string insertionName = null;
            // After the prefix is stripped, str starts at the name, which ends at the first space.
            // A name with nothing after it (no space) is rejected.
            int spaceIndex = str.IndexOf(' ');
            if(spaceIndex > 0) insertionName = str.Substring(0, spaceIndex);
            if(insertionName == null || insertionName.Contains("\"")) throw DescribeSetVarDef(null, ref context);
            if(!IsNormalAsciiIdent(insertionName)) throw DescribeSetVarDef(HLocal.TEXT("Insertion name "
                + "\"" + insertionName + "\" is not correct identifier ASCII.", "Наименование вставки \"" 
                + insertionName + "\" не является корректным идентификатором ASCII."), ref context);
            str = str.Remove(0, spaceIndex + 1).TrimStart();
            // The value must be quoted and at least two characters long. The quotes are then
            // stripped, and any quote left inside is rejected.
            if(!(str.Length >= 2 && str[0] == '"') || !str.EndsWith("\""))
                throw DescribeSetVarDef(HLocal.TEXT("String in double quotation marks was expected "
                    + "(\"...\").", "Ожидалась строка со значением в двойных кавычках (\"...\")."), ref context);
            str = str.Remove(str.Length - 1).Remove(0, 1);
            if(str.Contains("\"")) throw DescribeSetVarDef(HLocal.TEXT("Insertion value must not contain "
                + "double quotes (\").", "Значение вставки не должно содержать двойных кавычек (\")."), ref context);
            // pcIdx indexes the names passed to RecognizePPPrefix. Only SETVAR is passed, at index
            // 0, so any other index is treated as an internal error.
            switch(pcIdx)
            {
                case 0: InsertionDictionary[insertionName] = str; break;
                default: throw new HAssertionFailedException();
            }
            return true;
        }

        /// <summary>
        /// Matches ":" plus a name, ignoring case, either followed by a space or as the whole
        /// string. On a match it strips that prefix and the whitespace after it from str and
        /// returns the name's index; otherwise it returns -1. ":SETVARX" therefore does not match.
        /// Math.Min covers the whole-string case, where there is no space to skip.
        /// </summary>
        private int RecognizePPPrefix(ref string str, params string[] names)
        {
            for(int i = 0; i < names.Length; i++)
            {
                string pref = ":" + names[i];
                if(str.StartsWith(pref + " ", StringComparison.OrdinalIgnoreCase) 
                    || HString.Equals(str, pref, true))
                {
                    str = str.Substring(Math.Min(pref.Length + 1, str.Length)).TrimStart();
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses the current scan index; positions are shown 1-based.
        /// </summary>
        private static OperationFailedException CreateError(string baseText, ref ScanState context)
        {
            return CreateError(baseText, context.pos, ref context);
        }

        private static OperationFailedException CreateError(string baseText, int position, ref ScanState context)
        {
            return OpFailedExceptionCreator.Create(HLocal.TEXT("{0}; line: {1} (position: {2}).",
                "{0}; в строке {1} (позиция {2})."), baseText, context.strNo, position + 1);
        }

        /// <summary>
        /// When a message is given, it is put on a new line after the instruction name and line
        /// number.
        /// </summary>
        private static OperationFailedException DescribePPInstructionUsage(string instructionName, string message, 
            ref SetVarState context)
        {
            return OpFailedExceptionCreator.Create(HLocal.TEXT("Incorrect usage of preprocessor instructions "
                + "\":{0}\" in line {1}.{2} ", "Некорректное применение инструкции препроцессора \":{0}\" "
                + "в строке {1}.{2}"), instructionName, context.strNo, message != null ? "\n" + message : "");
        }

        private static OperationFailedException DescribeSetVarDef(string message, ref SetVarState context)
        {
            return DescribePPInstructionUsage("SetVar", message, ref context);
        }

        private struct ScanState
        {
            public int pos;
            public int strNo;
        }

        private struct SetVarState
        {
            public int strNo;
        }
        #endregion
        /// <summary>
        /// Clears definitions left from any earlier call, then processes every line in order.
        /// goodCutLen records the builder length after the last original line that is neither blank
        /// nor a GO separator, and the result is cut there. For example, the lines "SELECT 1", "GO"
        /// and "" return only "SELECT 1" followed by its line break.
        /// </summary>
        public string LoadNParse(string filePath)
        {
            HArgChecking.VerifyNotNull(filePath);
            this.InsertionDictionary.Clear();
            StringBuilder processedPacket = new StringBuilder();
            int goodCutLen = 0;
            try
            {
                // The system ANSI code page is used unless a byte order mark identifies another encoding.
                using(var reader = new StreamReader(filePath, AnsiCodePage.Encoding, true))
                {
                    string curStr;
                    int i_StrNo = 0;
                    while((curStr = reader.ReadLine()) != null)
                    {
                        processedPacket.AppendLine(this.ProcessScriptLine(curStr, ++i_StrNo));
                        if(!String.IsNullOrWhiteSpace(curStr) && !IsGoSeparatorLine(curStr))
                            goodCutLen = processedPacket.Length;
                    }
                } // using(reader)
            } // try
            catch(Exception ex)
            {
                // Any read or preprocessing error, including those carrying line positions, is
                // wrapped together with the file path.
                throw OpFailedExceptionCreator.Create(HLocal.TEXT("Can not load script file: \"{0}\".\n{1}",
                    "Не удаётся загрузить скрипт: \"{0}\".\n{1}"), filePath, ex.Message);
            }
            return processedPacket.ToString(0, goodCutLen);
        }

        /// <summary>
        /// True for "GO" in any case, with leading whitespace allowed, followed by nothing or only
        /// a "--" comment. "GOTO" is false because "TO" remains, but "GO--x" is true.
        /// </summary>
        private static bool IsGoSeparatorLine(string str)
        {
            HArgChecking.VerifyNotNull(str);
            str = str.TrimStart();
            if(!str.StartsWith("GO", true, CultureInfo.InvariantCulture)) return false;
            string after_GO = str.Substring(2).TrimStart();
            if(after_GO == "" || after_GO.StartsWith("--", StringComparison.Ordinal)) return true;
            return false;
        }

        /// <summary>
        /// Accepts a non-empty string of digits, underscores and letters passing
        /// HChar.IsEnglishLetter that does not start with a digit. "_1A" passes and "1A" fails.
        /// </summary>
        public static bool IsNormalAsciiIdent(string ident)
        {
            HArgChecking.VerifyNotNull(ident);
            if(ident == "") return false;
            for(int i = 0; i < ident.Length; i++)
            {
                char ch = ident[i];
                bool isDigit = Char.IsDigit(ch);
                if((i == 0 && isDigit) || (!isDigit && ch != '_' && !HChar.IsEnglishLetter(ch))) return false;
            }
            return true;
        }
    }

}
