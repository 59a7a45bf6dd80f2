/*
 * Exports the rows of a SQL Server query to a CSV file. Run takes three or four command-line
 * arguments into static fields and picks script mode when the third ends in ".sql", otherwise
 * stored-procedure mode. It then reads optional settings from environment variables through
 * UseAdditionalParams. PerformExport opens the connection and calls DownloadData, which runs the
 * command and writes one CSV line per record. All state lives in static fields that Run must fill
 * before PerformExport reads them. In stored-procedure mode the first result set names the output
 * file and the second carries the data.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Text;
using System.IO;
using System.Globalization;
using CommonHelpers;
using HCh = CommonHelpers.HChar;
// using HN = CommonHelpers.HNumber; // unused alias of a class nobody holds
using HInt32 = CommonHelpers.HInt32;
using HOps = CommonHelpers.HOps;
using HCo = SqlToCsvExport.HConsole; // static faces of CommonHelpers.HConsole.StdConIO
using HL = CommonHelpers.HLocal;
// using HUI = CommonHelpers.HUserInput; // unused alias of a class nobody holds
// using HA = CommonHelpers.HArgumentFailureException; // unused alias of a class nobody holds

namespace SqlToCsvExport
{

	static class Program
	{
		/// <summary>
		/// Fills the {0} slot in every option line of PrintSyntax.
		/// </summary>
		const char DashChar = '─'; // 1-space-padded in-between dash characters: "⟷"
		/// <summary>
		/// These defaults hold unless UseAdditionalParams finds an override in the environment;
		/// PrintSyntax shows the current separator, substitute and caption values.
		/// </summary>
		static char _CsvSepChar_ = ';';
		static char _CsvIncorrectCharSubst_ = '#';
		static bool _InsertColHeaders_ = true;
		static bool _InsertRecNoColumn_ = true;
		static bool _EmbraceAllWithQuotes_ = true;
		static bool _SuppressAlienLetters_ = true;
		static bool _ExportInUTF8_ = true;
		static string _CsvRecNoCaption_ = "0";

		/// <summary>
		/// Run sets these two as exact complements, so exactly one of them is true after argument
		/// parsing.
		/// </summary>
		static bool _InvolveScriptFile_;
		static bool _InvolveStoredProc_;
		static string _ServerName_;
		static string _DatabaseName_;
		static string _UserName_;
		static string _PasswordVariable_;
		static string _ScriptSource_;
		/// <summary>
		/// Fourth argument, trimmed and with each double quote doubled; in script mode it is the
		/// result file path, in stored-procedure mode it is raw parameter text appended after the
		/// procedure name.
		/// </summary>
		static string _ExtendedArgument_;
		/// <summary>
		/// Set only in script mode; stored-procedure mode takes the file name from the first result
		/// set instead.
		/// </summary>
		static string _ResultFile_;
		/// <summary>
		/// Created in PerformExport and handed to HOps.NullExchange when the export finishes.
		/// </summary>
		static SqlConnection _Connection_;

		#region Common methods:
		/// <summary>
		/// Prints usage when Run gets no arguments; the flag defaults are printed as the literal
		/// '1' rather than read from the fields.
		/// </summary>
		static void PrintSyntax()
		{
			HCo.PrintExpressive(HL.TEXT("Syntax: SqlToCsvExport \"<Server>\" \"<Database>\" \"<SQL-file (script name/path) or name of stored procedure>\" \"<Result file path or string of parameters for SP (if supported)>\"", //eng
				"Синтаксис: SqlToCsvExport \"<Сервер>\" \"<База данных>\" \"<SQL-файл (скрипт) либо имя хранимой процедуры>\" \"<Путь файла результатов либо строка параметров для Х.П. (если поддерживаются)>\""));
			HCo.PrintIntensive(HL.TEXT("Optional connection parameters (environment variables):", //eng
				"Опциональные параметры поключения (переменные среды):"));
			HCo.PrintExpressive(HL.TEXT("{0} $sql_user {0}{0} name for SQL-login;", //eng
				"{0} $sql_user {0}{0} имя входа в SQL;"), DashChar);
			HCo.PrintExpressive(HL.TEXT("{0} $sql_password_var {0}{0} name of environment variable for SQL-password (container).", //eng
				"{0} $sql_password_var {0}{0} наименование переменной среды для пароля SQL (контейнер)."), DashChar);
			HCo.PrintIntensive(HL.TEXT("Additional parameters-options (environment variables):", //eng
				"Дополнительные параметры-опции (переменные среды):"));
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.InsertColHeaders {0}{0} insert column headers (1-st line): 1/0 (default: {1}, {0} {2});", //eng
				"{0} SqlToCsvExport.InsertColHeaders {0}{0} вставлять заголовки колонок (1-я строка): 1/0 (по умолчанию: {1}, {0} {2});"), DashChar, '1', OnValueName);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.InsertRecNoColumn {0}{0} insert record no column (1-st column): 1/0 (default: {1}, {0} {2});", //eng
				"{0} SqlToCsvExport.InsertRecNoColumn {0}{0} вставлять колонку номера записи (1-я колонка): 1/0 (по умолчанию: {1}, {0} {2});"), DashChar, '1', OnValueName);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.ColSepChar {0}{0} CSV field separator character (default: \"{1}\");", //eng
				"{0} SqlToCsvExport.ColSepChar {0}{0} литера-разделитель полей CSV (по умолчанию: \"{1}\");"), DashChar, _CsvSepChar_);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.EmbraceAllWithQuotes {0}{0} unconditionally embrace data with double quotes: 1/0 (default: {1}, {0} {2});", //eng
				"{0} SqlToCsvExport.EmbraceAllWithQuotes {0}{0} безусловно оборачивать данные в двойные кавычки: 1/0 (по умолчанию: {1}, {0} {2});"), DashChar, '1', OnValueName);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.IncorrectCharSubst {0}{0} substituition for incorrect character (default: \"{1}\");", //eng
				"{0} SqlToCsvExport.IncorrectCharSubst {0}{0} заместитель некорректной литеры (по умолчанию: \"{1}\");"), DashChar, _CsvIncorrectCharSubst_);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.RecNoCaption {0}{0} CSV header for record no (default: \"{1}\");", //eng
				"{0} SqlToCsvExport.RecNoCaption {0}{0} заголовок для поля номера записи CSV (по умолчанию: \"{1}\");"), DashChar, _CsvRecNoCaption_);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.SuppressAlienLetters {0}{0} suppress alien letters: 1/0 (default: {1}, {0} {2});", //eng
				"{0} SqlToCsvExport.SuppressAlienLetters {0}{0} подавлять инородные буквы: 1/0 (по умолчанию: {1}, {0} {2});"), DashChar, '1', OnValueName);
			HCo.PrintExpressive(HL.TEXT("{0} SqlToCsvExport.ExportInUTF8 {0}{0} save result in UTF-8 (with BOM-prefix) instead of ANSI-CP: 1/0 (default: {1}, {0} {2}).", //eng
				"{0} SqlToCsvExport.ExportInUTF8 {0}{0} экспорт в кодировке UTF-8 (с префиксом), вместо системной ANSI: 1/0 (по умолчанию: {1}, {0} {2})."), DashChar, '1', OnValueName);
		}

		/// <summary>
		/// Builds the first CSV line from the reader's column metadata, optionally led by the
		/// record-number caption; the header flag makes NormalizeCSVField trim both ends and skip
		/// alien-letter suppression.
		/// </summary>
		static string ComposeCSVHeaderRow(SqlDataReader dataReader)
		{
			var textBldr = new StringBuilder();
			if (InsertRecNoColumn)
			{
				textBldr.Append(NormalizeCSVField(
					value: CsvRecNoCaption,
					flags: CSVNormalizationFlags.IsHeaderRow));
				// Separators go only between fields, so there is none at the end; with the number
				// column and columns A and B, quoting on, the line is "0";"A";"B".
				textBldr.Append(CsvSepChar);
			}
			for (int fieldNo = 0; fieldNo < dataReader.FieldCount; ++fieldNo)
			{
				if (fieldNo > 0)
					textBldr.Append(CsvSepChar);
				textBldr.Append(NormalizeCSVField(
					value: dataReader.GetName(fieldNo),
					flags: CSVNormalizationFlags.IsHeaderRow));
			}
			return textBldr.ToString();
		}

		/// <summary>
		/// Produces one data line for the current reader row; DownloadData numbers rows from 1
		/// upward.
		/// </summary>
		static string ComposeCSVDataRow(SqlDataReader dataReader, int recordNo)
		{
			var textBldr = new StringBuilder();
			if (InsertRecNoColumn)
			{
				textBldr.Append(NormalizeCSVField(
					value: HInt32.ToNormalString(recordNo),
					flags: CSVNormalizationFlags.None));
				textBldr.Append(CsvSepChar);
			}
			for (int fieldNo = 0; fieldNo < dataReader.FieldCount; ++fieldNo)
			{
				if (fieldNo > 0)
					textBldr.Append(CsvSepChar);
				// A SQL NULL comes back as DBNull.Value, not null, so it reaches the ToString
				// branch of FieldDataToStr, which yields an empty string.
				object fieldValue = dataReader[fieldNo];
				textBldr.Append(NormalizeCSVField(
					value: FieldDataToStr(fieldValue),
					flags: fieldValue is string ?
					CSVNormalizationFlags.IsStringFieldData :
					CSVNormalizationFlags.None));
			}
			return textBldr.ToString();
		}

		/// <summary>
		/// Converts a field to text: ints with the invariant "D" format, DateTime with a fixed
		/// pattern, byte arrays as hex, and any other type through ToString under the culture
		/// current at the call, which DownloadData wraps in an HWithCulture scope.
		/// </summary>
		static string FieldDataToStr(object fieldValue)
		{
			if (fieldValue == null)
				return "";
			else if (fieldValue is int)
				return ((int)fieldValue).ToString("D", NumberFormatInfo.InvariantInfo);
			else if (fieldValue is DateTime)
				return ((DateTime)fieldValue).ToString("yyyy-MM-dd HH:mm:ss");
			else if (fieldValue is byte[])
				return FormatBinaryFieldData((byte[])fieldValue);
			else
				return fieldValue.ToString();
		}

		/// <summary>
		/// Writes two uppercase hex digits per byte after a "0x" prefix: bytes 0x0A and 0xFF give
		/// "0x0AFF", and an empty array gives "0x".
		/// </summary>
		static string FormatBinaryFieldData(byte[] bytes)
		{
			var textBldr = new StringBuilder("0x");
			foreach (var b in bytes)
				textBldr.Append(b.ToString("X2"));
			return textBldr.ToString();
		}

		/// <summary>
		/// Headers are trimmed on both sides, data only at the end (an empty char array makes
		/// TrimEnd strip whitespace). Quoting applies when the option is on or the value holds the
		/// separator or a quote. Characters below space, including CR and LF, become the
		/// substitute, so each record stays on one line.
		/// </summary>
		static string NormalizeCSVField(string value, CSVNormalizationFlags flags = CSVNormalizationFlags.None)
		{
			bool headerRow = (flags & CSVNormalizationFlags.IsHeaderRow) != 0;
			value = headerRow ? value.Trim() : value.TrimEnd(new char[0]);
			bool someEmbrace = EmbraceAllWithQuotes || value.IndexOfAny(new[] { CsvSepChar, '"' }) >= 0;
			var textBldr = new StringBuilder();
			if (someEmbrace) textBldr.Append('"');
			for (int i = 0; i < value.Length; ++i)
			{
				char chr = value[i];
				if (chr < ' ' || (!someEmbrace && HOps.IsOneOf(chr, CsvSepChar, '"')) ||
				    (!headerRow && SuppressAlienLetters && char.IsLetter(chr) && !HCh.IsInSystemACP(chr)))
					chr = CsvIncorrectCharSubst;
				textBldr.Append(chr);
				// Inside quotes a quote is doubled: with quoting off and ';' as separator, a"b
				// becomes "a""b".
				if (chr == '"' & someEmbrace) textBldr.Append(chr);
			}
			if (someEmbrace) textBldr.Append('"');
			return textBldr.ToString();
		}

		static string NormalizeSQLQueryText(string text) { return NormalizeSQLQueryText(true, text); }

		/// <summary>
		/// Optionally trims, then doubles every double quote; for example a"b becomes a""b.
		/// </summary>
		static string NormalizeSQLQueryText(bool eliminateMarginalSpaces, string text) // for usage in C#-string format
		{
			if (eliminateMarginalSpaces)
				text = text.Trim();
			var textBldr = new StringBuilder();
			foreach (char c in text)
				if (c == '"')
					textBldr.Append("\"\"");
				else
					textBldr.Append(c);
			return textBldr.ToString();
		}

		static string PrepareSQLQueryText(string queryTextFmt, params object[] parameters)
		{
			return NormalizeSQLQueryText(string.Format(queryTextFmt, parameters));
		}

		// localization variability:
		static string OnValueName { get { return (HL.TEXT("on", "вкл.")); } }
		static string OffValueName { get { return (HL.TEXT("off", "выкл.")); } }

		/// <summary>
		/// Supplies the ApplicationName that PerformExport puts in the connection string.
		/// </summary>
		internal static string GetEntryAssemblyName()
		{
			return System.Reflection.Assembly.GetEntryAssembly().GetName().Name;
		}
		#endregion

		#region Semi-specific methods:
		/// <summary>
		/// Builds a new exception on each access, so every throw gets its own instance.
		/// </summary>
		static CommonHelpers.HAppFailureException IncorrectParamsError { get { return (new CommonHelpers.HAppFailureException(
			HL.TEXT("Incorrect command line parameters (look syntax).", "Некорректные параметры командной строки (см.синтаксис)."))); } }

		/// <summary>
		/// Builds the command text for the current mode, runs it on the open Connection, and
		/// streams the rows into the CSV file; any failure leaves as an exception from
		/// OpFailedExceptionCreator.
		/// </summary>
		static void DownloadData()
		{
			if (InvolveScriptFile)
				HCo.PrintOperation(HL.TEXT("Executing script: \"{0}\"", "Выполнение скрипта: \"{0}\""), ScriptSource);
			else
				HCo.PrintOperation(HL.TEXT("Executing stored procedure: [{0}]", "Выполнение хранимой процедуры: [{0}]"), ScriptSource);

			string scriptText = null;

			if (InvolveScriptFile)
			{
				OpFailedExceptionCreator.Do(() =>
				{
					scriptText = (new Scripter()).LoadNParse(ScriptSource);
				});
				// A script that parses to nothing or only whitespace is rejected before any SQL is
				// sent.
				if (String.IsNullOrWhiteSpace(scriptText))
					throw OpFailedExceptionCreator.Create(
						HL.TEXT("Script is empty (does not contain significant SQL-lines): \"{0}\".", "Скрипт пустой (не содержит значимых строк SQL): \"{0}\"."),
						ScriptSource);
			}
			else // InvolveStoredProc:
			{
				// The whole name goes inside one pair of brackets: "dbo.GetRows" with "@a=1" gives
				// "exec [dbo.GetRows] @a=1".
				scriptText = String.Format("exec [{0}]{1}",
					ScriptSource,
					!String.IsNullOrEmpty(ExtendedArgument) ? " " + ExtendedArgument : "");
			}
			// A CommandTimeout of 0 means ADO.NET waits without limit, so long exports are not cut
			// off.
			var sqlCommand = new SqlCommand(cmdText: scriptText,
				connection: Connection) { CommandType = CommandType.Text, CommandText = scriptText, CommandTimeout = 0 };
			SqlDataReader dataReader = null;
			StreamWriter writer = null;
			Exception theException = null;
			try
			{
				// Script mode reads only the first result set; stored-procedure mode needs Default
				// behavior because it must move on to a second set.
				dataReader = sqlCommand.ExecuteReader(InvolveScriptFile ? CommandBehavior.SingleResult : CommandBehavior.Default);
				string filePath = null;
				// The first result set must have exactly one column named CSVBaseName, and its
				// first row must give a non-blank name.
				if (InvolveStoredProc)
				{
					// Контракт для процедур генерации скриптов:
					//	- FIELD-1 --> CSVBaseName TEXT
					// Следом --> резалт-сет с данными

					if (dataReader.FieldCount != 1 || dataReader.GetName(0) != "CSVBaseName")
						throw new OperationFailedException(HL.TEXT("Incorrect structure of 1-st result set (metadata).\nCSV-file base name field not found: \"CSVBaseName\".", //eng
							"Некорректная структура первого резалт-сета.\nПоле базового имени CSV-файла не обнаружено: \"CSVBaseName\"."));

					string csvBaseFileName = null;
					if (!dataReader.Read() || (csvBaseFileName = dataReader[0].ToString().Trim()) == "")
						throw new OperationFailedException(HL.TEXT("CSV-file base name was not transferred by stored procedure (1-st result set; field: \"CSVBaseName\").", //eng
							"Базовое имя CSV-файла хранимой процедурой не передано (1-й резалт-сет; поле \"CSVBaseName\")."));
					try
					{
						// A name with any directory part is refused, so the file is always created
						// in the working directory; invalid-path exceptions map to the same
						// message and other exceptions pass through unchanged.
						if (Path.GetDirectoryName(csvBaseFileName) != "")
							throw new HUnsuccessException();
					}
					catch (Exception exc)
					{
						if (!(exc is ArgumentException || exc is PathTooLongException) && !(exc is HUnsuccessException)) throw;
						throw HUnsuccessExceptionCreator.Create(
							HL.TEXT("Incorrect CSV-file base name: \"{0}\" (field: \"CSVBaseName\").", "Некорректное базовое имя CSV-файла: \"{0}\" (поле \"CSVBaseName\")."),
							csvBaseFileName);
					}
					// Example: base name "sales" writes "sales.csv" relative to the current
					// directory.
					filePath = csvBaseFileName + ".csv";

					// next/2-nd result-set (data):
					if (!dataReader.NextResult())
						throw new OperationFailedException(HL.TEXT("2-nd result set not provided (data).", //eng
							"Отсутствует 2-й резалт-сет (данные)."));
				}
				else
				{
					// Run sets ResultFile in script mode, so null here means that set-up was
					// skipped.
					if (ResultFile == null)
						throw new CommonHelpers.HAssertionFailedException();
					filePath = ResultFile;
				}
				HCo.PrintOperation(HL.TEXT("Saving data to file: \"{0}\"", "Сохранение данных в файле: \"{0}\""), filePath);

				// The second argument, false, overwrites an existing file; UTF8Encoding(true)
				// writes a byte-order mark, the other branch uses AnsiCodePage.Encoding.
				writer = new StreamWriter(filePath, false,
					ExportInUTF8 ? new UTF8Encoding(true) : AnsiCodePage.Encoding);

				using (new CommonHelpers.HWithCulture(null)) // invariant
				{
					if (InsertColHeaders)
						writer.WriteLine(ComposeCSVHeaderRow(dataReader));
					// Данные:
					int recordNo = 0;
					// Pre-increment makes the first data row number 1.
					while (dataReader.Read())
						writer.WriteLine(ComposeCSVDataRow(dataReader, ++recordNo));
				}

				while (dataReader.NextResult()) ; // ignore rest of result sets
			}
			catch (Exception exc)
			{
				// Records the first failure so that cleanup errors in finally do not replace it
				// with a newer exception.
				throw OpFailedExceptionCreator.Create(theException = exc);
			}
			finally
			{
				// The writer is closed before the reader, and the nested finally still closes the
				// reader if closing the writer throws; a cleanup error is raised only when nothing
				// failed earlier, otherwise it is swallowed.
				try
				{
					if (writer != null)
					{
						writer.Close();
						writer.Dispose();
					}
				}
				catch (Exception exc)
				{
					if (theException == null) // first-come exception
						throw OpFailedExceptionCreator.Create(theException = exc);
				}
				finally
				{
					try
					{
						if (dataReader != null)
						{
							dataReader.Close();
							dataReader.Dispose();
						}
					}
					catch (Exception exc)
					{
						if (theException == null) // first-come exception
							throw OpFailedExceptionCreator.Create(theException = exc);
					}
				}
			}
		}

		/// <summary>
		/// Checks the script file exists, builds the connection string, opens the connection, runs
		/// DownloadData, and always closes the connection afterwards.
		/// </summary>
		static void PerformExport()
		{
			if (InvolveScriptFile && !File.Exists(ScriptSource))
				throw HAppFailureExceptionCreator.Create(HL.TEXT("Script file not found: \"{0}\".", "Не удалось обнаружить файл скрипта: \"{0}\"."), ScriptSource);
			string pswdVal = null;
			// The password is read from the environment variable named by $sql_password_var, only
			// when a SQL user is also given; a user without it gets an empty password.
			if (UserName != null && PasswordVariable != null)
				pswdVal = Environment.GetEnvironmentVariable(PasswordVariable);
			// Pooling is off, so closing the connection ends the physical session instead of
			// returning it to a pool.
			var connStrBldr = new SqlConnectionStringBuilder
			{
				DataSource = ServerName ?? "",
				InitialCatalog = DatabaseName ?? "",
				ApplicationName = GetEntryAssemblyName() ?? "",
				Pooling = false
			};
			if (UserName != null)
			{
				connStrBldr.UserID = UserName;
				connStrBldr.Password = pswdVal ?? "";
			}
			else
				connStrBldr.IntegratedSecurity = true;
			_Connection_ = new SqlConnection(connStrBldr.ConnectionString);
			HCo.PrintOperation(HL.TEXT("Connecting to SQL: [{0}].[{1}]{2}", "Подключение к SQL: [{0}].[{1}]{2}"), ServerName, DatabaseName,
				UserName != null ? String.Format(" ({0})", UserName) : "");
			try
			{
				Connection.Open();
			}
			catch (SystemException exc)
			{
				throw HAppFailureExceptionCreator.Create(exc);
			}
			Exception theException = null;
			try
			{
				DownloadData();
			}
			catch (Exception exc)
			{
				theException = exc;
				// Only OperationFailedException is converted to an application failure; other
				// exceptions propagate unchanged.
				if (exc is OperationFailedException)
					throw HAppFailureExceptionCreator.Create(exc);
				else
					throw;
			}
			finally
			{
				try
				{
					// The connection is closed even after a failure, but a close error surfaces
					// only when the export itself succeeded.
					HOps.NullExchange(ref _Connection_).Close();
				}
				catch (SqlException exc)
				{
					if (theException == null) // first-come exception
					{
						theException = exc;
						throw HAppFailureExceptionCreator.Create(exc);
					}
				}
			}
		}

		/// <summary>
		/// Reads the SQL login settings from $sql_user and $sql_password_var, then lets
		/// AdditionalParams override the CSV options held in the fields; VerifyNames is called only
		/// after every option has been requested.
		/// </summary>
		static void UseAdditionalParams()
		{
			try
			{
				// NON-standard parameters (for export):
				_UserName_ = EnvironmentVariableValue("$sql_user");
				_PasswordVariable_ = EnvironmentVariableValue("$sql_password_var");

				AdditionalParams.ObtainFlag("InsertColHeaders", ref _InsertColHeaders_);
				AdditionalParams.ObtainFlag("InsertRecNoColumn", ref _InsertRecNoColumn_);
				AdditionalParams.ObtainChar("ColSepChar", ref _CsvSepChar_);
				AdditionalParams.ObtainFlag("EmbraceAllWithQuotes", ref _EmbraceAllWithQuotes_);
				AdditionalParams.ObtainChar("IncorrectCharSubst", ref _CsvIncorrectCharSubst_);
				AdditionalParams.ObtainStr("RecNoCaption", ref _CsvRecNoCaption_);
				AdditionalParams.ObtainFlag("SuppressAlienLetters", ref _SuppressAlienLetters_);
				AdditionalParams.ObtainFlag("ExportInUTF8", ref _ExportInUTF8_);

				AdditionalParams.VerifyNames();
			}
			catch (OperationFailedException e)
			{
				throw HAppFailureExceptionCreator.Create(e);
			}
		}

		/// <summary>
		/// A null name yields null rather than querying the environment.
		/// </summary>
		static string EnvironmentVariableValue(string name) { return name != null ? Environment.GetEnvironmentVariable(name) : null; }

		static bool InsertColHeaders { get { return (_InsertColHeaders_); } }
		static bool InsertRecNoColumn { get { return (_InsertRecNoColumn_); } }
		static char CsvSepChar { get { return (_CsvSepChar_); } }
		static bool EmbraceAllWithQuotes { get { return (_EmbraceAllWithQuotes_); } }
		static char CsvIncorrectCharSubst { get { return (_CsvIncorrectCharSubst_); } }
		static string CsvRecNoCaption { get { return (_CsvRecNoCaption_); } }
		static bool SuppressAlienLetters { get { return (_SuppressAlienLetters_); } }
		static bool ExportInUTF8 { get { return (_ExportInUTF8_); } }

		static string ServerName { get { return (_ServerName_); } }
		static string DatabaseName { get { return (_DatabaseName_); } }

		static string UserName { get { return (_UserName_); } }
		static string PasswordVariable { get { return (_PasswordVariable_); } }

		static string ScriptSource { get { return (_ScriptSource_); } }
		static string ResultFile { get { return (_ResultFile_); } }
		[CommonHelpers.HOptionalValue]
		static string ExtendedArgument { get { return (_ExtendedArgument_); } }

		static SqlConnection Connection { get { return (_Connection_); } }

		static bool InvolveScriptFile { get { return (_InvolveScriptFile_); } }
		static bool InvolveStoredProc { get { return (_InvolveStoredProc_); } }

		#endregion

		#region Main "Run":

		/// <summary>
		/// Entry point that parses arguments, then runs the export with the settings gathered so
		/// far.
		/// </summary>
		public static void Run(string[] args)
		{
			HCo.PrintIntensive(HL.TEXT("=== {0} Utility {1} ({2}): ===", "=== Утилита {0} {1} ({2}): ==="),
				"SqlToCsvExport", "2022.08.16.0 (D)", SqlToCsvExport_Info.LCopyrightCON);

			// With no arguments only the syntax is printed and no connection is attempted.
			if (args.Length == 0)
				PrintSyntax();
			else
			{
				// 1st arg: SQL-SERVER NAME
				// 2nd arg: DATABASE NAME
				// 3rd arg: SQL-SCRIPT file name/path or stored procedure name
				// 4th optional arg: result CSV file path or parameters for stored procedure
				if (!HOps.IsBetween(args.Length, 3, 4))
					throw IncorrectParamsError;
				_ServerName_ = args[0].Trim();
				_DatabaseName_ = args[1].Trim();
				_ScriptSource_ = args[2].Trim();
				if (args.Length >= 4)
					_ExtendedArgument_ = NormalizeSQLQueryText(args[3]);
				// Any argument that is blank after trimming is rejected; an absent fourth argument
				// stays null and passes.
				if (ServerName == "" || DatabaseName == "" || ScriptSource == "" || ExtendedArgument == "")
					throw IncorrectParamsError;

				// Case-insensitive suffix check: "Report.SQL" selects script mode, while
				// "dbo.Export" is treated as a stored procedure name.
				_InvolveScriptFile_ = ScriptSource.EndsWith(".sql", StringComparison.InvariantCultureIgnoreCase);
				_InvolveStoredProc_ = !InvolveScriptFile;

				if (InvolveScriptFile)
				{
					string scriptPathWithoutExt = null;
					try
					{
						// For "C:\q\report.sql" this gives "C:\q\report"; for a bare "report.sql"
						// the directory is empty and the result is "report".
						scriptPathWithoutExt = Path.Combine(Path.GetDirectoryName(ScriptSource), Path.GetFileNameWithoutExtension(ScriptSource));
					}
					catch (Exception exc)
					{
						throw HAppFailureExceptionCreator.Create(
							HL.TEXT("Incorrect SQL file name/path: \"{0}\" (3-rd parameter).\n{1}",
								"Некорректное имя/путь файла SQL: \"{0}\" (3-й параметр).\n{1}"),
							ScriptSource, exc.Message);
					}
					if (ExtendedArgument != null)
					{
						try
						{
							// The extension failure thrown here is caught below and rethrown with
							// the path and its message.
							if (!Path.GetExtension(ExtendedArgument).Equals(".csv", StringComparison.InvariantCultureIgnoreCase))
								throw new CommonHelpers.HAppFailureException(HL.TEXT("File extension \".csv\" was expected.", //eng
									"Ожидалось файловое расширение \".csv\"."));
							_ResultFile_ = Path.Combine(Path.GetDirectoryName(ExtendedArgument), Path.GetFileName(ExtendedArgument));
						}
						catch (Exception exc)
						{
							throw HAppFailureExceptionCreator.Create(
								HL.TEXT("Incorrect result file name/path: \"{0}\" (4-th parameter).\n{1}",
									"Некорректное имя/путь файла результатов: \"{0}\" (4-й параметр).\n{1}"),
								ExtendedArgument, exc.Message);
						}
					}
					else
					{
						// Without a fourth argument the CSV is written next to the script under
						// the same base name.
						_ResultFile_ = scriptPathWithoutExt + ".csv";
					}
				}
				// Environment options are read after argument checks and before the export, so
				// they apply to every row written.
				UseAdditionalParams();

				PerformExport();

				HCo.PrintExpressive(HL.TEXT("Done (uploading completed).", "Выполнено."));
			}
		}
		#endregion
	}
}
