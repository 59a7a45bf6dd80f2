/*
 * Converts shortcut files (`.lnk`) to a text form (`.lnk.txt`) and back, either for a single file
 * or for a whole folder tree named in the current directory. `Run` parses the switches and takes
 * the direction from the input name's extension and the mode from the object's attributes. It then
 * checks that the target is absent, builds the `HLnkConverter` and starts the error log. After
 * that it calls `ProcessFile` or `ProcessFolder`, erases temporary data and prints statistics.
 * Each file is first written under a temporary name, given attributes and then moved to its final
 * name; a folder is built under a `.TMP` sibling and renamed at the end. All of this shares static
 * state set by `Run` before any processing: direction, mode, names, counters and the open log
 * writer.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Text;
using System.Media;
using System.Diagnostics;
using System.Security;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Runtime.CompilerServices;

using CommonHelpers;
using CommonHelpers.Sys;
using Local = CommonHelpers.HLocal;
using _Optional = CommonHelpers.HOptionalAttribute;
using StrictResultAttribute = CommonHelpers.HStrictResultAttribute;
using HFileAdvApi = CommonHelpers.HFile;

namespace LnkConverter
{
/// <summary>
/// Everything here is static and set up by `Run`; apart from `Run`, `Escape` and the header and
/// footer printers, the members expect `Run` to have set the direction, mode, names and converter
/// first.
/// </summary>
internal static class Program
{
/// <summary>
/// Shortcut dereference checking in environment variables (&lt;txt-ref pattern: %...%&gt;).
/// </summary>
private static HLnkConverterTxtFlags _TxtFlags_;

/// <summary>
/// Transformer.
/// </summary>
private static HLnkConverter _LnkConverter_;

//
//

private static HConsole CON { get { return HConsole.StdConIO; } }

/// <summary>
/// Guards against use before `Run` has created the converter; `ProcessFile` relies on it, so
/// conversion can only start after `Run` reaches the converter construction step.
/// </summary>
private static HLnkConverter LnkConverter
{
get
{
    if (_LnkConverter_ == null) throw HInvOpExceptionCreator.InvalidStaticOperation;
    return _LnkConverter_;
}
}

/// <summary>
/// True when `Run` saw the `/CKV` switch and set the `CheckVariables` bit in `_TxtFlags_`.
/// </summary>
private static bool CheckEnviromnentVariables
{
get { return HFlags.Check(_TxtFlags_, HLnkConverterTxtFlags.CheckVariables); }
}

/// <summary>
/// True when `Run` saw the `/XDV` switch, with or without an argument.
/// </summary>
private static bool ExpandDollarVariables
{
get { return HFlags.Check(_TxtFlags_, HLnkConverterTxtFlags.ExpandDollarVariables); }
}

//
//

private const string SyntaxSwitchKey = "?";
/// <summary>
/// These keys are registered in `Run`; the leading `/` or `-` is handled by the command-line
/// parser, not by these constants.
/// </summary>
private const string CheckVariablesSwitchKey = "CKV";

/// <summary>
/// `/XDV` is registered with an optional argument, and this constant is the only value that
/// argument may take.
/// </summary>
private const string ExpandDollarVariablesSwitchKey = "XDV";
/// <summary>
/// When `/XDV` carries this value, `Run` also adds `UndefinedDollarVarsAsEmpty` to the text flags.
/// </summary>
private const string DVKeyArg_AllowEmptyValues = "AllowEmptyValues";

/**
<summary>Syntax switch <c>/?</c> specification flag.</summary>
*/
private static bool _IsSyntaxSwitchSpecified_ = false;

/// <summary>
/// Set in `Run`; `/?` is honoured only when it is the sole parameter, otherwise it causes a syntax
/// error.
/// </summary>
private static bool IsSyntaxSwitchSpecified { get { return _IsSyntaxSwitchSpecified_; } }

/// <summary>
/// Fixed names in the current directory; `ProcessFile` writes each conversion to one of these and
/// then moves it, so they are erased before every file and again at the start and end of `Run`.
/// </summary>
private const string TemporaryShortcutLnkFileName = "~shortcut_lnk.tmp";
/// <summary>
/// Used for the `LnkToTxt` direction, while the `.lnk` temporary name serves `TxtToLnk`.
/// </summary>
private const string TemporaryShortcutTxtFileName = "~shortcut_txt.tmp";

/// <summary>
/// Prototype used by the converter for program-file references; it has the same value as the folder
/// constant, so both lookups find the same file.
/// </summary>
private const string ExeDummyShortcutFileName = "LnkConverter.DummyShortcut.bin";

/// <summary>
/// Filled through the `out` argument of `GetDummyShortcutFilePath` in `Run`, and only for
/// `TxtToLnk`; otherwise it stays false.
/// </summary>
private static bool _ExeDummyShortcutFromCurrentDirUsage_ = false;

/// <summary>
/// Looked up separately from the exe constant even though the value is identical, so each setting
/// records its own location flag.
/// </summary>
private const string FolderDummyShortcutFileName = "LnkConverter.DummyShortcut.bin";

/// <summary>
/// Like the exe flag, this is set only when `Run` builds a `TxtToLnk` converter; `PrintInputInfo`
/// reads both flags.
/// </summary>
private static bool _FolderDummyShortcutFromCurrentDirUsage_ = false;

/**
<param name="fromCurrentDirUsage">&lt;see cref="true"/&gt; - dummy-file from current directory is used, &lt;see cref="false"/&gt; - from program module directory.</param>
*/
private static string GetDummyShortcutFilePath(string fileName, out bool fromCurrentDirUsage)
{
// A null name is rejected before any file system access.
HArgChecking.VerifyNotNull(fileName);

System.Exception error;

// The current directory is tried first, so a dummy file placed there overrides the one next to the
// program module.
string filePath = Path.Combine(Directory.GetCurrentDirectory(), fileName);

// `CheckExists` reports absence through `error`, not by throwing, so the `else` branch must tell
// "not found" apart from a real failure.
if (HFileAdvApi.CheckExists(AdducePath(filePath), out error))
{
fromCurrentDirUsage = true;

return filePath;
}
else
{
// Only a plain not-found falls through to the module directory; any other failure (for example
// access denied) stops the lookup.
if (!(error is FileNotFoundException)) throw CreateError_CantCheckDummyShortcutFile(filePath, error);

fromCurrentDirUsage = false;

// Fallback location, with `fromCurrentDirUsage` already set to false.
filePath = Path.Combine(HProgram.EntryModuleDirectory, fileName);

// Found next to the module: this path is returned and the flag stays false.
if (HFileAdvApi.CheckExists(AdducePath(filePath), out error)) return filePath;

// Absent in both places gives a "not found" failure naming the module path; any other check
// failure uses the generic message.
throw (error is FileNotFoundException ?
       HAppFailureExceptionCreator.Create(Local.TEXT("Reference dummy-file not found: \"{0}\" (program module directory).",
                                                     "Ссылочный файл-кукла не найден: \"{0}\" (директория программного модуля)."), PathForMessage(filePath)) :
       CreateError_CantCheckDummyShortcutFile(filePath, error));
}
}

/// <summary>
/// The message includes the full `ToString()` of the exception, not just its `Message`, so the
/// inner details reach the user.
/// </summary>
private static HAppFailureException CreateError_CantCheckDummyShortcutFile(string filePath, System.Exception error)
{
return HAppFailureExceptionCreator.Create(Local.TEXT("Can not check existance of reference dummy-file: \"{0}\".\n{1}", "Не удаётся проверить наличие ссылочного файла-куклы: \"{0}\".\n{1}"), PathForMessage(filePath), error.ToString());
}

private static bool ExeDummyShortcutFromCurrentDirUsage
{
get { return _ExeDummyShortcutFromCurrentDirUsage_; }
}

private static bool FolderDummyShortcutFromCurrentDirUsage
{
get { return _FolderDummyShortcutFromCurrentDirUsage_; }
}

//
//

public static void PrintLogoInformationHeader()
{
CON.PrintTitleHeader("{0} ({1}):", LnkConverter_Info.LTitle.ToUpper(), LnkConverter_Info.LCopyrightCON.ToUpper());

// `ReducedStartInfo` comes from the static constructor, so it is already set before this runs.
if (!ReducedStartInfo) CON.PrintFeaturedInscription(true, Local.TEXT("Version: {0}", "Версия: {0}"), LnkConverter_Info.VersionStringEx);
}

