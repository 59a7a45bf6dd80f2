/*
 * Drives a command-line tool that concatenates SQL script files into one output script. Run
 * requires exactly five positional arguments, where "-" means empty, then reads extra options
 * through AdditionalParams. PerformConcatenation then feeds sources to a single Scripter in a
 * fixed order: settings script, initial script, matching subfolders, then the file pattern, before
 * the output is written. Arguments, options, the warning list and the file counter live in static
 * fields exposed through read-only properties, so Run must fill them before other code reads them.
 * Collected warnings are printed at the end, and an empty result is rejected unless allowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using CommonHelpers;

namespace SqlCatPP
{
	/// <summary>
	/// Parameters:
	/// 1-ый (опционально) - путь к скрипту с настройками (SQLCMD-переменные, дополнительные разрешенные ключевые слова и т.д.).
	/// 2-ой (опционально) - путь или маска имени входного скрипта.
	/// 3-ий (опционально) - путь к первоначальному скрипту (входному и выходному), например,
	/// со значениями по-умолчанию.
	/// 4-ый (опционально) - маска для обработки всех подкаталогов, находящихся в текущем каталоге.
	/// 5-ый (обязательный) - Путь к выходному скрипту ("-" не допускается).
	/// </summary>
	static class Program
	{
		/// <summary>
		/// A box-drawing dash, not an ASCII hyphen, used as a decorative marker in the help text
		/// and in one error message.
		/// </summary>
		const char DashChar = '─';

		/// <summary>
		/// Name of the order list file, which defines primary translation order within a folder.
		/// </summary>
		public const string OrderListFileName = "$sql_order.list";

		/// <summary>
		/// Words printed in the help text to describe the default state of each 1/0 option.
		/// </summary>
		private static string OnValueName  => "on";
		private static string OffValueName => "off";

		/// <summary>
		/// Prints the usage screen shown when the tool runs with no arguments. The option names
		/// listed here, after the SqlCatPP. prefix, correspond to the names UseAdditionalParams
		/// passes to AdditionalParams, so both places must change together.
		/// </summary>
		private static void PrintSyntax()
		{
			HConsole.PrintIntensive("=== {0} utility {1} ({2}): ===", typeof(Program).Assembly.GetName().Name, "2022.08.16.0 (D)", "(c) John Sample, 2020");
			HConsole.PrintIntensive("Supported parameters (valid \"...\" or empty: \"\",\"-\"):");
			HConsole.PrintExpressive(
"1) Settings script file (optional);\n" +
"2) Script file pattern (conditionally optional);\n" +
"3) Initial script file (optional);\n" +
"4) Subfolder source pattern (conditionally optional);\n" +
"5) Output script file (required).");
			HConsole.Print("Value \"-\" is treated as empty argument (\"\").");
			HConsole.PrintIntensive("Additional parameters-options (environment variables):");
			HConsole.PrintExpressive("{0} SqlCatPP.InsertSetVarComments {0}{0} use decorative script preprocessing: 1/0 (default: {1}, {0} {2});", DashChar, "1", OnValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.UnfoldEnvironmentVars {0}{0} unfold $(...) in decorative preprocessing: 1/0 (default: {1}, {0} {2});", DashChar, "1", OnValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.ProcessDirectives {0}{0} autonomously process \":SetVar\" and \":r\": 1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.OrderListErrorAsWarn {0}{0} nonstrict order-list error processing: 1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.AllowEmptyResult {0}{0} allow empty or quasi empty (settings only) script result: 1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.DefaultInputEncodingUTF8 {0}{0} by default for input files (if there is no BOM) treat them as in UTF-8 instead of ANSI-CP: 1/0 (default: {1}, {0} {2});", DashChar, "1", OnValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.CheckInputForANSI {0}{0} verify input characters exist in ANSI-CP: 1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.OutputAsANSI {0}{0} perform single byte encoding for output according to ANSI-CP: 1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.OutputFolderPath {0}{0} path to special output folder (for explicit output);", DashChar);
			HConsole.PrintExpressive("{0} SqlCatPP.OutputFileName {0}{0} name of to special output file (for explicit output).", DashChar);
			HConsole.PrintIntensive("Generated output parameters (options, environment vars):");
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.GenerationOn {0}{0} perform generation (prepare multiple files):\n  1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.FolderPath {0}{0} path to special folder for generated output;", DashChar);
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.CleanAllSQL {0}{0} remove all files in generated folder as preliminary:\n  1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.OrderedWithCleanup {0}{0} output file-name ordering with preliminary or posteriour cleanup,\n  with removal of all or all other files in generated folder:\n  1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.OrderHeadingChar {0}{0} for output file-name ordering head (ANNN./BNNN./CNNN...):\n  A..B, 0..9 (default: \"{1}\");", DashChar, '0');
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.EmbedFileNamesToOrder {0}{0} embed output file names (name altering) into existing alphabetical file order:\n  1/0 (default: {1}, {0} {2});", DashChar, "0", OffValueName);
			HConsole.PrintExpressive("{0} SqlCatPP.Generated.RestoreDateIfSameContent {0}{0} restore file modification date if content is same as previous:\n  1/0 (default: {1}, {0} {2}).", DashChar, "0", OffValueName);
			HConsole.PrintIntensive("Affecting files (if available):");
			HConsole.PrintExpressive("{0} " + OrderListFileName + " {0}{0} defines primary translation order (to override default alphabet sorting).", DashChar);
			HConsole.Print(
"\"!\"-prefixed item have the highest sorting priority, which prevails order in the list.\n" +
"To change translation order of such an item, include it into \"" + OrderListFileName + "\".\n" +
"To comment single translation line use \";\" (semicolon) at the very begining.");
			HConsole.PrintIntensive(
"Files prefixed with \".\" (dot) must be specified in corresponding order list.\n" +
"Files prefixed with \";\" (semicolon) are excluded from processing.");
		}
		
		/// <summary>
		/// Builds an application failure that names the argument by its 1-based number; for
		/// example, paramIdx 4 is shown as 5.
		/// </summary>
		private static HAppFailureException CreateParameterError(int paramIdx, string message)
		{
			HArgChecking.VerifyNotNull(message);
			return HAppFailureExceptionCreator.Create(
				"{0}\nParameter: {1} (argument number).", message, paramIdx + 1);
		}
		/// <summary>
		/// Formats the message first, then reports it through the overload above.
		/// </summary>
		private static HAppFailureException CreateParameterError(int paramIdx, string messageFmt, params object[] parameters)
		{
			return CreateParameterError(paramIdx, string.Format(messageFmt, parameters));
		}
		/// <summary>
		/// Zero-based positions of the five command-line arguments. They are used both to index
		/// args and to number parameters in error messages.
		/// </summary>
		public const int ParamIdx_SettingsScriptFile = 0;
		public const int ParamIdx_ScriptSourcePattern = 1;
		public const int ParamIdx_InitialScriptFile = 2;
		public const int ParamIdx_SubfolderSourcePattern = 3;
		public const int ParamIdx_OuputScriptFile = 4;
		/// <summary>
		/// Turns a zero-based index into a 1-based label; for example, 1 becomes "#2".
		/// </summary>
		private static string ArgumentNumDisplay(int paramIdx)
		{
			return "#" + (paramIdx + 1).ToNormalString();
		}

		/// <summary>
		/// Argument values are stored once by Run. Null means the argument was empty or "-".
		/// </summary>
		private static string _SettingsScriptPath_;
		public static string SettingsScriptPath
		{
			get { return _SettingsScriptPath_; }
		}

		/// <summary>
		/// Holds either a single file path or a file pattern; a wildcard is accepted only in the
		/// file name part.
		/// </summary>
		private static string _ScriptSourcePattern_;
		public static string ScriptSourcePattern
		{
			get { return _ScriptSourcePattern_; }
		}

		/// <summary>
		/// Processed right after the settings script and before any subfolder or pattern source.
		/// </summary>
		private static string _InitialScriptPath_;
		public static string InitialScriptPath
		{
			get { return _InitialScriptPath_; }
		}

		/// <summary>
		/// Holds either one folder path or a pattern matched against subfolders of the current
		/// directory.
		/// </summary>
		private static string _SubfolderSourcePattern_;
		public static string SubfolderSourcePattern
		{
			get { return _SubfolderSourcePattern_; }
		}

		private static string _OuputScriptPath_;
		/// <summary>
		/// Throws until Run has stored the output path, so a read before argument parsing raises an
		/// error instead of returning null.
		/// </summary>
		[HNotNull] public static string OuputScriptPath
		{
			get
			{
				if (_OuputScriptPath_ == null)
					throw new InvalidOperationException();
				return _OuputScriptPath_;
			}
		}

		/// <summary>
		/// The initial values of these option fields are the defaults PrintSyntax advertises.
		/// UseAdditionalParams may overwrite each one through a ref argument.
		/// </summary>
		private static bool _InsertSetVarComments_ = true;
		public static bool InsertSetVarComments
		{
			get { return _InsertSetVarComments_; }
		}

		private static bool _UnfoldEnvironmentVars_ = true;
		public static bool UnfoldEnvironmentVars
		{
			get { return _UnfoldEnvironmentVars_; }
		}

		private static bool _ProcessDirectives_ = false;
		public static bool ProcessDirectives
		{
			get { return _ProcessDirectives_; }
		}

		private static bool _OrderListErrorAsWarn_ = false;
		public static bool OrderListErrorAsWarn
		{
			get { return _OrderListErrorAsWarn_; }
		}

		private static bool _AllowEmptyResult_ = false;
		public static bool AllowEmptyResult
		{
			get { return _AllowEmptyResult_; }
		}

		private static bool _DefaultInputEncodingUTF8_ = true;
		public static bool DefaultInputEncodingUTF8
		{
			get { return _DefaultInputEncodingUTF8_; }
		}

		private static bool _CheckInputForANSI_ = false;
		public static bool CheckInputForANSI
		{
			get { return _CheckInputForANSI_; }
		}

		private static bool _OutputAsANSI_ = false;
		public static bool OutputAsANSI
		{
			get { return _OutputAsANSI_; }
		}

		/// <summary>
		/// Optional explicit output location; null when the option is not given.
		/// </summary>
		private static string _OutputFolderPath_;
		public static string OutputFolderPath
		{
			get { return _OutputFolderPath_; }
		}

		/// <summary>
		/// Must be a bare file name: UseAdditionalParams rejects any value containing a slash or
		/// backslash.
		/// </summary>
		private static string _OutputFileName_;
		public static string OutputFileName
		{
			get { return _OutputFileName_; }
		}
		
		/// <summary>
		/// A single instance whose fields UseAdditionalParams fills in directly; the reference
		/// itself is readonly.
		/// </summary>
		private static readonly GeneratedParams _GeneratedParams_ = new GeneratedParams();
		public static GeneratedParams GeneratedParams
		{
			get { return _GeneratedParams_; }
		}

		/// <summary>
		/// Full option name quoted in FolderPath error messages.
		/// </summary>
		private static string Mm_FolderPath()
		{
			return /*Literal*/"SqlCatPP.Generated.FolderPath";
		}
		
		/// <summary>
		/// True when either directive processing or decorative SetVar comments is switched on.
		/// </summary>
		public static bool UsePP
		{
			get { return ProcessDirectives || InsertSetVarComments; }
		}

		/// <summary>
		/// Null until first read, then holds the cached result.
		/// </summary>
		private static bool? _IsMultipleTranslation_;
		/// <summary>
		/// Computed on first read and then cached, so a read before Run stores the patterns would
		/// fix the value at false. It is true when the script pattern contains a wildcard (see
		/// IsFilePattern) or a subfolder pattern is given. For example, "*.sql" or any fourth
		/// argument gives true, while "a.sql" alone gives false.
		/// </summary>
		public static bool IsMultipleTranslation
		{
			get
			{
				bool value = _IsMultipleTranslation_ ?? false;
				if (_IsMultipleTranslation_ == null)
				{
					value = (ScriptSourcePattern != null && IsFilePattern(ScriptSourcePattern)) || SubfolderSourcePattern != null;
					_IsMultipleTranslation_ = value;
				}
				return value;
			}
		}
		
		/// <summary>
		/// Encoding is selected one-byte ANSI-CP or UTF-8 (if there is no BOM).
		/// </summary>
		public static Encoding InputEncoding
		{
			// AnsiCodePage.Encoding is the system ANSI code page. Either encoding
			// applies only when the file has no BOM, as the summary above states.
			get { return DefaultInputEncodingUTF8 ? Encoding.UTF8 : AnsiCodePage.Encoding; }
		}
		
		/// <summary>
		/// Any '*' counts as a wildcard, and so does any '?', except one that is the third
		/// character of a leading separator-separator-'?'-separator prefix (the Windows
		/// extended-length path form). For example, \\?\C:\a.sql gives false, while \\?\C:\a?.sql
		/// gives true because the search resumes at index 4. Paths shorter than four characters
		/// skip the prefix test.
		/// </summary>
		private static bool IsFilePattern(string filePath)
		{
			if (filePath.IndexOf('*') >= 0)
				return true;
			int starIdx = filePath.IndexOf('?');
			if (starIdx < 0)
				return false;
			starIdx = 0;
			if (filePath.Length >= 4 && "\\/".IndexOf(filePath[0]) >= 0 && "\\/".IndexOf(filePath[1]) >= 0 && filePath[2] == '?' && "\\/".IndexOf(filePath[3]) >= 0)
				starIdx = 4;
			return filePath.IndexOf('?', starIdx) >= 0;
		}

		/// <summary>
		/// Filled through AddWarning during processing and printed by Run only after the whole
		/// concatenation has finished.
		/// </summary>
		private static readonly List<string> _WarningList_ = new List<string>();
		public static int WarningCount
		{
			get { return _WarningList_.Count; }
		}

		/// <summary>
		/// Source file count, raised through IncrementTotallyScriptFiles. Run compares it with 0
		/// and 1 to reject an empty result.
		/// </summary>
		private static int _TotallyScriptFiles_;
		public static int TotallyScriptFiles
		{
			get { return _TotallyScriptFiles_; }
		}
		public static void IncrementTotallyScriptFiles()
		{
			++_TotallyScriptFiles_;
		}

		public static void AddWarning(string text)
		{
			_WarningList_.Add(text);
		}

		/// <summary>
		/// Set only while PerformConcatenation runs and cleared in its finally block; the Process
		/// methods rely on it being set.
		/// </summary>
		private static Scripter _Scripter_;
		
		/// <summary>
		/// Handles an explicitly named file: rejects a ';'-prefixed name, requires the file to
		/// exist, echoes the path and then hands it to the Scripter.
		/// </summary>
		private static void ProcessSingleSource(string filePath)
		{
			string fileName = null;
			try
			{
				fileName = Path.GetFileName(filePath);
			}
			catch
			{
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Can not obtain file name part of path: \"{0}\".", filePath);
			}
			// This line is reached only after the same GetFileName call above has succeeded, since
			// that call's failure already produced its own readable error.
			if (Path.GetFileName(filePath).StartsWith(/*Literal*/";"))
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Forbidden explicit specification of \";\"-prefixed (semicolon) file: \"{0}\".", filePath);
			FileNameHlp.VerifyFileExists(filePath);
			PrintInputItem(filePath);
			_Scripter_.ProcessSourceFile(filePath);
		}

		/// <summary>
		/// Without a wildcard, the pattern is treated as one file. Otherwise it is split into a
		/// folder and a name pattern, and only the name part may contain wildcards. For example,
		/// "scripts\*.sql" enumerates "*.sql" inside "scripts". For "*.sql" the folder part is
		/// empty, and EmptyAsNull turns it into null, which means the current directory.
		/// </summary>
		private static void ProcessSourceFiles(string filePattern)
		{
			HArgChecking.VerifyNotNull(filePattern);
			if (!HPath.ContainsWildcardChar(filePattern))
			{
				ProcessSingleSource(filePattern);
				return;
			}
			string dir;
			string fileName;
			try
			{
				dir = Path.GetDirectoryName(filePattern);
				fileName = Path.GetFileName(filePattern);
			}
			catch (Exception exc)
			{
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Can not obtain directory/file parts of \"{0}\".\n{1}", filePattern, exc.Message);
			}
			// A pattern that ends in a separator leaves an empty name part, so there is nothing to
			// match.
			if (fileName == "")
				throw OpFailedExceptionCreator.Create(/*Message*/
					"File path does not contain file name part: \"{0}\".", filePattern);
			if (HPath.ContainsWildcardChar(dir))
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Wildcard characters in directory part of file path: \"{0}\".", filePattern);
			ProcessSourceFolder(dir.EmptyAsNull(), fileName);
		}

		/// <summary>
		/// Without a wildcard, the argument is one folder path. With one, the matching subfolders
		/// directly under the current directory (one level only) are each processed in
		/// case-insensitive name order.
		/// </summary>
		private static void ProcessSourceFolders(string subfolderPattern)
		{
			HArgChecking.VerifyNotNull(subfolderPattern);
			if (!HPath.ContainsWildcardChar(subfolderPattern))
			{
				ProcessSourceFolder(subfolderPattern);
				return;
			}
			DirectoryInfo[] subfoders;
			try
			{
				subfoders = new DirectoryInfo(Directory.GetCurrentDirectory()).GetDirectories(subfolderPattern);
			}
			catch (Exception exc)
			{
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Directory enumeration has failed for pattern \"{0}\".\n{1}", subfolderPattern, exc.Message);
			}
			Array.Sort(subfoders, (d1, d2) => ((IComparer<string>)CaseInsensitiveComparerStr.Instance).Compare(d1.Name, d2.Name)); // sorted as files are: only NTFS lists folders in name order
			foreach (DirectoryInfo subfoder in subfoders)
				ProcessSourceFolder(subfoder.Name);
		}

		/// <summary>
		/// Processes one folder. A null folder means the current directory with bare file names,
		/// and a null pattern means "*.sql"; empty strings are rejected, so null is the only way to
		/// ask for a default. Files whose names start with ';' are dropped, and the rest are sorted
		/// before OrderList decides the final order.
		/// </summary>
		private static void ProcessSourceFolder(string subfolderPath = null, string fileNamePattern = null)
		{
			if (subfolderPath == "")
				throw new ArgumentException("Subfolder path parameter must not be empty.", "subfolderPath");
			if (fileNamePattern == "")
				throw new ArgumentException("File name pattern parameter must not be empty.", "fileNamePattern");
			// Keeps the caller's value, possibly null, for OrderList and console output, because
			// subfolderPath is replaced with the current directory just below.
			string subfolderPathNull = subfolderPath;
			bool nonFlatFiles = subfolderPath != null;
			if (!nonFlatFiles)
				subfolderPath = Directory.GetCurrentDirectory();
			HOps.ReplaceNull(ref fileNamePattern, "*.sql");
			if (HPath.ContainsWildcardChar(subfolderPath))
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Wildcard characters in directory path: \"{0}\".", subfolderPath);
			FileNameHlp.VerifyFolderExists(subfolderPath);
			FileInfo[] fileInfos;
			try
			{
				fileInfos = new DirectoryInfo(subfolderPath).GetFiles(fileNamePattern);
			}
			catch (Exception exc)
			{
				throw OpFailedExceptionCreator.Create(/*Message*/
					"File enumeration of \"{0}\" has failed for subfolder \"{1}\".\n{2}", fileNamePattern, subfolderPath, exc.Message);
			}
			List<string> fileList = new List<string>();
			foreach (FileInfo fileInfo in fileInfos)
				if (!fileInfo.Name.StartsWith(";"))
					fileList.Add(fileInfo.Name);
			// Alphabetical order comes first, and OrderList.PrepareFileOrder then returns the
			// final order built from this sorted list.
			fileList.Sort(CaseInsensitiveComparerStr.Instance);
			var orderList = new OrderList(subfolderPathNull);
			string[] orderedFileNames = orderList.PrepareFileOrder(fileList);
			// A named folder is echoed once together with all its files, whereas for the current
			// directory each file is echoed on its own line in the loop.
			if (subfolderPathNull != null)
				PrintInputItem(subfolderPathNull, orderedFileNames);
			string filePath;
			foreach (string orderedFileName in orderedFileNames)
			{
				// Files in the current directory stay as bare relative names, while files in a
				// named folder are joined to its path; for example, "sub" and "a.sql" give
				// sub\a.sql on Windows.
				filePath = nonFlatFiles ? Path.Combine(subfolderPath, orderedFileName) : orderedFileName;
				if (subfolderPathNull == null)
					PrintInputItem(filePath);
				_Scripter_.ProcessSourceFile(filePath);
			}
		}

		private static void PrintInputItem(string filePath)
		{
			HArgChecking.VerifyNotNull(filePath);
			HConsole.PrintIntensive(filePath);
		}
		/// <summary>
		/// Prints a folder followed by its quoted file names separated by commas, for example: sub:
		/// "a.sql", "b.sql".
		/// </summary>
		private static void PrintInputItem([HOptional]string subfolderPath, IEnumerable<string> fileNames)
		{
			HArgChecking.VerifyNotNull(subfolderPath);
			HArgChecking.VerifyNotNulls(fileNames);
			var text = new StringBuilder(subfolderPath + ":");
			// Starts at -1 so the first name gets no leading comma.
			int counter = -1;
			foreach (string fileName in fileNames)
			{
				++counter;
				if (counter > 0)
					text.Append(/*Literal*/',');
				text.Append(/*Literal*/" \"" + fileName + /*Literal*/"\"");
			}
			HConsole.PrintIntensive(text.ToString());
		}
		
		/// <summary>
		/// Builds one new Scripter and feeds it the sources in a fixed order, then writes the
		/// output. Operation-failed errors are rewrapped as application failures, other exceptions
		/// pass through unchanged, and the Scripter reference is dropped in every case.
		/// </summary>
		private static void PerformConcatenation()
		{
			try
			{
				_Scripter_ = new Scripter();
				if (SettingsScriptPath != null)
					ProcessSingleSource(SettingsScriptPath);
				if (InitialScriptPath != null)
					ProcessSingleSource(InitialScriptPath);
				if (SubfolderSourcePattern != null)
					ProcessSourceFolders(SubfolderSourcePattern);
				if (ScriptSourcePattern != null)
					ProcessSourceFiles(ScriptSourcePattern);
				_Scripter_.CompleteOutput(OuputScriptPath);
			}
			catch (Exception exc)
			{
				if (exc is OperationFailedException)
					throw HAppFailureExceptionCreator.Create(exc);
				throw;
			}
			finally
			{
				_Scripter_ = null;
			}
		}

		/// <summary>
		/// Reads the options into the static fields and the GeneratedParams fields by reference.
		/// VerifyNames runs after every name has been requested, and AcceptGenFolderPath runs last,
		/// once the folder path is known. Operation-failed errors become application failures.
		/// </summary>
		private static void UseAdditionalParams()
		{
			try
			{
				AdditionalParams.ObtainFlag(/*Literal*/"InsertSetVarComments", ref _InsertSetVarComments_);
				AdditionalParams.ObtainFlag(/*Literal*/"UnfoldEnvironmentVars", ref _UnfoldEnvironmentVars_);
				AdditionalParams.ObtainFlag(/*Literal*/"ProcessDirectives", ref _ProcessDirectives_);
				AdditionalParams.ObtainFlag(/*Literal*/"OrderListErrorAsWarn", ref _OrderListErrorAsWarn_);
				AdditionalParams.ObtainFlag(/*Literal*/"AllowEmptyResult", ref _AllowEmptyResult_);
				AdditionalParams.ObtainFlag(/*Literal*/"DefaultInputEncodingUTF8", ref _DefaultInputEncodingUTF8_);
				AdditionalParams.ObtainFlag(/*Literal*/"CheckInputForANSI", ref _CheckInputForANSI_);
				AdditionalParams.ObtainFlag(/*Literal*/"OutputAsANSI", ref _OutputAsANSI_);
				AdditionalParams.ObtainStr(/*Literal*/"OutputFolderPath", ref _OutputFolderPath_);
				// The separator check runs only when ObtainStr returns true.
				if (AdditionalParams.ObtainStr(/*Literal*/"OutputFileName", ref _OutputFileName_))
					if (_OutputFileName_.IndexOf("\\") >= 0 || _OutputFileName_.IndexOf("/") >= 0)
						throw OpFailedExceptionCreator.Create(/*Message*/
							"Parameter \"{0}\" must not contain directory separators (\"\\\",\"/\").", /*Identifier*/"OutputFileName");
				AdditionalParams.ObtainFlag("Generated.GenerationOn", ref _GeneratedParams_._GenerationOn_);
				AdditionalParams.ObtainStr("Generated.FolderPath", ref _GeneratedParams_._FolderPath_);
				AdditionalParams.ObtainFlag("Generated.CleanAllSQL", ref _GeneratedParams_._CleanAllSQL_);
				AdditionalParams.ObtainFlag("Generated.OrderedWithCleanup", ref _GeneratedParams_._OrderedWithCleanup_);
				// Read into a local variable first, so an out-of-range value never reaches
				// GeneratedParams; only '0'-'9' and 'A'-'Z' are stored.
				char orderHeadingChar = '\0';
				if (AdditionalParams.ObtainChar("Generated.OrderHeadingChar", ref orderHeadingChar))
				{
					if (!orderHeadingChar.IsBetween('0', '9') && !orderHeadingChar.IsBetween('A', 'Z'))
						throw OpFailedExceptionCreator.Create(/*Message*/
							"Incorrect value for \"{0}\"-parameter (english capital letter or decimal digit was expected).", /*Literal*/GenParamFullNames.OrderHeadingChar);
					_GeneratedParams_._OrderHeadingChar_ = orderHeadingChar;
				}
				AdditionalParams.ObtainFlag("Generated.EmbedFileNamesToOrder", ref _GeneratedParams_._EmbedFileNamesToOrder_);
				AdditionalParams.ObtainFlag("Generated.RestoreDateIfSameContent", ref _GeneratedParams_._RestoreDateIfSameContent_);
				AdditionalParams.VerifyNames();
				AcceptGenFolderPath();
			}
			catch (OperationFailedException exc)
			{
				throw HAppFailureExceptionCreator.Create(exc);
			}
		}
		/// <summary>
		/// Converts the generated-output folder to a full path and rejects it when it equals the
		/// current directory, with or without a trailing slash or backslash. For example, with
		/// current directory C:\work, both "." and "C:\work\" are refused, while a subfolder such
		/// as "gen" is accepted. The full path is then stored back.
		/// </summary>
		private static void AcceptGenFolderPath()
		{
			string folderPath = GeneratedParams.FolderPath;
			if (folderPath == null)
				return;
			try
			{
				folderPath = Path.GetFullPath(folderPath);
			}
			catch (Exception exc)
			{
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Can not obtain full path for value of \"{0}\"-parameter.\n{1}", Mm_FolderPath(), exc.Message);
			}
			var cdPath = Directory.GetCurrentDirectory();
			if (folderPath.EqualsInvariant(cdPath, true) || folderPath.EqualsInvariant(cdPath + /*Literal*/@"\", true) || folderPath.EqualsInvariant(cdPath + /*Literal*/@"/", true))
				throw OpFailedExceptionCreator.Create(/*Message*/
					"Location specified by \"{0}\"-parameter must not coincid with current directory: \"{1}\".", Mm_FolderPath(), cdPath);
			_GeneratedParams_._FolderPath_ = folderPath;
		}
		
		/// <summary>
		/// With no arguments this prints help; otherwise exactly five arguments are required, and
		/// each is checked for surrounding white space before any value is stored.
		/// </summary>
		public static void Run(string[] args)
		{		
			int argNum = args.Length;
			if (argNum == 0)
			{
				PrintSyntax();
				return; // -->
			}
			if (argNum != 5)
				throw HAppFailureExceptionCreator.Create(/*Message*/
					"Incorrect number of command-line arguments.\nExactly {0} parameters are expected.\nLook syntax (SqlCatPP without args).", 5);
			// check command lines
			for (int argIdx = 0; argIdx < argNum; ++argIdx)
				CheckParameterNormality(args[argIdx], argIdx);
			// "-" and "" both become null here, so every later null check means the argument was
			// omitted.
			_SettingsScriptPath_ = Program.GetArgumentValue(args, Program.ParamIdx_SettingsScriptFile);
			_ScriptSourcePattern_ = Program.GetArgumentValue(args, Program.ParamIdx_ScriptSourcePattern);
			_InitialScriptPath_ = Program.GetArgumentValue(args, Program.ParamIdx_InitialScriptFile);
			_SubfolderSourcePattern_ = Program.GetArgumentValue(args, Program.ParamIdx_SubfolderSourcePattern);
			_OuputScriptPath_ = Program.GetArgumentValue(args, Program.ParamIdx_OuputScriptFile);
			// logic checks
			if (ScriptSourcePattern == null && SubfolderSourcePattern == null)
				throw HAppFailureExceptionCreator.Create(/*Message*/
					"Neither <ScriptSourcePattern>-parameter ({0}) nor <SubfolderSourcePattern>-parameter ({1}) was specified.",
						ArgumentNumDisplay(ParamIdx_ScriptSourcePattern),
						ArgumentNumDisplay(ParamIdx_SubfolderSourcePattern));
			string fileName = null;
			var sourcePatr = ScriptSourcePattern;
			try
			{
				fileName = Path.GetFileName(sourcePatr);
			}
			catch { }
			// Rejects an explicit ';'-prefixed script pattern such as ";old.sql" or ";*.sql",
			// because the help text marks such files as excluded from processing.
			if (sourcePatr != null && Path.GetFileName(sourcePatr).StartsWith(/*Literal*/";"))
				throw HAppFailureExceptionCreator.Create(
"Forbidden explicit specification of \";\"-prefixed (semicolon) file(s): \"{0}\",\n{2} in <ScriptSourcePattern>-parameter ({1}).",
					sourcePatr, ArgumentNumDisplay(ParamIdx_ScriptSourcePattern), /*Style*/DashChar);
			// The output path is the only argument that is always required.
			if (_OuputScriptPath_ == null)
				throw CreateParameterError(ParamIdx_OuputScriptFile, /*Message*/
					"<OutputScriptFile>-parameter is required.");
			// additional command line handling
			UseAdditionalParams();
			// main work
			PerformConcatenation();
			// Warnings are printed only after the concatenation succeeds; an exception above skips
			// them.
			foreach (string warning in _WarningList_)
				HConsole.PrintExpressive(warning);
			// The total line appears only when there are two or more warnings.
			if (WarningCount > 1)
				HConsole.PrintFaint("Totally warnings: {0} ({1})", WarningCount, OrderListFileName);
			// When a settings script was given, a count of 1 is rejected too, since that single
			// file is taken to be the settings script.
			if (!AllowEmptyResult)
			{
				if (TotallyScriptFiles == 0)
					throw new HAppFailureException("No source files where prepared for SQL-translation.");
				if (SettingsScriptPath != null && TotallyScriptFiles == 1)
					throw new HAppFailureException("No source files where prepared for SQL-translation (except settings script).");
			}
			// The total is printed only when more than one file was concatenated.
			if (TotallyScriptFiles > 1)
				HConsole.PrintFaint("Totally files concatenated: {0}", TotallyScriptFiles);
		}
		/// <summary>
		/// Returns null for an empty argument or a lone "-", and returns any other value as given.
		/// </summary>
		[HOptionalResult] private static string GetArgumentValue(string[] args, int paramIdx)
		{
			HArgChecking.VerifyNotNull(args);
			var r = args[paramIdx];
			return (r != /*Literal*/"-" ? r : "").EmptyAsNull();
		}
		/// <summary>
		/// Values with leading or trailing white space are rejected outright rather than trimmed.
		/// </summary>
		private static void CheckParameterNormality(string value, int paramIdx)
		{
			if (value.HasBoundaryWhiteSpace())
				throw CreateParameterError(paramIdx, /*Message*/"Parameter values must not have leading and/or trailing spaces.");
		}
	}
}