public static void PrintCompletionStatusFooter(bool? success)
{
// A three-state status: null prints `COMPLETED`, true prints `SUCCESS`, false prints `FAILURE`.
CON.PrintTitleFooter(true, "{0} {1} {2}", LnkConverter_Info.LSimpleTitle.ToUpper(), CON.LongDash,
                     (!success.HasValue ? Local.TEXT("COMPLETED", "ЗАВЕРШЕНО") :
                      success.Value ? Local.TEXT("SUCCESS", "УСПЕХ") : Local.TEXT("FAILURE", "НЕУДАЧА")));
}

private static void PrintSyntax()
{
// Each list passes a key array and a description array, and entries are matched by position, so
// the five forms line up with the five descriptions.
CON.PrintDashAlignedList
(true,
 Local.TEXT("Main syntax (without keys):", "Основной синтаксис (параметры без ключей):"),
 new[] {
 string.Format("LnkConverter <{0}>", Local.TEXT("File.lnk", "Файл.lnk")),
 string.Format("LnkConverter <{0}>", Local.TEXT("File.lnk.txt", "Файл.lnk.txt")),
 string.Format("LnkConverter <{0}>", Local.TEXT("Folder.LNK", "Папка.LNK")),
 string.Format("LnkConverter <{0}>", Local.TEXT("Folder.LNK.TXT", "Папка.LNK.TXT")),
 "LnkConverter" },
 new[] {
 Local.TEXT("transformation of file \".lnk\" to \".lnk.txt\"", "преобразование файла \".lnk\" to \".lnk.txt\""),
 Local.TEXT("transformation of file \".lnk.txt\" to \".lnk\"", "преобразование файла \".lnk.txt\" to \".lnk\""),
 Local.TEXT("transformation of files \"*.lnk\" to \"*.lnk.txt\"", "преобразование файлов \"*.lnk\" в \"*.lnk.txt\""),
 Local.TEXT("transformation of files \"*.lnk.txt\" to \"*.lnk\"", "преобразование файлов \"*.lnk.txt\" в \"*.lnk\""),
 Local.TEXT("output of utility call syntax", "вывод синтаксиса вызова утилиты") }
);

// Matches the check in `Run` that rejects any input whose file-name part differs from the whole
// argument.
CON.Print(true, ConsoleColor.Magenta, Local.TEXT("Input name of file/folder must not contain path.", "Входное имя файла/папки не должно содержать путь."));

// The keys are built from the same constants that `Run` registers, so the help text stays in step
// with the parser.
CON.PrintDashAlignedList
(true,
 Local.TEXT("Possible keys (/... or -...; case insensitive):", "Возможные ключи (/... либо -...; не чувствительно к регистру):"),
 new[] {
 "/" + CheckVariablesSwitchKey,
 "/" + ExpandDollarVariablesSwitchKey,
 "/" + SyntaxSwitchKey },
 new[] {
 Local.TEXT("check environment variables (txt-ref pattern: %...%)", "проверять переменные среды (txt-ссылки вида: %...%)"),
 Local.TEXT("unfold environment \"dollar\"-variables (txt-ref pattern: $(...))", "раскрывать \"доллар\"-переменные среды (txt-ссылки вида: $(...))"),
 Local.TEXT("utility systax output (same as without parameters)", "вывод синтаксиса утилиты (то же, что и без параметров)") }
);

// Documents the single option value accepted by `CheckSwitchKeySingleOptionValueEx` for `/XDV`.
CON.PrintDashAlignedList
(true,
 string.Format(Local.TEXT("Arguments-options for key /{0}:\"...\",... (case insensitive):", "Аргументы-опции для ключа /{0}:\"...\",... (не чувствительно к регистру):"), ExpandDollarVariablesSwitchKey),
 new[] { ":" + DVKeyArg_AllowEmptyValues },
 new[] { Local.TEXT("allow empty values (for undetermined variables)", "разрешить пустые значения (для неопределён. переменных)") }
);

CON.PrintFaint(true, Local.TEXT("Processing of file/folder (input/output/temporary data) is performed with respect to your location in file system (current directory of CMD-processor).", "Обработка файла/папки (входные/выходные/временные данные) ведётся относительно Вашего месторасположения в файловой системе (текущая директория процессора CMD)."));

// Of these variables, the static constructor reads `.ReducedStartInfo` and `.AvoidLongPaths`, each
// honoured only when exactly `"1"`.
CON.PrintDashAlignedList
(true,
 Local.TEXT("Additional \"weak options\" (environment variables like \"LnkConverter.*\"):", "Дополнительные \"тихие опции\" (переменные среды вида \"LnkConverter.*\"):"),
 new[] {
 ".OutputNormalWidth",
 ".SuppressUnicodeOutput",
 ".ReducedStartInfo",
 ".AvoidLongPaths" },
 new[] {
 Local.TEXT("normal width of text ouput", "нормальная ширина текстового вывода"),
 Local.TEXT("suppress unicode output: 1/0", "подавление вывода в юникод: 1/0"),
 Local.TEXT("not output version number and input info (file/folder): 1/0", "не выводить номер версии и входную информацию (файл/папка): 1/0"),
 Local.TEXT("avoid long file paths", "не применять длинные файловые пути") }
);

// Names the exe constant, which has the same value as the folder constant, so one file serves both
// roles.
CON.Print(true, Local.TEXT("Also, it is possible to place to current directory so-called dummy-file: \"{0}\".", "В текущем каталоге возможно, также, разместить так называемый файл-куклу: \"{0}\"."), ExeDummyShortcutFileName);
CON.Print(Local.TEXT("Dummy-file serves as binary prototype for generated program file fererences and folder references with explicit path.", "Файл-кукла служит бинарным прообразом для генерируемых ссылочных файлов программ и папок явного пути."));
CON.Print(Local.TEXT("(By default dummy-file from directory of executable program module is used.)", "(По умолчанию используется файл-кукла из директории исполняемого модуля программы.)"));
}

/// <summary>Output information about input data (target file/folder name, temporary name).</summary>
private static void PrintInputInfo(HConsole console)
{
// Tracks whether anything was printed, so the closing double splitter appears only after real
// output.
bool newLineExists = false;

// Takes the console as a parameter so the same block can go to the screen (from `Run`) and to the
// log header (from `StartErrorLog`).
if (!ReducedStartInfo)
{
newLineExists = true;

// Labels follow the mode, and `SourceName` and `TargetName` are paired with them in order.
console.PrintDashAlignedBulletedList
(true,
 ConversionMode == ConversionMode.SingleFile ?
 new[] { Local.TEXT("Source file", "Исходный файл"), Local.TEXT("Target file", "Целевой файл") } :
 new[] { Local.TEXT("Source folder", "Исходная папка"), Local.TEXT("Target folder", "Целевая папка") },
 new[] { SourceName, TargetName }
);

// In folder mode `TempName` equals the `.TMP` folder name that `ProcessFolder` builds.
console.PrintFaint(true, Local.TEXT("Name of {0}: \"{1}\"", "Имя {0}: \"{1}\""),
(ConversionMode == ConversionMode.SingleFile ?
 Local.TEXT("temporary file", "временного файла") :
 Local.TEXT("temporary folder", "временной папки")),
TempName
);
}

// Dummy-file notes apply only to `TxtToLnk`, the only direction in which `Run` looks up the dummy
// files; in the other direction both flags stay false.
if (ConvertDirection == ConvertDirection.TxtToLnk && (ExeDummyShortcutFromCurrentDirUsage || FolderDummyShortcutFromCurrentDirUsage))
{
newLineExists = true;

console.Print();

// When both lookups resolved to the current directory, one combined line replaces the two separate
// notes.
if (ExeDummyShortcutFromCurrentDirUsage && FolderDummyShortcutFromCurrentDirUsage)
console.PrintIntensive(Local.TEXT("Dummy-file from current folder will be used: \"{0}\" (for creation of program file and explicit path folder references).", "Будет использован файл-кукла из текущего каталога: \"{0}\" (для создания ссылок программ и папок явного пути)."), ExeDummyShortcutFileName);
else
{
if (ExeDummyShortcutFromCurrentDirUsage)
console.PrintExpressive(Local.TEXT("For creation of program file references, dummy-file from current folder will be used: \"{0}\".", "Для создания программных ссылок явного пути будет использован файл-кукла из текущего каталога: \"{0}\"."), ExeDummyShortcutFileName);

if (FolderDummyShortcutFromCurrentDirUsage)
console.PrintExpressive(Local.TEXT("For creation of explicit path folder references, dummy-file from current folder will be used: \"{0}\".", "Для создания ссылок папок явного пути будет использован файл-кукла из текущего каталога: \"{0}\"."), ExeDummyShortcutFileName);
}
}

// Runs when either the input info or a dummy-file note was printed.
if (newLineExists) console.PrintDoubleSplitter(true);}

/// <summary>
/// Every overload ends by throwing, so callers never continue after a call; the cast picks the
/// string overload over the exception one.
/// </summary>
private static void RaiseSyntaxError() { RaiseSyntaxError((string)null); }
private static void RaiseSyntaxError([_Optional] string message)
{
// A null message prints the generic complaint; otherwise the parse-error header is prefixed to the
// given text.
CON.PrintError(true, (message != null ? Local.TEXT("=== Error of command-line parameters parse: ===\n", "=== Ошибка разбора параметров командной строки: ===\n") + message : Local.TEXT("Incorrect specification of arguments and/or command line keys (look syntax).", "Неправильная спецификация аргументов и/или ключей командной строки (смотрите синтаксис).")));
CON.Print(Local.TEXT("For syntax lookup of \"{0}\"-utility use its call without parameters, or with key /{1}.", "Для просмотра синтаксиса утилиты \"{0}\" используйте вызов без параметров, либо с ключом /{1}."), "LnkConverter", SyntaxSwitchKey);

// The message is empty because the error has already been printed above.
throw new HAppFailureException(string.Empty);
}

/// <summary>
/// Both the format and the argument array must be non-null before formatting.
/// </summary>
private static void RaiseSyntaxError(string messageFmt, params object[] args)
{
HArgChecking.VerifyNotNulls(messageFmt, args);

RaiseSyntaxError(string.Format(messageFmt, args));
}

/// <summary>
/// Only the exception's `Message` is shown, not its type or stack.
/// </summary>
private static void RaiseSyntaxError(System.Exception error)
{
HArgChecking.VerifyNotNull(error);

RaiseSyntaxError(error.Message);
}

/// <summary>
/// Boolean form of the index lookup: true only when a known value matched.
/// </summary>
private static bool CheckSwitchKeySingleOptionValue(HCmdLineParameter parameter, params string[] expectedValues)
{
return CheckSwitchKeySingleOptionValueEx(parameter, expectedValues) >= 0;
}

/// <summary>
/// Returns the index of the matched expected value, or -1 when nothing was given to match; an
/// unknown value throws through `RaiseSyntaxError`.
/// </summary>
[StrictResult()]
private static int CheckSwitchKeySingleOptionValueEx(HCmdLineParameter parameter, params string[] expectedValues)
{
HArgChecking.VerifyNotNulls(parameter, expectedValues);
// The second call checks the individual entries of the array, not just the array itself.
HArgChecking.VerifyNotNulls(expectedValues);

// A key without an argument (plain `/XDV`) or an empty list of expected values yields -1, with no
// error.
if (!parameter.HasSwitchKeyArguments || expectedValues.Length == 0) return -1;

// Only the first argument is read.
string value = parameter[0]; // single argument/option

// For `/XDV:AllowEmptyValues` this finds index 0, so `Run` adds `UndefinedDollarVarsAsEmpty`.
int valueIndex = HString.ListIndexOf(true, value, expectedValues);

// No match is a syntax error; `RaiseSyntaxError` throws, so a negative index never reaches the
// return.
if (valueIndex < 0)
{
// With a single allowed value the message names it, for example `AllowEmptyValues` for `/XDV`.
if (expectedValues.Length == 1)
RaiseSyntaxError(parameter.ComposeWrongSwitchKeyArgumentsMessage(Local.TEXT("Unknown (unsupported) value: \"{0}\".\nThe only possible option value: \"{1}\".", "Неизвестное (неподдерживаемое) значение: \"{0}\".\nЕдинственно возможное значение опции: \"{1}\"."), value, expectedValues[0]));
else
RaiseSyntaxError(parameter.ComposeWrongSwitchKeyArgumentsMessage(Local.TEXT("Unknown (unsupported) option value: \"{0}\".\n", "Неизвестное (неподдерживаемое) значение опции: \"{0}\".\n"), value));
}

// At this point the value is always a valid index into `expectedValues`.
return valueIndex;
}

#region <<--== work with file path ==-->>

/**
<summary>Convert path to the type of operating file system API.</summary>
*/
private static string AdducePath(string path)
{
// Every file system call goes through this method; `_UseLongPaths_` is fixed in the static
// constructor.
HArgChecking.VerifyNotNull(path);

//

return (_UseLongPaths_ ? HPath.ToLong(path) : path);
}

/// <summary>
/// For messages, the long-name prefix that `AdducePath` may add is stripped again.
/// </summary>
private static string PathForMessage(string path) { return HPath.WithoutLongNamePrefix(path); }
/// <summary>
/// For console and log output, a path relative to the current directory is shown when possible.
/// </summary>
private static string PathForPrint(string path) { return HPath.GetRelativePathIfPossible(path, true); }

/// <summary>
/// Called only after `CheckExists` returned false; a plain not-found means "nothing to do" and is
/// ignored.
/// </summary>
private static void HandleCheckFileExistsError(string fileName, System.Exception error)
{
HArgChecking.VerifyNotNulls(fileName, error);

// Any other error becomes an `OperationFailedException` that carries the name and the error text.
if (!(error is FileNotFoundException))
throw OpFailedExceptionCreator.Create(Local.TEXT("Can not check file existance: \"{0}\".\n{1}", "Не удаётся проверить наличие файла: \"{0}\".\n{1}"), fileName, error.Message);
}

/// <summary>File can not exist, file must not exist, file must not exist for further operations continuation (in case of temporary file).</summary>
/// <exception cref="OperationFailedException">General error (can not check file object existance, can not remove file).</exception>
private static void EraseTemporaryShortcutFile(string fileName)
{
// Deletion is attempted only when the file exists, so a missing temporary file is not an error.
System.Exception fileNotExistsError;

// `AdducePath` is applied to both the check and the delete so that both use the same path form.
if (HFileAdvApi.CheckExists(AdducePath(fileName), out fileNotExistsError))
{
try { File.Delete(AdducePath(fileName)); }
catch (System.Exception deleteError)
{
// Delete failures are rewrapped with the unconverted name for display.
throw OpFailedExceptionCreator.Create(Local.TEXT("Can not remove temporary file: \"{0}\".\n{1}", "Не удаётся удалить временный файл: \"{0}\".\n{1}"), fileName, deleteError.Message);
}
}
else // could not check existance
HandleCheckFileExistsError(fileName, fileNotExistsError);
}

#endregion

/// <exception cref="HAppFailureException">Conversion failure.</exception>
private static void AppEraseTemporaryShortcutFile(string fileName)
{
// Used during the final cleanup in `Run`, where an `OperationFailedException` must become an
// application failure.
try { EraseTemporaryShortcutFile(fileName); }
catch (OperationFailedException error)
{
// The new message prefixes the erase error with the temporary file name.
throw HAppFailureExceptionCreator.Create(Local.TEXT("Error of temporary reference file removal: \"{0}\".\n{1}", "Ошибка удаления временного ссылочного файла: \"{0}\".\n{1}"), fileName, error.Message);
}
}

/// <summary>
/// Right-aligns counts to width 5 for the statistics tables; for example, 42 becomes `"   42"`,
/// while wider numbers are not cut.
/// </summary>
private static string LeftPaddedIntegerForPrint(int value)
{
return value.ToString().PadLeft(5);
}

//
//

private static ConvertDirection _ConvertDirection_;

/// <summary>
/// Set once in `Run` from the input extension: `.lnk` gives `LnkToTxt`, `.lnk.txt` gives
/// `TxtToLnk`.
/// </summary>
private static ConvertDirection ConvertDirection { get { return _ConvertDirection_; } }

//

private static string _SourceName_;
/// <summary>
/// For example, `Folder.LNK` gives `Folder.LNK.TXT`.
/// </summary>
private static string _TargetName_;
/// <summary>
/// This is the target name plus `.tmp`, or `.TMP` in folder mode.
/// </summary>
private static string _TempName_;

private static string SourceName { get { return _SourceName_; } }
private static string TargetName { get { return _TargetName_; } }
private static string TempName { get { return _TempName_; } }

/// <summary>
/// `SingleFile` or `EntireFolder`, chosen in `Run` by the directory attribute of the input.
/// </summary>
private static ConversionMode _ConversionMode_;

private static ConversionMode ConversionMode { get { return _ConversionMode_; } }

/// <summary>
/// Each `ProcessFile` call that returns increments `Passed` and exactly one of `Succeeded` or
/// `Failed`, so a shortcut that fails in folder mode and is then copied as `.unsuccess` counts
/// twice in `Passed`.
/// </summary>
private static int _FilesPassed_;
private static int _FilesSucceeded_;
private static int _FilesFailed_;

private static int FilesPassed { get { return _FilesPassed_; } }
private static int FilesSucceeded { get { return _FilesSucceeded_; } }
private static int FilesFailed { get { return _FilesFailed_; } }

/// <summary>
/// Cleared by `ProcessFile` before each conversion; if it is non-empty afterwards, its contents
/// become one warnings record for that file.
/// </summary>
private static List<string> _ConversionWarningMessages_;

/// <summary>
/// Runs before any member is used, so the environment options are fixed for the whole run.
/// </summary>
static Program()
{
// Only the exact string `"1"` enables an option; an unset or any other value leaves it off.
ReducedStartInfo = (Environment.GetEnvironmentVariable("LnkConverter.ReducedStartInfo") == "1");
AvoidLongPaths = (Environment.GetEnvironmentVariable("LnkConverter.AvoidLongPaths") == "1");

_ConversionWarningMessages_ = new List<string>();
// Long paths are used only when not avoided and when `HOperatingSystem.IsWindows81orLater` is
// true.
_UseLongPaths_ = (!AvoidLongPaths && HOperatingSystem.IsWindows81orLater);
}

private static List<string> ConversionWarningMessages { get { return _ConversionWarningMessages_; } }

#region <<-- FEATURE: error log (string first, not compact) -->>

/// <summary>
/// These three fields are `readonly` and are assigned only in the static constructor.
/// </summary>
private static readonly bool ReducedStartInfo;

private static readonly bool AvoidLongPaths;

private static readonly bool _UseLongPaths_;

//

private static string ErrorLogFileName { get { return "LnkConverter.ErrorLog.txt"; } }
/// <summary>
/// The log is written under this name and moved to `ErrorLogFileName` when it is closed by
/// `EndErrorLog`, `EscapeErrorLog` or `PrepareLogOperationError`.
/// </summary>
private static string ErrorLogTempFileName { get { return ErrorLogFileName + ".tmp"; } }

/// <summary>
/// A non-null writer is what `IsErrorLogOpen` means; closing paths swap it to null first.
/// </summary>
private static StreamWriter _ErrorLogWriter_;

private static bool IsErrorLogOpen { get { return (_ErrorLogWriter_ != null); } }

/// <summary>
/// This console wraps the writer, and all log output goes through its formatted print methods.
/// </summary>
private static HConsole _ErrorLogWriterConsole_;

/// <summary>
/// These counters are reset in `StartErrorLog` and read by `EndErrorLog` and `Run`.
/// </summary>
private static int _ErrorLogRecordCount_;
private static int _ErrorLogErrorCount_;
private static int _ErrorLogWarningCount_;

private static int ErrorLogRecordCount { get { return _ErrorLogRecordCount_; } }
private static int ErrorLogErrorCount { get { return _ErrorLogErrorCount_; } }
private static int ErrorLogWarningCount { get { return _ErrorLogWarningCount_; } }

/// <exception cref="OperationFailedException">General failure.</exception>
private static void EraseErrorLog()
{
// Same pattern as `EraseTemporaryShortcutFile` but for the final log name; `Run` calls it before
// starting a log and again when a finished log has no records.
System.Exception fileNotExistsError;

// The `.tmp` log name is not checked here; only the final name is removed.
if (HFileAdvApi.CheckExists(AdducePath(ErrorLogFileName), out fileNotExistsError))
{
try { File.Delete(AdducePath(ErrorLogFileName)); }
catch (System.Exception deleteError)
{
throw OpFailedExceptionCreator.Create(Local.TEXT("Can not remove error log file: \"{0}\".\n{1}", "Не удаётся удалить файл протокола ошибок: \"{0}\".\n{1}"), ErrorLogFileName, deleteError.Message);
}
}
else // could not check existance
HandleCheckFileExistsError(ErrorLogFileName, fileNotExistsError);
}

/// <param name="sourceFile"> &lt;see cref="null"/&gt; - error that not allows further file processing.</param>
private static void AddErrorLogErrorRecord([_Optional] string sourceFile, string message)
{
// An error record always carries exactly one message, which `AddErrorLogRecord` enforces.
AddErrorLogRecord(true, sourceFile, new[] { message });
}

/// <summary>Record about errors, preventing continuation processing of another files.</summary>
/// <param name="sourceFile"> &lt;see cref="null"/&gt; - error that not allows further file processing.</param>
private static void AddErrorLogErrorRecord([_Optional] string sourceFile, string messageFmt, params object[] parameters)
{
// Formats first, so `messageFmt` must match `parameters`.
AddErrorLogErrorRecord(sourceFile, string.Format(messageFmt, parameters));
}

/// <param name="sourceFile">Convertable file name.</param>
/// <param name="messages">Warning messages (multiline set). Its length is greater than 0.</param>
private static void AddErrorLogWarningsRecord([_Optional] string sourceFile, string[] messages)
{
// `sourceFile` must be non-null for warnings, or `AddErrorLogRecord` throws `ArgumentException`.
AddErrorLogRecord(false, sourceFile, messages);
}

/// <param name="sourceFile">&lt;see cref="null"/&gt; - error that not allows further file processing (only for <paramref name="error"/>).</param>
/// <param name="messages">Single error message, or one or more warning messages.</param>
/// <exception cref="ArgumentException"><paramref name="messages"/> is empty, or <paramref name="error"/> with not a single message, or warnings without <paramref name="sourceFile"/>.</exception>
private static void AddErrorLogRecord(bool error, [_Optional] string sourceFile, string[] messages)
{
// Validation rules: an empty set, an error with other than one message, or warnings without a file
// all throw `ArgumentException`.
HArgChecking.VerifyNotNulls(messages);

if (messages.Length == 0 || (error && messages.Length != 1) || (!error && sourceFile == null))
throw new ArgumentException();

// The log is opened on the first record if it is not already open.
if (!IsErrorLogOpen) StartErrorLog();

// Counts rise before writing, so a record whose write then fails is still counted; `checked` turns
// an overflow into an exception.
_ErrorLogRecordCount_ = checked(_ErrorLogRecordCount_ + 1);
if (error)
_ErrorLogErrorCount_ = checked(_ErrorLogErrorCount_ + 1);
else
_ErrorLogWarningCount_ = checked(_ErrorLogWarningCount_ + 1);

try
{
// Records are numbered by the running total, so the third record starts with `3)`.
if (sourceFile != null)
_ErrorLogWriterConsole_.PrintIntensive(true, Local.TEXT("{0}) [File processing: \"{1}\"] >>", "{0}) [Обработка файла: \"{1}\"] >>"), _ErrorLogRecordCount_, PathForPrint(sourceFile));
else
_ErrorLogWriterConsole_.PrintIntensive(true, Local.TEXT("{0}) Error, which not allows to perform further file conversion: >>", "{0}) Ошибка, не позволяющая вести дальнеюшую конвертацию файлов: >>"), _ErrorLogRecordCount_);

// An error prints its single message; one warning gets a `Warning:` prefix; several are numbered
// from 1 under a heading.
if (error)
_ErrorLogWriterConsole_.PrintError(messages[0]);
else if (messages.Length == 1)
{
_ErrorLogWriterConsole_.OutputIntensive(Local.TEXT("Warning:", "Предупреждение: "));
_ErrorLogWriterConsole_.PrintWarning(messages[0]);
}
else
{
_ErrorLogWriterConsole_.PrintIntensive(Local.TEXT("=== Warnings: ===", "=== Предупреждения: ==="));

for (int m = 0; m < messages.Length; ++m)
{
_ErrorLogWriterConsole_.OutputIntensive(">> {0}: ", checked(m + 1));
_ErrorLogWriterConsole_.PrintWarning(messages[m]);
}
}

// A null source marks a fatal error, so the log also states that conversion was interrupted.
if (sourceFile == null)
_ErrorLogWriterConsole_.PrintError(Local.TEXT("(Reference file conversion was interrupted.)", "(Конвертация ссылочных файлов прервана.)"));
}
catch (System.Exception error2) { throw PrepareLogOperationError(Local.TEXT("Can not write to file: \"{0}\".\n{1}", "Не удаётся писать в файл: \"{0}\".\n{1}"), ErrorLogTempFileName, error2.Message); }
}

/// <exception cref="InvalidOperationException">Opened log.</exception>
/// <exception cref="ErrorLogException">Log access (initiation) failure.</exception>
private static void StartErrorLog()
{
// Starting twice is a usage error, not a log failure.
if (IsErrorLogOpen) throw new InvalidOperationException(Local.TEXT("Error log was already started.", "Журнал ошибок уже начат."));

// Counters restart with each new log.
_ErrorLogRecordCount_ = _ErrorLogErrorCount_ = _ErrorLogWarningCount_ = 0;

//

StreamWriter output = null;

// File opening

try { output = new StreamWriter(AdducePath(ErrorLogTempFileName), false, new UTF8Encoding(true)); }
catch (System.Exception error) { throw PrepareLogOperationError(Local.TEXT("Can not create file: \"{0}\".\n{1}", "Не удаётся создать файл: \"{0}\".\n{1}"), ErrorLogTempFileName, error.Message); }

// The writer is assigned to `_ErrorLogWriter_` only after the header succeeds, so the log counts
// as open only once the header is written.
_ErrorLogWriterConsole_ = new HConsole(output);

// Header writing and related processes

try
{
// A single timestamp is used so that the date and time in the header agree.
DateTime localTime = DateTime.Now;

_ErrorLogWriterConsole_.PrintHeader(Local.TEXT("CONVERSION ERROR LOG (AT {0} {1} {2}):", "ЖУРНАЛ ОШИБОК КОНВЕРТАЦИИ (ОТ {0} {1} {2}):"), localTime.ToLongDateString().ToUpper(), CON.LongDash, localTime.ToLongTimeString());

// The log begins with the same input description that was shown on the console.
PrintInputInfo(_ErrorLogWriterConsole_);
}
catch (System.Exception error)
{
// The close result is ignored, so the header error below is the one reported.
try { output.Close(); }
catch { }

// The writer was never stored, so `PrepareLogOperationError` finds no open log to move.
throw PrepareLogOperationError(error);
}

//

_ErrorLogWriter_ = output;
}

/// <exception cref="ErrorLogException">Log output/close failure.</exception>
private static void EndErrorLog()
{
// Safe to call when no log is open; it then does nothing.
if (!IsErrorLogOpen) return;

// The writer and console are detached first, so the log counts as closed from here on even if the
// footer or close fails.
StreamWriter output = HOps.Exchange(ref _ErrorLogWriter_, null);
HConsole console = HOps.Exchange(ref _ErrorLogWriterConsole_, null);

// Footer logging and related processes

try
{
// The footer holds a splitter, the three right-aligned counts and the end banner.
console.PrintSplitter(true);

console.PrintAlignedList
(true,
 new[] { Local.TEXT("Errors", "Ошибок"), Local.TEXT("Warnings", "Предупреждений"), Local.TEXT("Total records", "Всего записей") },
 new[] { LeftPaddedIntegerForPrint(ErrorLogErrorCount), LeftPaddedIntegerForPrint(ErrorLogWarningCount), LeftPaddedIntegerForPrint(ErrorLogRecordCount) }
);

console.PrintFooter(true, Local.TEXT("END OF CONVERSION ERROR LOG", "КОНЕЦ ЖУРНАЛА ОШИБОК КОНВЕРТАЦИИ"));
}
catch (Exception error)
{
EscapeErrorLog();

throw PrepareLogOperationError(error);
}

// File closing

try { output.Close(); }
catch (System.Exception error) { throw PrepareLogOperationError(Local.TEXT("Can not close file: \"{0}\".\n{1}", "Не удаётся закрыть файл: \"{0}\".\n{1}"), ErrorLogTempFileName, error.Message); }

// Main file name setting (commit)

try { HFileAdvApi.Move(AdducePath(ErrorLogTempFileName), AdducePath(ErrorLogFileName)); }
catch (System.Exception error)
{
// If the rename fails, the temporary log is deleted (ignoring errors) before reporting.
try { File.Delete(AdducePath(ErrorLogTempFileName)); }
catch { }

throw PrepareLogOperationError(Local.TEXT("Can not rename file: \"{0}\" to \"{1}\".\n{2}", "Не удаётся переименовать файл: \"{0}\" в \"{1}\".\n{2}"), ErrorLogTempFileName, ErrorLogFileName, error.Message);
}
}

/// <summary>Closes current opened log file (if any) and then builds &lt;see cref="ErrorLogException"/&gt;.</summary>
private static ErrorLogException PrepareLogOperationError(string message)
{
// When a log is open, it is detached, closed and moved to the final name on a best-effort basis,
// so a partial log stays readable.
if (IsErrorLogOpen)
{
StreamWriter output = HOps.Exchange(ref _ErrorLogWriter_, null);
_ErrorLogWriterConsole_ = null;

try { output.Close(); HFileAdvApi.Move(AdducePath(ErrorLogTempFileName), AdducePath(ErrorLogFileName)); }
catch { }
}

// The exception is only returned; the caller throws it.
return new ErrorLogException(message);
}

/// <summary>Closes current opened log file (if any) and then builds &lt;see cref="ErrorLogException"/&gt;.</summary>
private static ErrorLogException PrepareLogOperationError(string messageFmt, params object[] parameters)
{
// Formats, then follows the same close-and-move path.
return PrepareLogOperationError(string.Format(messageFmt, parameters));
}

/// <summary>Closes current opened log file (if any) and then builds &lt;see cref="ErrorLogException"/&gt;.</summary>
private static ErrorLogException PrepareLogOperationError(System.Exception e)
{
// Only the exception's `Message` is carried over.
return PrepareLogOperationError(e.Message);
}

/// <summary>For hardly critical another way termination break.</summary>
/// <remarks>Use exceptional cases when <see cref="EndErrorLog"/> is impossible.</remarks>
private static void EscapeErrorLog()
{
// Does nothing when no log is open; all errors are swallowed because this is a last-resort path.
if (!IsErrorLogOpen) return;

StreamWriter output = HOps.Exchange(ref _ErrorLogWriter_, null);
_ErrorLogWriterConsole_ = null;

// Close and move share one `try`, so a close failure also skips the move.
try { output.Close(); HFileAdvApi.Move(AdducePath(ErrorLogTempFileName), AdducePath(ErrorLogFileName)); }
catch { }
}

/// <summary>
/// A public wrapper so that code outside this class can run the same best-effort log close.
/// </summary>
public static void Escape()
{
EscapeErrorLog();
}

#endregion

/// <summary>
/// Convert mode; the three-argument form with true copies the file instead.
/// </summary>
private static bool ProcessFile(string sourceFile, string targetFile) { return ProcessFile(sourceFile, targetFile, false); }
private static bool ProcessFile(string sourceFile, string targetFile, bool copyInsteadOfConvert)
{
// This stays false unless every step through the final move succeeds.
bool success = false;

string targetFileTMP;

// The temporary name depends only on the direction, so folder mode reuses one temporary file for
// every file.
switch (ConvertDirection)
{
case ConvertDirection.LnkToTxt: targetFileTMP = TemporaryShortcutTxtFileName; break;
case ConvertDirection.TxtToLnk: targetFileTMP = TemporaryShortcutLnkFileName; break;
default: throw HAssertionFailure.DEAD_BRANCH();
}

// Single-file mode prints source and target; folder mode prints the source and marks copies.
switch (ConversionMode)
{
case ConversionMode.SingleFile: CON.PrintOperation(true, Local.TEXT("Conversion: \"{0}\" >> \"{1}\"", "Конвертация: \"{0}\" >> \"{1}\""), PathForPrint(sourceFile), PathForPrint(targetFile)); break;
case ConversionMode.EntireFolder: CON.PrintOperation(Local.TEXT("Processing: \"{0}\"{1}", "Обработка: \"{0}\"{1}"), PathForPrint(sourceFile), (copyInsteadOfConvert ? Local.TEXT(" (copying)", " (копирование)") : "")); break;
default: throw HAssertionFailure.DEAD_BRANCH();
}

FileAttributes sourceFileAttributes;

try
{
try
{
// A leftover temporary file from an earlier step or run is removed before writing.
EraseTemporaryShortcutFile(targetFileTMP);



// Copy mode is used for files in folder mode that are not converted; the source attributes are
// applied below unchanged.
if (copyInsteadOfConvert)  // AppCommonNotes: Not only copy but also set attributes to target file copy (Attention!)
{
try { File.Copy(AdducePath(sourceFile), AdducePath(targetFileTMP)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not copy file \"{0}\" to \"{1}\".\n{2}", "Не удаётся скопировать файл \"{0}\" в \"{1}\".\n{2}"), PathForMessage(sourceFile), PathForMessage(targetFileTMP), error.Message); }
}
else
{
// Clearing the list here keeps warnings from a previous file out of this file's record.
ConversionWarningMessages.Clear();

// LnkConverter directly performs read from source and write to target.
try
{
// The converter reads the source and writes the temporary file; failures come back as
// `OperationFailedException` and are rewrapped with the source and final target names.
OpFailedExceptionTranslator.Do(delegate {
switch (ConvertDirection)
{
case ConvertDirection.LnkToTxt: LnkConverter.ConvertLnkToTxt(sourceFile, targetFileTMP); break;
case ConvertDirection.TxtToLnk: LnkConverter.ConvertTxtToLnk(sourceFile, targetFileTMP); break;
}
});
}
catch (OperationFailedException error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Error during conversion of file \"{0}\" to \"{1}\".\n{2}", "Ошибка при конвертации файла \"{0}\" в \"{1}\".\n{2}"), PathForMessage(sourceFile), PathForMessage(targetFile), error.Message); }

// Warnings do not stop the file; they are logged and processing continues to the attribute step.
if (ConversionWarningMessages.Count > 0) AddErrorLogWarningsRecord(sourceFile, ConversionWarningMessages.ToArray());
}
}
catch (OperationFailedException error)
{
// A partial temporary file is deleted, ignoring errors, before the failure propagates to the outer
// handler.
try { File.Delete(AdducePath(targetFileTMP)); }
catch { }

// Rethrown as a new `OperationFailedException` so that the outer handler below logs it.
throw OpFailedExceptionCreator.Create(error);
}

// AppCommonNotes: The order: Source attributes, change attributes of target file (there is no subsequent change of content)
try { sourceFileAttributes = File.GetAttributes(AdducePath(sourceFile)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not obtain file attributes: \"{0}\".\n{1}", "Не удаётся получить атрибуты файла: \"{0}\".\n{1}"), PathForMessage(sourceFile), error.Message); }
//
if (!copyInsteadOfConvert)
switch (ConvertDirection)
{
// A text copy never keeps `ReadOnly`, while a created `.lnk` always gets it; for example, a
// `ReadOnly`+`Archive` `.lnk` yields an `Archive`-only `.lnk.txt`.
case ConvertDirection.LnkToTxt: sourceFileAttributes &= ~FileAttributes.ReadOnly; break;
case ConvertDirection.TxtToLnk: sourceFileAttributes |= FileAttributes.ReadOnly; break;
}
//
try { File.SetAttributes(AdducePath(targetFileTMP), sourceFileAttributes); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not set file attributes: \"{0}\".\n{1}", "Не удаётся установить атрибуты файла: \"{0}\".\n{1}"), PathForMessage(targetFileTMP), error.Message); }

// Moving the temporary file is the last step, so the target name appears only once its content and
// attributes are final.
try { HFileAdvApi.Move(AdducePath(targetFileTMP), AdducePath(targetFile)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not rename file \"{0}\" to \"{1}\".\n{2}", "Не удаётся переименовать файл \"{0}\" в \"{1}\".\n{2}"), PathForMessage(targetFileTMP), PathForMessage(targetFile), error.Message); }

// `checked` makes a counter overflow throw instead of wrapping.
_FilesSucceeded_ = checked(_FilesSucceeded_ + 1);
success = true;
}
catch (OperationFailedException error)
{
// The failure is printed, logged against this file and counted; the method then returns false
// instead of throwing.
CON.PrintError(error.Message);
AddErrorLogErrorRecord(sourceFile, error.Message);
_FilesFailed_ = checked(_FilesFailed_ + 1);
}

// Reached both after success and after a handled failure.
_FilesPassed_ = checked(_FilesPassed_ + 1);

return success;
}

/// <summary>
/// Works in a sibling folder; for example, target `Folder.LNK.TXT` is built as `Folder.LNK.TXT.TMP`
/// and renamed only after the whole tree is done.
/// </summary>
private static void ProcessFolder(string sourceDir, string targetDir)
{
string resultDir = targetDir + ".TMP";

CON.Print();

// False, not null, marks the top-level call; `DoProcessFolder` turns it true once it has created
// the temporary folder, and nested calls pass null.
bool? destFolderCreationFlag = false;

try
{
// AppCommonNotes: MUST be on outer level, not in deeper level of DoProcessFolder

System.Exception folderNotExistsError;

// A leftover temporary folder is removed first, including read-only contents.
if (HDirectory.CheckExists(AdducePath(resultDir), out folderNotExistsError))
{
CON.PrintOperation(Local.TEXT("Removing temporary folder: \"{0}\"", "Удаление временной папки: \"{0}\""), PathForPrint(resultDir));

try { HDirectory.DeleteReadonlyTree(AdducePath(resultDir)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not remove directory: \"{0}\".\n{1}", "Не удаётся удалить директорию: \"{0}\".\n{1}"), PathForMessage(resultDir), error.Message); }
}
else // could not check existance
{
// Only a plain not-found is acceptable here; any other check failure aborts the folder.
if (!(folderNotExistsError is FileNotFoundException)) throw new OperationFailedException(HException.GetErrorMessage(folderNotExistsError));
}

//

DoProcessFolder(sourceDir, resultDir, ref destFolderCreationFlag);
// After a complete build the flag is reset, so a failing rename below does not delete the finished
// temporary folder.
destFolderCreationFlag = false; // Protection from deleting in catch block

CON.PrintOperation(Local.TEXT("Renaming folder: \"{0}\" >> \"{1}\"", "Переименование папки: \"{0}\" >> \"{1}\""), PathForPrint(resultDir), PathForPrint(targetDir));

// The final name appears only through this rename.
try { HDirectory.Move(AdducePath(resultDir), AdducePath(targetDir)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not rename directory: \"{0}\" >> \"{1}\".\n{2}", "Не удаётся переименовать директорию: \"{0}\" >> \"{1}\".\n{2}"), PathForMessage(resultDir), PathForMessage(targetDir), error.Message); }
}
catch (OperationFailedException error)
{
CON.PrintError(error.Message);
// A null source makes this a fatal record, which adds the interruption line; failures of
// individual files were already handled inside `ProcessFile`.
AddErrorLogErrorRecord(null, error.Message); // null - like load error and further processing is impossible

// The temporary folder is deleted only if this run created it; a failure before creation leaves
// nothing to remove.
if (destFolderCreationFlag.Value)
{
CON.PrintOperation(Local.TEXT("Removing temporary folder: \"{0}\"", "Удаление временной папки: \"{0}\""), PathForPrint(resultDir));

// A failed cleanup is only printed, so the original error stays the one logged.
try { HDirectory.DeleteReadonlyTree(AdducePath(resultDir)); }
catch (System.Exception error2) { CON.PrintError(Local.TEXT("Can not remove directory: \"{0}\".\n{1}", "Не удаётся удалить директорию: \"{0}\".\n{1}"), PathForMessage(resultDir), error2.Message); }
}
}
}

/// <summary>
/// Recursively recreates `sourceDir` as `targetDir`: it reads attributes, creates the folder,
/// applies the attributes, then handles subfolders before files; any directory-level failure aborts
/// the whole recursion.
/// </summary>
private static void DoProcessFolder(string sourceDir, string targetDir, [_Optional] ref bool? folderCreationFlag)
{
// AppCommonNotes: attributes of source must be obtained first
FileAttributes sourceAttributes;

// The source attributes are read before anything is created.
try { sourceAttributes = File.GetAttributes(AdducePath(sourceDir)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not obtain directory attributes: \"{0}\".\n{1}", "Не удаётся получить атрибуты директории: \"{0}\".\n{1}"), sourceDir, error.Message); }

//

if (folderCreationFlag.HasValue)
CON.PrintOperation(Local.TEXT("Creating temporary folder: \"{0}\"", "Создание временной папки: \"{0}\""), PathForPrint(targetDir));
else
CON.PrintFaint("{0}:", PathForPrint(sourceDir));

//

try { Directory.CreateDirectory(AdducePath(targetDir)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not create directory: \"{0}\".\n{1}", "Не удаётся создать директорию: \"{0}\".\n{1}"), PathForMessage(targetDir), error.Message); }

// Only the top-level call sets the flag, through ref, so ProcessFolder removes the temporary folder
// if a later step fails; a null flag (nested call) stays null.
if (folderCreationFlag.HasValue) folderCreationFlag = true; // (True - folder destination directory was created by called instance of DoProcessFolder)

// The new folder gets the source folder's attributes as read above.
try { File.SetAttributes(AdducePath(targetDir), sourceAttributes); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not set attributes to directory: \"{0}\".\n{1}", "Не удаётся установить атрибуты на директории: \"{0}\".\n{1}"), PathForMessage(targetDir), error.Message); }

//

// subfolders copying

string[] subfolderVirtualPaths;

// Subfolders are listed (and later processed) before the files of this folder.
try { subfolderVirtualPaths = Directory.GetDirectories(AdducePath(sourceDir)); }
catch (System.Exception error) { CON.PrintOperation(Local.TEXT("Querying subfolder list", "Запрос списка подпапок")); throw OpFailedExceptionCreator.Create(Local.TEXT("Can not obtain subfolder list for \"{0}\".\n{1}", "Не удаётся получить список вложенных папок для \"{0}\".\n{1}"), PathForMessage(sourceDir), error.Message); }

// Recursion reproduces the tree; each subfolder keeps its name under the target.
foreach (string virtualPath in subfolderVirtualPaths)
{
string fileName = Path.GetFileName(virtualPath);
// A null flag tells the nested call it is not the top level, so it prints the source path instead
// of the temporary-folder line.
bool? nestedFolderCreationFlag = null;
DoProcessFolder(virtualPath, Path.Combine(targetDir, fileName), ref nestedFolderCreationFlag);
}

//

// file contents processing

string[] virtualPaths;

// Files are listed after all subfolders have been handled.
try { virtualPaths = Directory.GetFiles(AdducePath(sourceDir)); }
catch (System.Exception error) { throw OpFailedExceptionCreator.Create(Local.TEXT("Can not obtain file list for folder: \"{0}\".\n{1}", "Не удаётся получить список файлов для папки: \"{0}\".\n{1}"), PathForMessage(sourceDir), error.Message); }

// Files are sorted ignoring case, so console and log entries follow name order.
Array.Sort(virtualPaths, new CaseInsensitiveComparer());

foreach (string virtualPath in virtualPaths)
{
string fileName = Path.GetFileName(virtualPath);

string fileExtension = Path.GetExtension(fileName);

// In `LnkToTxt`, `a.lnk` becomes `a.lnk.txt`; if that fails, the original is copied as
// `a.lnk.unsuccess`, and other files are copied unchanged.
switch (ConvertDirection)
{
case ConvertDirection.LnkToTxt:
if (fileExtension.ToLower() == ".lnk")
{
if (ProcessFile(virtualPath, Path.Combine(targetDir, fileName + ".txt"))) continue;
fileName = fileName + ".unsuccess";
}
break;
// In `TxtToLnk`, `a.lnk.txt` becomes `a.lnk` with no copy on failure, `a.lnk.unsuccess` is copied
// back as `a.lnk`, and other files are copied as they are.
case ConvertDirection.TxtToLnk:
if (fileExtension.ToLower() == ".txt")
{
string lnkFileName = Path.GetFileNameWithoutExtension(fileName);
if (Path.GetExtension(lnkFileName).ToLower() == ".lnk")
{
ProcessFile(virtualPath, Path.Combine(targetDir, lnkFileName));
continue;
}
}
else if (fileExtension.ToLower() == ".unsuccess")
{
string lnkFileName = Path.GetFileNameWithoutExtension(fileName);
if (Path.GetExtension(lnkFileName).ToLower() == ".lnk") fileName = lnkFileName;
}
break;
default: throw HAssertionFailure.DEAD_BRANCH();
}

// Reached for every file not handled by a `continue`, including failed `.lnk` conversions under
// their `.unsuccess` name.
ProcessFile(virtualPath, Path.Combine(targetDir, fileName), true);
}

}

/**
<exception cref="HAppFailureException">Program failure.</exception>
*/
public static void Run()
{
//
// Part 1 - CommandLine parsing

if (!HProgram.HasEntryPointArguments)
{
// Called with no arguments, the program prints the syntax and leaves through `HAppExitException`.
PrintSyntax();

throw new HAppExitException();
}

// The keys must be registered before parsing, since only defined keys are recognized.
HCmdLineParametersParser cmdLineParser = new HCmdLineParametersParser();

// Valid keys establishing
cmdLineParser.AddSwitchKeyDef(SyntaxSwitchKey);
cmdLineParser.AddSwitchKeyDef(CheckVariablesSwitchKey);
// `/XDV` may carry an argument; the other keys are defined without one.
cmdLineParser.AddSwitchKeyDef(ExpandDollarVariablesSwitchKey, HCmdLineKeyArgumentation.Optional);

// Input analysis
try { cmdLineParser.ParseProcessCommandLine(); }
catch (HCmdLineParametersParseException error) { RaiseSyntaxError(error); }

// Recorded here but acted on only after the remaining switches are read.
_IsSyntaxSwitchSpecified_ = cmdLineParser.ContainsSwitchKey(SyntaxSwitchKey);

if (cmdLineParser.ContainsSwitchKey(CheckVariablesSwitchKey)) _TxtFlags_ |= HLnkConverterTxtFlags.CheckVariables;

// The indexer gives null when `/XDV` is absent.
HCmdLineParameter dollarVarsParameter = cmdLineParser[ExpandDollarVariablesSwitchKey];

if (dollarVarsParameter != null)
{
_TxtFlags_ |= HLnkConverterTxtFlags.ExpandDollarVariables;

// With no argument the result is false; an unknown argument throws a syntax error.
if (CheckSwitchKeySingleOptionValue(dollarVarsParameter, DVKeyArg_AllowEmptyValues)) _TxtFlags_ |= HLnkConverterTxtFlags.UndefinedDollarVarsAsEmpty;
}

//
// Part 2 - Main variable determination

if (IsSyntaxSwitchSpecified)
{
// `/?` must be the only parameter; combined with anything else it is a syntax error.
if (cmdLineParser.ParamCount == 1)
{
PrintSyntax();

throw new HAppExitException();
}
else RaiseSyntaxError();
}

// Exactly one unnamed argument is required, namely the input name.
if (cmdLineParser.UnnamedParamCount != 1) RaiseSyntaxError(Local.TEXT("Only one command line argument is permitted — input file/folder name for conversion (look syntax).", "Допустим лишь один аргумент командной строки — входящее имя файла/папки для конвертации (смотрите синтаксис)."));

// This may be a file or a folder name; which one is decided later from its attributes.
string sourceFile = cmdLineParser.GetUnnamedParameter(0);

//

if (HString.IsBlank(sourceFile)) throw new HAppFailureException(Local.TEXT("Empty name of file/directory.", "Пустое имя файла/директории."));


// Names with leading or trailing spaces are rejected outright.
if (HString.HasBoundaryWhiteSpace(sourceFile)) throw new HAppFailureException(Local.TEXT("Name of input file/directory must not start and/or end with spaces.", "Имя входного файла/директории не должно начинаться и/или заканчиваться пробелами."));

//

string targetFile;
string targetFileExtention;

try
{
// The path-character and file-name checks run inside the `try`, so an `ArgumentException` from the
// `Path` calls becomes an application failure.
if (HPath.ContainsInvalidPathChar(sourceFile)) throw new HAppFailureException(Local.TEXT("Input name (file/folder) contains invalid characters.", "Входное имя (файл/папка) содержит недопустимые символы."));

// Comparing with `Path.GetFileName` rejects any directory part; for example, `sub\a.lnk` yields
// `a.lnk`, which differs.
if (HPath.ContainsInvalidFileNameChar(sourceFile) || Path.GetFileName(sourceFile) != sourceFile) throw new HAppFailureException(Local.TEXT("Input name must be name of file/folder (without path).", "Входное имя должно быть именем файла/папки (без пути)."));

// For `a.lnk.txt` this gives `a.lnk` and `.txt`; for `a.lnk` it gives `a` and `.lnk`.
targetFile = Path.GetFileNameWithoutExtension(sourceFile);
targetFileExtention = Path.GetExtension(sourceFile);

bool nameFormValid = true;

// The extension is lowercased, so `.LNK` and `.lnk` are treated alike.
switch (targetFileExtention.ToLower())
{
case ".lnk":
// `/CKV` and `/XDV` are rejected for `.lnk` input.
if (CheckEnviromnentVariables || ExpandDollarVariables) throw HAppFailureExceptionCreator.Create(Local.TEXT("Keys /{0} and /{1} are permitted only for txt-references (file pattern: *.lnk.txt).", "Ключи /{0} и /{1} возможны только для txt-ссылок (файлы вида: *.lnk.txt)."), CheckVariablesSwitchKey, ExpandDollarVariablesSwitchKey);
//
_ConvertDirection_ = ConvertDirection.LnkToTxt;
break;
case ".txt":
//
_ConvertDirection_ = ConvertDirection.TxtToLnk;
//
targetFileExtention = Path.GetExtension(targetFile);
// The second extension is stripped as well: `a.lnk.txt` leaves `a` as the base name and `.lnk` for
// the check.
targetFile = Path.GetFileNameWithoutExtension(targetFile);
// A plain `.txt` name such as `a.txt` has no `.lnk` inner extension, so it is rejected.
if (targetFileExtention.ToLower() != ".lnk") nameFormValid = false;
break;
// Any other extension, or none, is rejected.
default: nameFormValid = false; break;
}

if (!nameFormValid) throw new HAppFailureException(Local.TEXT("Input name of file/folder must have one of following forms: \"*.lnk\" either \"*.lnk.txt\".", "Входное имя файла/папки должно иметь один из следующих видов: \"*.lnk\" либо \"*.lnk.txt\"."));
}
catch (ArgumentException error) { throw HAppFailureExceptionCreator.Create(error); }

// Stored only after the name passed every form check.
_SourceName_ = sourceFile;

//

FileAttributes virtualPathAttributes;

// Reading the attributes also confirms that the input exists; not-found gets its own message.
try { virtualPathAttributes = File.GetAttributes(AdducePath(SourceName)); }
catch (FileNotFoundException) { throw HAppFailureExceptionCreator.Create(Local.TEXT("File object (file/folder) was not found by input name: \"{0}\".", "Файловый объект (файл/папка) по входному имени не обнаружен: \"{0}\"."), SourceName); }
catch (System.Exception error) { throw HAppFailureExceptionCreator.Create(Local.TEXT("{0}\n(Input name: \"{1}\".)", "{0}\n(Входное имя: \"{1}\".)"), error.Message, SourceName); }

// The directory attribute alone picks folder mode; everything else is treated as a single file.
_ConversionMode_ = ((virtualPathAttributes & FileAttributes.Directory) == 0) ? ConversionMode.SingleFile : ConversionMode.EntireFolder;

//

string suffix = null, tempName_ext = ".tmp";

switch (ConvertDirection)
{
// The suffix is reattached to the base name, so `a.lnk` yields `a.lnk.txt` and `a.lnk.txt` yields
// `a.lnk`.
case ConvertDirection.LnkToTxt: suffix = ".lnk.txt"; break;
case ConvertDirection.TxtToLnk: suffix = ".lnk"; break;
}

if (ConversionMode == ConversionMode.EntireFolder)
{
// Folder mode uppercases the suffix and the temp extension: `Folder.LNK` yields `Folder.LNK.TXT`
// and `Folder.LNK.TXT.TMP`.
suffix = suffix.ToUpper();
tempName_ext = tempName_ext.ToUpper();
}

//

_TargetName_ = targetFile + suffix;
// In folder mode this equals the `resultDir` that `ProcessFolder` builds.
_TempName_ = TargetName + tempName_ext;

FileAttributes? targetFileOccupy = null;

// Only not-found is acceptable here; any other error is fatal.
try { targetFileOccupy = File.GetAttributes(AdducePath(TargetName)); }
catch (System.Exception error) { if (!(error is FileNotFoundException)) throw HAppFailureExceptionCreator.Create(error); }

// The target must not exist in any form; the message says whether a file or a folder is in the
// way.
if (targetFileOccupy != null) throw HAppFailureExceptionCreator.Create(Local.TEXT("Target file name \"{0}\" is occupied by {1}.\nConversion utility requires absence of target file object (file/folder).", "Целевое файловое имя \"{0}\" занято {1}.\nУтилита конвертации требует отсутствия целевого файлового объекта (файл/папка)."), TargetName, ((targetFileOccupy & FileAttributes.Directory) == 0) ? Local.TEXT("existed file", "имеющимся файлом") : Local.TEXT("existed folder", "имеющейся папкой"));

//

_LnkConverter_ = (ConvertDirection == ConvertDirection.TxtToLnk) ?
                 new HLnkConverter
                 (new HLnkConverterSettings
                  {
                  ExeDummyShortcutFilePath = GetDummyShortcutFilePath(ExeDummyShortcutFileName, out _ExeDummyShortcutFromCurrentDirUsage_),
                  FolderDummyShortcutFilePath = GetDummyShortcutFilePath(FolderDummyShortcutFileName, out _FolderDummyShortcutFromCurrentDirUsage_),
                  TxtFlags = _TxtFlags_
                  }
                 ) :
                 new HLnkConverter();
//

//
// Part 3 - Main processing

PrintInputInfo(CON);

//
// Part 3.1 - Temporary data erase and error log start

try
{
// Leftover temporary shortcut files from an earlier run are removed before any conversion.
EraseTemporaryShortcutFile(TemporaryShortcutLnkFileName);
EraseTemporaryShortcutFile(TemporaryShortcutTxtFileName);

// The old log is removed and a new one started before processing, so its header describes this
// run.
EraseErrorLog();
StartErrorLog();
}
catch (OperationFailedException error) { throw HAppFailureExceptionCreator.Create(error); }

//
// Part 3.2 - Main job

try
{
// Failures of individual files or folders are logged inside these calls; only log failures escape
// to the handler below.
switch (ConversionMode)
{
case ConversionMode.SingleFile: ProcessFile(SourceName, TargetName); break;
case ConversionMode.EntireFolder: ProcessFolder(SourceName, TargetName); break;
}

// Writes the footer and moves the temporary log to its final name.
EndErrorLog();
}
catch (ErrorLogException error)
{
// Log failures are reported separately and set the breakdown exit code before ending with a
// failure.
CON.PrintError(true, Local.TEXT("Error of working with error log.\n{0}", "Ошибка работы с протоколом ошибок.\n{0}"), error.Message);

HProgram.ExitCode = HProgram.BreakdownExitCode;

throw new HAppFailureException(string.Empty);
}

//
// Part 3.3 - Temporary data erase

if (ErrorLogRecordCount == 0)
{
// A log with no records is removed, so a clean run leaves no log file behind.
try { EraseErrorLog(); }
catch (OperationFailedException error) { throw HAppFailureExceptionCreator.Create(Local.TEXT("Error of empty error log removal: \"{0}\".\n{1}", "Ошибка удаления пустого протокола ошибок: \"{0}\".\n{1}"), ErrorLogFileName, error.Message); }
}

// Final cleanup of the fixed temporary files; failures here become application failures.
AppEraseTemporaryShortcutFile(TemporaryShortcutLnkFileName);
AppEraseTemporaryShortcutFile(TemporaryShortcutTxtFileName);

//
// Part 4 - Statistics output

string[] countTitles = new[] { Local.TEXT("Files passed", "Пройдено файлов"), Local.TEXT("Files created", "Создано файлов"), Local.TEXT("Files failed", "Файлов, потерпевших неудачу") };
//
string[] countStrings = new[] { LeftPaddedIntegerForPrint(FilesPassed), LeftPaddedIntegerForPrint(FilesSucceeded), LeftPaddedIntegerForPrint(FilesFailed) };

// The warning and record rows are added only when the log had entries.
if (ErrorLogRecordCount != 0)
{
// Titles and values are appended in the same order, so the pairs stay aligned.
HArray.Append(ref countTitles, Local.TEXT("Warnings in error log", "Предупреждений в протоколе ошибок"), Local.TEXT("Total records in error log", "Всего записей в протоколе ошибок"));
HArray.Append(ref countStrings, LeftPaddedIntegerForPrint(ErrorLogWarningCount), LeftPaddedIntegerForPrint(ErrorLogRecordCount));
}

CON.PrintSplitter(true);

CON.PrintAlignedList(true, countTitles, countStrings);



if (ErrorLogRecordCount != 0)
{
CON.Print();

// Errors take precedence in the summary wording; warnings alone give only a warning line.
if (ErrorLogErrorCount != 0)
CON.PrintError(Local.TEXT("There are conversion {0} (information was saved in the log).", "Имеются {0} конвертации (информация сохранена в протоколе)."), (ErrorLogWarningCount != 0 ? Local.TEXT("errors/warnings", "ошибки/предупреждения") : Local.TEXT("errors", "ошибки")));
else
CON.PrintWarning(Local.TEXT("There are conversion warnings (information was saved in the log).", "Имеются предупреждения конвертации (информация сохранена в протоколе)."));

CON.Print(Local.TEXT("Look error log file: \"{0}\" (in current directory).", "Смотрите файл протокола ошибок: \"{0}\" (в текущей директории)."), ErrorLogFileName);
}

// Any error record ends the run as a failure with an empty message, since the details are already
// shown.
if (ErrorLogErrorCount != 0) throw new HAppFailureException(string.Empty);

// Warnings alone end the run through `HAppExitException` rather than a plain return.
if (ErrorLogRecordCount != 0) throw new HAppExitException(string.Empty);
}
}
}
