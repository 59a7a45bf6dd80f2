/*
 * Preprocesses SQL script files line by line. It handles colon-prefixed :SetVar and :r directives
 * and $(name) insertions. Every kept line goes into one aggregate text and, when generation is on,
 * into a per-file text saved under a generated folder. ProcessSourceFile drives each input:
 * DoProcessSourceFile reads the lines, ParseSqlLine tracks block-comment and quoted-string state
 * from line to line, and WriteOutput/WriteOutputLine collect the result. An :r directive creates a
 * child Scripter that shares the parent's writers and variable table, so included text lands where
 * the directive stood. After each top-level file CompleteCurrentOutput saves that file's text, and
 * a final CompleteOutput saves the aggregate, while cleanup against a folder snapshot taken at
 * construction removes stale generated files.
 */
using System;
using CommonHelpers;

using Str = System.String;
using Boo = System.Boolean;
using Int = System.Int32;
using StringBuilder = System.Text.StringBuilder;
using IOPath = System.IO.Path;
using IODirectory = System.IO.Directory;
using StreamReader = System.IO.StreamReader;
using StreamWriter = System.IO.StreamWriter;
using StringWriter = System.IO.StringWriter;
using DGenFileTable = System.Collections.Generic.Dictionary<System.String, SqlCatPP.GenFileData>;
using DStringStorage = System.Collections.Generic.Dictionary<System.String, System.String>;
using LStringStorage = System.Collections.Generic.List<System.String>;
using StringComparer = System.StringComparer;
#nullable enable
namespace SqlCatPP;

internal partial class Scripter
{
    /// <summary>
    /// Writes the aggregate text of all processed files to outputFilePath. When Program also
    /// supplies both an explicit output folder and file name, it writes the same text a second time
    /// there, creating the folder if absent, and makes that copy read-only. Call it once, after the
    /// last ProcessSourceFile: it nulls the aggregate writer and the variable table, so any later
    /// call that verifies or uses them fails.
    /// </summary>
    public void CompleteOutput(Str outputFilePath)
    {
        HArgChecking.VerifyNotNull(outputFilePath);
        VerifyHasScriptWriter();

        // The text is captured before the writer reference is dropped below.
        var scriptText = _ScriptWriter_!.ToString();

        ResetParseState();

        _ScriptWriter_ = null;
        _SetVariables_ = null;

        CompleteOutputEx(outputFilePath, scriptText);

        // Posterior cleanup runs only after all generated files are written, so it can tell by the
        // Generated flags which stale copies remain.
        if (WithPosteriorCleanup())
            CleanGeneratedPosterior();

        var outputFolderPath = Program.OutputFolderPath;
        var outputFileName = Program.OutputFileName;

        // Without both explicit values only the first write happens.
        if (outputFolderPath is null || outputFileName is null) return;

        // The parameter is reused for the explicit path; the caller's path was already written
        // above.
        OpFailedExceptionCreator.Do(() => { outputFilePath = IOPath.Combine(outputFolderPath, outputFileName); });

        bool folderMissing;

        try
        {
            folderMissing = !IODirectory.Exists(outputFolderPath);
        }
        catch (Exception exc)
        {
            throw OpFailedExceptionCreator.Create("Can not check existence of explicit output-file folder: \"{0}\".\n{1}",
                outputFolderPath, exc.Message);
        }
        if (folderMissing) OpFailedExceptionCreator.Do(() => IODirectory.CreateDirectory(outputFolderPath));

        OpFailedExceptionCreator.Do(() => HFile.DeleteReadonly(outputFilePath, true));

        CompleteOutputEx(outputFilePath, scriptText);
        OpFailedExceptionCreator.Do(() => HFile.SetReadonlyAttribute(outputFilePath));
    }

    /// <summary>
    /// Saves one top-level file's generated text to outputFilePath. With scriptTextEmbedding null
    /// the text is taken from the per-file writer, which is swapped to null. A non-null embedding
    /// is text being rewritten into an existing ordered copy by the recursive call below. After
    /// writing, the file is made read-only, and its entry in the generated-file table, if that name
    /// existed at construction, is marked Generated so posterior cleanup keeps it.
    /// </summary>
    private void CompleteCurrentOutput(Str outputFilePath, Str? scriptTextEmbedding = null)
    {
        HArgChecking.VerifyNotNull(outputFilePath);

        if (scriptTextEmbedding is null)
            VerifyHasCurrentScriptWriter();

        var scriptText = scriptTextEmbedding ?? HOps.NullExchange(ref _CurrentScriptWriter_!).ToString();

        string? folderPath = null;
        string? fileName = null;

        OpFailedExceptionCreator.Do(() =>
        {
            folderPath = IOPath.GetDirectoryName(outputFilePath);
            fileName = IOPath.GetFileName(outputFilePath);
        });

        // A missing file is a normal case; any other failure of the existence check is raised.
        var haveOutputFile = HFile.CheckExists(outputFilePath, out var ex);

        if (!haveOutputFile && ex is not System.IO.FileNotFoundException)
            throw OpFailedExceptionCreator.Create(ex!);

        GenFileData genData;

        // Embedding mode writes the text into every existing ordered copy of this input found in
        // the generated folder, instead of creating a new ordered file.
        if (scriptTextEmbedding is null && EmbedFileNamesToOrder())
        {
            VerifyHasGenFolderPath();

            string[] fileFullPaths = null!;
            OpFailedExceptionCreator.Do(() =>
            {
                // A leading '.' or '!' is dropped, the same way ProcessSourceFile builds ordered
                // names; e.g. input "!proc.sql" gives the pattern "*.proc.sql".
                var inputNameTail = _InputFileName_!;

                if (inputNameTail.StartsWith(".") ||
                    inputNameTail.StartsWith("!"))
                    inputNameTail = inputNameTail.Remove(0, 1);

                fileFullPaths = IODirectory.GetFiles(GenFolderPath!, $"*.{inputNameTail}");
            });
            System.Array.Sort(fileFullPaths, CaseInsensitiveComparerStr.Instance);

            var wasCompleted = false;

            foreach (var fileFullPath in fileFullPaths)
            {
                var fileName_2 = IOPath.GetFileName(fileFullPath);
                bool isSameHeadingChar;

                // Only names like "X001.proc.sql", where X is the order heading character,
                // qualify. Each one gets the same text through a recursive call with the embedding
                // set, and that call skips this branch.
                if (HasOrderPrefix(fileName_2, out isSameHeadingChar) && isSameHeadingChar)
                {
                    CompleteCurrentOutput(IOPath.Combine(folderPath!, fileName_2), scriptText);
                    wasCompleted = true;
                }
            }

            // If the ordered target is new and at least one existing copy was updated, nothing
            // more is written. Otherwise the target itself is written; when it did not exist, the
            // table lookup at the end uses the plain input name.
            if (haveOutputFile || !wasCompleted)
            {
                if (!haveOutputFile) fileName = _InputFileName_;
            }
            else return;
        }

        DateTime? lastWriteTimeUTC = null;

        // When enabled and the file exists, its content is read and compared with the new text. On
        // equality the old last-write time is saved and put back after the rewrite, so unchanged
        // output keeps its timestamp.
        if (RestoreDateIfSameContent() && haveOutputFile)
        {
            StreamReader? reader = null;
            OpFailedExceptionCreator.Do(() => { reader = new StreamReader(outputFilePath, Program.InputEncoding, true); });
            string? content = null;
            try
            {
                content = reader!.ReadToEnd();
                HOps.NullExchange(ref reader!).Close();
            }
            catch (Exception exc)
            {
                if (reader is not null)
                {
                    try { reader.Close(); }
                    catch { }
                }

                // A file that vanishes between the existence check and the read leaves content
                // null, so no timestamp is restored.
                if (exc is not System.IO.FileNotFoundException)
                    throw OpFailedExceptionCreator.Create(
                        "Can not read file \"{0}\" for content collation.\n{1}", outputFilePath, exc.Message);
            }

            if (scriptText == content) OpFailedExceptionCreator.Do(() => { lastWriteTimeUTC = System.IO.File.GetLastWriteTimeUtc(outputFilePath); });
        }

        CompleteOutputEx(outputFilePath, scriptText);

        if (lastWriteTimeUTC is not null) OpFailedExceptionCreator.Do(() => System.IO.File.SetLastWriteTimeUtc(outputFilePath, lastWriteTimeUTC.Value));

        OpFailedExceptionCreator.Do(() => HFile.SetReadonlyAttribute(outputFilePath));

        if (_GenFileTable_!.TryGetValue(fileName!, out genData!)) genData.Generated = true;
    }

    /// <summary>
    /// Replaces outputFilePath with scriptText. Any existing file is deleted through the
    /// read-only-aware helper, then the text is written in the system ANSI code page when
    /// Program.OutputAsANSI is set, else in UTF-8 with a byte-order mark. Creating, writing and
    /// closing each fail with their own message naming the path.
    /// </summary>
    private void CompleteOutputEx(Str outputFilePath, Str scriptText)
    {
        HArgChecking.VerifyNotNulls(outputFilePath, scriptText);

        OpFailedExceptionCreator.Do(() => HFile.DeleteReadonly(outputFilePath, true));

        StreamWriter scriptWriter;

        try
        {
            scriptWriter = new(outputFilePath, false,
                Program.OutputAsANSI ? AnsiCodePage.Encoding : new System.Text.UTF8Encoding(true));
        }
        catch (Exception exc)
        {
            throw OpFailedExceptionCreator.Create("Can not create script file for writing: \"{0}\".\n{1}", outputFilePath, exc.Message);
        }

        try
        {
            try
            {
                scriptWriter.Write(scriptText);
                scriptWriter.Flush();
            }
            catch (Exception exc)
            {
                throw OpFailedExceptionCreator.Create("Can not write to script file: \"{0}\".\n{1}", outputFilePath, exc.Message);
            }

            try { HOps.NullExchange(ref scriptWriter!).Close(); }
            catch (Exception exc)
            {
                throw OpFailedExceptionCreator.Create("Can not close script file: \"{0}\".\n{1}", outputFilePath, exc.Message);
            }
        }
        finally { HDisposable.Dispose(scriptWriter); }
    }
}
#nullable disable
internal partial class Scripter
{
    private bool IsInCommentOrStr => _IsInBlockComment_ || _IsInSQStr_ || _IsInDQStr_;

    /// <summary>
    /// Called at the start of every source file and when the aggregate output is completed.
    /// </summary>
    private void ResetParseState()
    {
        _LineNo_ = 0;
        _IsInBlockComment_ = _IsInSQStr_ = _IsInDQStr_ = false;
    }

    /// <summary>
    /// Scans one line and replaces each $(name) outside block comments with its :SetVar value or,
    /// failing that, the environment variable. It also updates the comment and string flags for
    /// later lines. Text after a '--' outside strings and comments is left untouched. Callers use
    /// the returned line only under directive processing; otherwise the call only keeps the flags
    /// current.
    /// </summary>
    private Str ParseSqlLine(Str str)
    {
        HArgChecking.VerifyNotNull(str);

        if (!Program.ProcessDirectives && !Program.UnfoldEnvironmentVars)
            throw new InvalidOperationException(
                "“ParseSqlLine”-routine requires either “UnfoldEnvironmentVars”-property" +
                " or “ProcessDirectives”-property to have “true”-value."
            );

        var builder = new StringBuilder(str);
        // The '\0' sentinel gives the loop one position past the last real character, so a string
        // whose closing quote ends the line is exited here. Without it, the next line would
        // restart with odd set to 1 and be read as still inside the string.
        builder.Append('\0');

        // A string left open on the previous line resumes with one unmatched quote counted.
        var startPos = _IsInSQStr_ || _IsInDQStr_ ? 0 : -1;
        var odd = _IsInSQStr_ || _IsInDQStr_ ? 1 : 0;
        var replacingEnd = -1;
        var c = '\0';

        for (var i = 0; i < builder.Length; i += 1)
        {
            var cprev = c;
            c = builder[i];

            if (startPos >= 0)
                startPos += 1;

            // replacingEnd marks the last index of inserted or skipped text; substitution stays
            // off until the scan passes it, so inserted values are never expanded again.
            if (replacingEnd >=0 && i > replacingEnd)
                replacingEnd = -1;

            // Substitution also applies inside quoted strings, but not inside block comments.
            if (UnfoldEnvironmentVars() && !_IsInBlockComment_ && replacingEnd < 0 &&
                c == '$' && i + 1 < builder.Length && builder[i + 1] == '(')
            {
                int endIdx = -1;
                var sb = new StringBuilder();

                for (var j = i + 2; j < builder.Length - 1; j += 1)
                    if (builder[j] == ')')
                    {
                        endIdx = j;
                        break;
                    }
                    else sb.Append(builder[j]);

                // With no closing ')' before the sentinel, the rest of the line is left without
                // substitution.
                if (endIdx > 0)
                {
                    var varName = sb.ToString();

                    if (IsNormalAsciiIdent(varName))
                    {
                        // A name that :SetVar marked as removed is found here with a null value,
                        // so the environment is not consulted.
                        if (!_SetVariables_!.TryGetValue(varName, out var value))
                            value = System.Environment.GetEnvironmentVariable(varName);

                        // The whole $(name) is removed; e.g. with Db set to "main", "USE $(Db);"
                        // becomes "USE main;", and scanning resumes after "main".
                        builder.Remove(i, endIdx - i + 1);

                        // Without directive processing, an undefined name simply vanishes from the
                        // line.
                        if (value is not null)
                        {
                            builder.Insert(i, value);
                            replacingEnd = i + value.Length - 1;
                        }
                        else if (Program.ProcessDirectives)
                            throw InsertionVariableNotDef_Error(i, varName);
                    }
                    else
                    {
                        // A malformed name is an error under directive processing; otherwise it is
                        // skipped unchanged.
                        if (Program.ProcessDirectives)
                            throw NotAsciiInsertion_Error(i, varName);
                        else replacingEnd = endIdx;
                    }
                }
                else replacingEnd = builder.Length;
            }

            var isSQStr = c == '\'';
            var isDQStr = c == '"';

            // Inside a string each same-kind quote increments odd. An even count followed by any
            // other character means the last quote closed the string, while a doubled quote keeps
            // it open. E.g. 'it''s' counts 1, 2, 3, 4, and the string ends at the character after
            // the fourth quote, which is then examined normally below.
            if (startPos > 0)
            {
                if (_IsInSQStr_ && isSQStr || _IsInDQStr_ && isDQStr)
                {
                    odd += 1;
                    continue;
                }

                if (HArith.IsOdd(odd))
                {
                    continue;
                }

                startPos = -1;
                odd = 0;
                _IsInSQStr_ = _IsInDQStr_ = false;
            }

            if (_IsInBlockComment_)
            {
                if (cprev == '*' && c == '/')
                    _IsInBlockComment_ = false;
            }
            else if (cprev == '/' && c == '*')
            {
                _IsInBlockComment_ = true;
            }
            else if (cprev == '-' && c == '-')
            {
                // A line comment ends the scan, so no substitution happens in its text.
                break;
            }
            else if (isSQStr || isDQStr)
            {
                // An opening quote starts a string; startPos becomes 1 on the next character,
                // where the closing checks begin.
                _IsInSQStr_ = isSQStr;
                _IsInDQStr_ = isDQStr;
                startPos = 0;
                odd = 1;
            }
        }

        // The sentinel is dropped from the result.
        return builder.ToString(0, builder.Length - 1);
    }

    /// <summary>
    /// Runs at construction when preliminary cleanup applies. With clean-all, every snapshotted
    /// .sql file is deleted; otherwise a file is deleted when its name lacks the order prefix or
    /// starts with the heading character. The non-short-circuit '|' reads isSameHeadingChar after
    /// the prefix test; when cleanAll skips that test, the condition is already true.
    /// </summary>
    private void CleanGeneratedPreliminary()
    {
        VerifyHasFileNamesAndTable();

        var cleanAll = CleanAllSQL();
        string path;
        bool isSameHeadingChar = default;

        try
        {
            foreach (var name in _GenFileNames_!)
            {
                path = _GenFileTable_![name].Path;
                if ((cleanAll || !HasOrderPrefix(name, out isSameHeadingChar)) | isSameHeadingChar)
                    HFile.DeleteReadonly(path, true);
            }
        }
        catch (Exception exc)
        {
            throw OpFailedExceptionCreator.Create("Can not perform preliminary cleanup:\n{0}", exc.Message);
        }
    }

    /// <summary>
    /// Runs after all outputs are written. It deletes snapshotted files not marked Generated in
    /// this run whose names lack the order prefix or start with the heading character. Because
    /// '&amp;&amp;' binds looser than '|', HasOrderPrefix is called for each non-generated file
    /// before isSameHeadingChar is read.
    /// </summary>
    private void CleanGeneratedPosterior()
    {
        VerifyHasFileNamesAndTable();

        try
        {
            foreach (var name in _GenFileNames_!)
            {
                var genData = _GenFileTable_![name];
                var path = genData.Path;
                if (!genData.Generated && !HasOrderPrefix(name, out var isSameHeadingChar) | isSameHeadingChar)
                    HFile.DeleteReadonly(path, true);
            }
        }
        catch (Exception exc)
        {
            throw OpFailedExceptionCreator.Create("Can not perform posterior cleanup:\n{0}", exc.Message);
        }
    }

    /// <summary>
    /// Returns true for names with at least one character after a four-character prefix and a dot.
    /// The prefix is an uppercase A–Z letter or digit followed by three digits, e.g. "X001.a.sql"
    /// or "0123.b.sql", but not "x001.a.sql". isSameHeadingChar is set separately: true whenever
    /// the first character equals the configured heading character.
    /// </summary>
    private bool HasOrderPrefix(Str fileName, out bool isSameHeadingChar)
    {
        isSameHeadingChar = fileName.NotNull() != "" && fileName[0] == GeneratedParams.OrderHeadingChar;
        return fileName.Length > 5 &&
               (fileName[0].IsBetween('A', 'Z') || char.IsDigit(fileName[0])) &&
               char.IsDigit(fileName[1]) && char.IsDigit(fileName[2]) && char.IsDigit(fileName[3]) &&
               fileName[4] == '.';
    }

    private void VerifyHasScriptWriter()
    {
        if (_ScriptWriter_ is null)
            throw new InvalidOperationException("Script writer is unexpectendly null.");
    }

    private void VerifyHasCurrentScriptWriter()
    {
        if (_CurrentScriptWriter_ is null)
            throw new InvalidOperationException("Current script writer is unexpectendly null.");
    }

    private void VerifyHasFileNamesAndTable()
    {
        if (_GenFileNames_ is null)
            throw new InvalidOperationException("Generated file names array is unexpectedly null.");

        if (_GenFileTable_ is null)
            throw new InvalidOperationException("Generated file table is unexpectedly null.");
    }

    private void VerifyHasGenFolderPath()
    {
        if (GenFolderPath is null)
            throw new InvalidOperationException("Generated folder path is unexpectedly null.");
    }

    /// <summary>
    /// Builds a preprocessing error carrying the current source line number. The overloads with a
    /// position report it one-based, so index 0 prints as 1.
    /// </summary>
    private SqlPPException CreatePPError(Str message) =>
        SqlPPExceptionCreator.Create("{0}\nSource line number: {1}.", message, _LineNo_);

    private SqlPPException CreatePPError(int zeroBasedPosition, Str message) =>
        SqlPPExceptionCreator.Create("{0}\nSource line number: {1};\nIn-line position: {2}.", message, _LineNo_, zeroBasedPosition + 1);

    private SqlPPException CreatePPError(Str messageFmt, params Object[] parameters) =>
        CreatePPError(Str.Format(messageFmt, parameters));

    private SqlPPException CreatePPError(int zeroBasedPosition, Str messageFmt, params Object[] parameters) =>
        CreatePPError(zeroBasedPosition, Str.Format(messageFmt, parameters));

    private SqlPPException NotAsciiInsertion_Error(Str variableName) =>
        variableName != "" ? CreatePPError(
            "Name of inserted variable is not a normal ASCII-identifier: \"{0}\".", variableName
        ) : CreatePPError("Empty name of inserted variable.");

    private SqlPPException NotAsciiInsertion_Error(int zeroBasedPosition, Str variableName) =>
        variableName != "" ? CreatePPError(zeroBasedPosition,
            "Name of inserted variable is not a normal ASCII-identifier: \"{0}\".", variableName
        ) : CreatePPError(zeroBasedPosition, "Empty name of inserted variable.");

    private SqlPPException InsertionVariableNotDef_Error(int zeroBasedPosition, Str variableName) =>
        CreatePPError(zeroBasedPosition, "Insertion variable is not defined: \"{0}\".", variableName);

    /// <summary>
    /// The body throws the created error itself, so a call written as 'throw
    /// IncorrectRDirective_Error()' raises it from inside this member.
    /// </summary>
    private SqlPPException IncorrectRDirective_Error() => throw CreatePPError("Incorrect \":r\"-directive.");

    /// <summary>
    /// Accepts a non-empty name made of digits, underscores and English letters, not starting with
    /// a digit; e.g. "_a1" passes, "1a" and "a-b" fail.
    /// </summary>
    private static bool IsNormalAsciiIdent(Str ident)
    {
        HArgChecking.VerifyNotNull(ident);

        if (ident == "") return false;

        for (var i = 0; i < ident.Length; i += 1)
        {
            var c = ident[i];
            var digit = char.IsDigit(c);
            if (i == 0 & digit || !digit && c != '_' && !c.IsEnglishLetter())
                return false;
        }

        return true;
    }
}
#nullable restore
internal partial class Scripter
{
    /// <summary>
    /// Scan state kept between lines of one file; ResetParseState clears it.
    /// </summary>
    private Boo _IsInBlockComment_;
    private Boo _IsInSQStr_;
    private Boo _IsInDQStr_;

    /// <summary>
    /// An ordered name prefix is the heading character plus a three-digit index, so indexes run to
    /// 999. ProcessSourceFile refuses any further file, and the group size appears only in that
    /// error message.
    /// </summary>
    public const Int GenOrderPlaces = 4;
    public const Int GenOrderMaxIndex = 999;
    public const Int GenOrderGroupSize = 1000;

    /// <summary>
    /// Aggregate output of all files; a child Scripter writes into the same object.
    /// </summary>
    private StringWriter _ScriptWriter_;
    /// <summary>
    /// Output for the current top-level file; null when generation is off, so writes then reach
    /// only the aggregate.
    /// </summary>
    private StringWriter _CurrentScriptWriter_;
    /// <summary>
    /// Case-insensitive :SetVar values, shared with children. A null value marks a removed variable
    /// and hides any environment variable of that name.
    /// </summary>
    private DStringStorage _SetVariables_;
    /// <summary>
    /// Case-insensitively sorted names of the *.sql files in the generated folder at construction;
    /// the table maps the same names to their paths and Generated flags. Both are set only when
    /// generation is performed.
    /// </summary>
    private Str[] _GenFileNames_;
    private DGenFileTable _GenFileTable_;
    private Str _InputFullPath_;
    private Str _InputFileName_;
    private Int _LineNo_;

    /// <summary>
    /// True only for a child created by IncludeScript; such a child never generates files, clears
    /// variables or counts files.
    /// </summary>
    private Boo HasParent { get; }
    private Boo UnfoldEnvironmentVars() => Program.ProcessDirectives || Program.UnfoldEnvironmentVars;
    private static Boo ProcessDirectives() => Program.ProcessDirectives;

    private Boo PerformGeneration => !HasParent && GeneratedParams.GenerationOn && GeneratedParams.FolderPath is not null;
    private Boo PerformGenerationWithOrder => PerformGeneration && Program.IsMultipleTranslation && GeneratedParams.OrderedWithCleanup;
    private Boo CleanAllSQL() => PerformGeneration && Program.IsMultipleTranslation && GeneratedParams.CleanAllSQL;
    /// <summary>
    /// Preliminary and posterior cleanup never both apply. Preliminary needs clean-all, or ordered
    /// generation without date restoring; posterior needs ordered generation with date restoring
    /// and no clean-all. With date restoring, old files must survive until rewritten so their
    /// content can be compared, so stale ones are removed only afterwards.
    /// </summary>
    private Boo WithPreliminaryCleanup() => PerformGeneration && Program.IsMultipleTranslation && (GeneratedParams.CleanAllSQL || (PerformGenerationWithOrder && !GeneratedParams.RestoreDateIfSameContent));
    private Boo WithPosteriorCleanup() => PerformGeneration && Program.IsMultipleTranslation && !GeneratedParams.CleanAllSQL && !WithPreliminaryCleanup() && PerformGenerationWithOrder && GeneratedParams.RestoreDateIfSameContent;
    /// <summary>
    /// Embedding is off when preliminary cleanup would already have deleted the existing ordered
    /// copies.
    /// </summary>
    private Boo EmbedFileNamesToOrder() => PerformGeneration && GeneratedParams.EmbedFileNamesToOrder && !WithPreliminaryCleanup();
    private Boo RestoreDateIfSameContent() => PerformGeneration && !CleanAllSQL() && GeneratedParams.RestoreDateIfSameContent;

    /// <summary>
    /// Count of top-level files completed so far; ProcessSourceFile advances it after each file.
    /// </summary>
    private static Int GenOrderIndex => Program.TotallyScriptFiles;
    private static Str GenFolderPath => GeneratedParams.FolderPath ?? throw new InvalidOperationException($"Property is null: \"{nameof(GeneratedParams)}.{nameof(GeneratedParams.FolderPath)}\".");
    private static GeneratedParams GeneratedParams => Program.GeneratedParams;
    /// <summary>
    /// Top-level constructor. When generation is performed, it creates the generated folder if
    /// needed and snapshots its *.sql files into the name list and table. Preliminary cleanup, when
    /// it applies, then runs against that snapshot before any file is processed.
    /// </summary>
    public Scripter()
    {
        _ScriptWriter_ = new StringWriter();
        _SetVariables_ = new DStringStorage(StringComparer.InvariantCultureIgnoreCase);

        if (PerformGeneration)
        {
            if (!IODirectory.Exists(GenFolderPath)) IODirectory.CreateDirectory(GenFolderPath);

            Str[] genFilePaths = null!;

            OpFailedExceptionCreator.Do(() => { genFilePaths = IODirectory.GetFiles(GenFolderPath, "*.sql"); });

            var fileNames = new LStringStorage();
            _GenFileTable_ = new DGenFileTable(StringComparer.InvariantCultureIgnoreCase);

            foreach (var filePath in genFilePaths)
            {
                var fileName = IOPath.GetFileName(filePath);
                fileNames.Add(fileName);
                _GenFileTable_[fileName] = new(filePath);
            }
            fileNames.Sort(CaseInsensitiveComparerStr.Instance);
            _GenFileNames_ = fileNames.ToArray();
        }

        if (WithPreliminaryCleanup())
            CleanGeneratedPreliminary();
    }

    /// <summary>
    /// Child constructor for :r inclusion. It shares the parent's writers and variable table by
    /// reference, so the child's output and :SetVar changes appear in the parent.
    /// </summary>
    public Scripter(Scripter parent)
    {
        HArgChecking.VerifyNotNull(parent);

        HasParent = true;

        _ScriptWriter_ = parent._ScriptWriter_;
        _CurrentScriptWriter_ = parent._CurrentScriptWriter_;
        _SetVariables_ = parent._SetVariables_;
    }
}
#nullable enable
internal partial class Scripter
{
    /// <summary>
    /// Processes one input file. For a top-level file, it then saves the per-file text under the
    /// generated folder when generation is on and advances the file count; a child only writes into
    /// the shared writers.
    /// </summary>
    public void ProcessSourceFile(Str inputFilePath)
    {
        FileNameHlp.VerifyFileExists(inputFilePath);

        if (!HasParent)
        {
            // Each top-level file starts with no :SetVar values; included children see their
            // parent's.
            if (Program.ProcessDirectives) 
                _SetVariables_!.Clear();

            // A fourth digit would break the order prefix, so files past index 999 are refused.
            if (PerformGenerationWithOrder && GenOrderIndex > GenOrderMaxIndex)
                throw OpFailedExceptionCreator.Create("Too many files for ordered generation.\nGen.order group size is: {0}.", GenOrderGroupSize);
        }

        var isHandled = false;

        try
        {
            try
            {
                _InputFullPath_ = IOPath.GetFullPath(inputFilePath);
                _InputFileName_ = IOPath.GetFileName(inputFilePath);
                DoProcessSourceFile(inputFilePath);
            }
            catch (Exception exc)
            {
                isHandled = true;

                // Errors are rewrapped with the file's full path; an error from an included child
                // already names the child's file, so the message lists both.
                if (_InputFullPath_ is null)
                    throw OpFailedExceptionCreator.Create(exc);

                throw OpFailedExceptionCreator.Create(
                    "{0}\nFile: \"{1}\".", exc.Message, _InputFullPath_!
                );
            }
        }
        finally { if (isHandled) ResetInputFile(); }

        try
        {
            if (HasParent) return;

            if (PerformGeneration)
            {
                var targetFilenName = IOPath.GetFileName(inputFilePath);
                if (!IOPath.GetExtension(targetFilenName).Equals(".sql", true)) targetFilenName += ".sql";
                // E.g. heading character 'X', index 7 and input "!proc" give "X007.proc.sql":
                // ".sql" is appended first, a leading '.' or '!' is dropped, and the index is
                // zero-padded to three digits.
                if (PerformGenerationWithOrder) targetFilenName = $"{GeneratedParams.OrderHeadingChar}{GenOrderIndex.ToNormalString().PadLeft(3, '0')}.{(targetFilenName.StartsWith(".") || targetFilenName.StartsWith("!") ? targetFilenName.Remove(0, 1) : targetFilenName)}";
                CompleteCurrentOutput(IOPath.Combine(GeneratedParams.FolderPath!, targetFilenName));
            }
            Program.IncrementTotallyScriptFiles();
        }
        finally
        {
            ResetInputFile();
        }
    }

    /// <summary>
    /// Reads the input line by line (the encoding is detected from a byte-order mark when one is
    /// present) and routes every line to the shared writers. Directive lines may be consumed,
    /// executed or turned into comments.
    /// </summary>
    private void DoProcessSourceFile(Str inputFilePath)
    {
        ResetParseState();

        StreamReader inputText = null!;
        Exception? ex = null;
        try
        {
            inputText = new StreamReader(inputFilePath, Program.InputEncoding, true);

            // Only a top-level file gets a fresh per-file writer; a child keeps the parent's.
            if (!HasParent) _CurrentScriptWriter_ = PerformGeneration ? new StringWriter() : null;

            var processDirectives = Program.ProcessDirectives;
            // SetVar-comment mode applies only when directives are not being processed.
            var includeSetVarComments = Program.InsertSetVarComments && !processDirectives;
            var isSpecCommentPart = processDirectives || includeSetVarComments;
            Str? line;

            while ((line = inputText.ReadLine()) is not null)
            {
                _LineNo_ += 1;

                // Any character outside the system ANSI code page is rejected with its one-based
                // position.
                if (Program.CheckInputForANSI)
                {
                    for (var i = 0; i < line.Length; i += 1)
                    {
                        var c = line[i];
                        if (!c.IsInSystemACP())
                            throw CreatePPError(i, "Character 0x{0:X4} does not comply to ANSI code-page (current system CP).", (int)c);
                    }
                }

                if (isSpecCommentPart)
                {
                    var charSetVarCommentInclusion = processDirectives && !IsInCommentOrStr;
                    // Both checks have side effects under the right settings: the first stores a
                    // :SetVar value, the second runs an :r inclusion whose text is written at
                    // once.
                    var isSetVarDirective = IsSetVarDirectiveLine_Remember(line, out var setVarCommentInclusion);
                    var isInclusionDirective = IsRDirectiveLine_IncludeFile(line);
                    var specDirective = isSetVarDirective || isInclusionDirective;

                    // A recognized directive line is consumed when directives are processed and
                    // the line starts outside any comment or string. In SetVar-comment mode it is
                    // consumed only for ":SetVAR", or for ":SetVar" outside comments and strings;
                    // other spellings fall through and are copied verbatim.
                    if (specDirective && (charSetVarCommentInclusion ||
                        includeSetVarComments && (setVarCommentInclusion == SetVarCommentInclusion.Anywhere ||
                                                    (setVarCommentInclusion == SetVarCommentInclusion.ScriptAnalisys && !IsInCommentOrStr))))
                    {
                        if (isSetVarDirective)
                        {
                            // In comment mode the directive is kept and followed by a commented
                            // copy; under directive processing only the commented copy remains.
                            if (includeSetVarComments) WriteOutputLine(line);
                            WriteOutput("--");
                            WriteOutputLine(line);
                        }

                        // A consumed :r line writes nothing itself, because the child has already
                        // written the included text.
                        continue;
                    }
                    else if (!specDirective && UnfoldEnvironmentVars())
                    {
                        // The substituted line replaces the input only under directive processing.
                        if (processDirectives) line = ParseSqlLine(line);
                        else ParseSqlLine(line);
                    }
                }

                WriteOutputLine(line);
            }
        }
        catch (Exception exc) { ex = exc; throw; }
        finally
        {
            if (inputText is not null)
            {
                try
                {
                    inputText.Close();
                    inputText.Dispose();
                }
                catch (Exception exc) { if (ex is null) throw OpFailedExceptionCreator.Create(ex = exc); }
            }
        }
    }

    private void WriteOutput(Str text)
    {
        _ScriptWriter_!.Write(text);
        _CurrentScriptWriter_?.Write(text);
    }

    private void WriteOutputLine(Str lineText)
    {
        _ScriptWriter_!.WriteLine(lineText);
        _CurrentScriptWriter_?.WriteLine(lineText);
    }

    /// <summary>
    /// Returns true for a line whose first non-space token is ":setvar" in any letter case. Exactly
    /// ":SetVar" reports ScriptAnalisys, ":SetVAR" reports Anywhere, and any other casing reports
    /// None. When unfolding is on and the line is outside comments and strings, it also stores the
    /// value.
    /// </summary>
    private Boo IsSetVarDirectiveLine_Remember(Str str, out SetVarCommentInclusion inclusion)
    {
        HArgChecking.VerifyNotNull(str);

        inclusion = SetVarCommentInclusion.None;

        var len = str.Length;
        var i = 0;

        for (; i < len && str[i] == ' '; i += 1)
        {
        }

        // Only spaces are skipped before the colon.
        if (i == len || str[i++] != ':')
            return false;

        var i2 = str.IndexOf(' ', i);
        var directive = i2 >= 0 ? str.Substring(i, i2 - i) : str.Substring(i);

        if (directive == "SetVar")
        {
            inclusion = SetVarCommentInclusion.ScriptAnalisys;
        }
        else if (directive == "SetVAR")
        {
            inclusion = SetVarCommentInclusion.Anywhere;
        }
        else if (!directive.Equals("setvar", true)) return false;

        // The directive is recognized but nothing is stored.
        if (!UnfoldEnvironmentVars() || IsInCommentOrStr)
        {
            return true;
        }

        // With no space after the directive, the name taken below is the directive itself, which
        // fails the identifier check.
        str = str.Substring(i2 + 1).Trim();
        len = str.Length;
        i2 = str.IndexOf(' ');
        var setVarName = i2 >= 0 ? str.Substring(0, i2) : str;

        if (!IsNormalAsciiIdent(setVarName)) goto LError;

        // A name with nothing after it, or with only spaces and a '--' comment, stores null and so
        // removes the variable.
        if (i2 < 0) // removing set variable
        {
            _SetVariables_![setVarName] = null;
            return true;
        }

        i = i2 + 1;
        for (; i < len && str[i] == ' '; i += 1)
        {
        }

        if (i == len || str.IndexOf("--", i) == i) // removing set variable
        {
            _SetVariables_![setVarName] = null;
            return true;
        }

        str = str.Substring(i2 + 1).TrimStart(null);
        len = str.Length;

        if (len < 2 || str[0] != '"') goto LError;

        i2 = str.IndexOf('"', 1);

        // A trailing comment after the closing quote is cut; e.g. `:SetVar X "abc" -- note` yields
        // abc.
        if (i2 >= 0 && i2 + 1 < len)
        {
            i = i2 + 1;
            for (; i < len && str[i] == ' '; i += 1)
            {
            }

            if (i + 1 < len && str[i] == '-' && str[i + 1] == '-')
                str = str.Remove(i2 + 1);
        }

        len = str.Length;

        if (len < 2 || str[0] != '"' || str.LastChar() != '"')
            goto LError;

        len -= 2;
        str = len > 0 ? str.Substring(1, len) : "";
        var builder = new System.Text.StringBuilder();
        i = 0;
        // Inner doubled quotes collapse to one and a lone quote is an error; e.g. "my""db" yields
        // my"db.
        for (; i < len; i += 1)
        {
            var c = str[i];
            if (c == '"' && (++i >= len || str[i] != '"'))
                goto LError;
            builder.Append(c);
        }

        _SetVariables_![setVarName] = builder.ToString();
        return true;
    // Malformed directives are errors only under directive processing; otherwise the line still
    // counts as a directive.
    LError: if (Program.ProcessDirectives) throw CreatePPError("Incorrent \":SetVar\"-directive.");

        return true;
    }

    /// <summary>
    /// Returns true for a line whose first token is ":r" in any letter case. Under directive
    /// processing and outside comments and strings, it resolves the path and includes that script.
    /// </summary>
    private Boo IsRDirectiveLine_IncludeFile(Str str)
    {
        HArgChecking.VerifyNotNull(str);

        var len = str.Length;
        var i = 0;

        for (; i < len && str[i] == ' '; i += 1)
        {
        }

        if (i == len || str[i++] != ':')
            return false;

        var i2 = str.IndexOf(' ', i);
        var directive = i2 >= 0 ? str.Substring(i, i2 - i) : str.Substring(i);

        if (!directive.Equals("r", true)) return false;

        if (!Program.ProcessDirectives || IsInCommentOrStr)
        {
            return true;
        }

        // The path is the trimmed rest of the line.
        str = i2 < 0 ? "" : str.Substring(i2 + 1).Trim();
        len = str.Length;

        if (len == 0) goto LError;

        var isUnquoted = false;

        // A double-quoted path is used verbatim, with no inner quotes and no substitution; an
        // unquoted path has its $(name) parts expanded.
        if (len >= 2 && str[0] == '"' && str.LastChar() == '"')
        {
            str = str.Substring(1, len - 2);
            if (str.IndexOf('"') >= 0) goto LError;
        }
        else isUnquoted = true;

        if (!Program.ProcessDirectives) return true;
        var inputFilePath = isUnquoted ? UnfoldRDirectiveBody(str) : str;
        // An included file cannot include another one.
        if (Program.ProcessDirectives && HasParent)
            throw CreatePPError("Script inclusion into child script is not supported in autonomous directive processing.");
        IncludeScript(inputFilePath);
        return true;

    LError:
        if (Program.ProcessDirectives) throw IncorrectRDirective_Error();

        return true;
    }

    /// <summary>
    /// Resolves the full path and processes the file in a child Scripter, whose output goes into
    /// this scripter's writers. Only inclusion of the including file itself is detected as
    /// recursion.
    /// </summary>
    public void IncludeScript(Str? inputFilePath)
    {
        HArgChecking.VerifyNotNull(inputFilePath);
        VerifyHasScriptWriter();

        try
        {
            inputFilePath = IOPath.GetFullPath(inputFilePath!);
        }
        catch (Exception exc)
        {
            throw CreatePPError("Can not obtain full path for child inclusion (file-name: \"{0}\").\n{1}", inputFilePath, exc.Message);
        }

        if (inputFilePath!.EqualsInvariant(_InputFullPath_, true))
            throw CreatePPError("Attempt to recursively include source script.");

        // processing source script in child Scripter.
        new Scripter(this).ProcessSourceFile(inputFilePath!);
    }

    /// <summary>
    /// Expands each $(name) in an unquoted :r path. Unlike ParseSqlLine, a missing ')', a malformed
    /// name or an undefined name is always an error; e.g. with Dir set to "scripts", "$(Dir)/a.sql"
    /// gives "scripts/a.sql".
    /// </summary>
    private Str UnfoldRDirectiveBody(Str str)
    {
        HArgChecking.VerifyNotNull(str);

        if (!Program.ProcessDirectives)
            throw new InvalidOperationException(
                "“ParseSqlDirective”-routine requires “ProcessDirectives”-property to have “true”-value."
            );

        if (str.IndexOf('"') >= 0) throw IncorrectRDirective_Error();

        var builder = new StringBuilder(str);
        var replacingEnd = -1;
        var c = '\0';

        for (var i = 0; i < builder.Length; i += 1)
        {
            var cprev = c;
            c = builder[i];

            if (replacingEnd >= 0 && i > replacingEnd) replacingEnd = -1;

            if (replacingEnd < 0 && c == '$' && i + 1 < builder.Length && builder[i + 1] == '(')
            {
                int endIdx = -1;
                var sb = new StringBuilder();

                for (var j = i + 2; j < builder.Length; j += 1)
                    if (builder[j] == ')')
                    {
                        endIdx = j;
                        break;
                    }
                    else sb.Append(builder[j]);

                if (endIdx < 0) throw IncorrectRDirective_Error();

                var varName = sb.ToString();

                if (!IsNormalAsciiIdent(varName) && Program.ProcessDirectives)
                    throw NotAsciiInsertion_Error(varName);
                if (!_SetVariables_!.TryGetValue(varName, out var value))
                    value = System.Environment.GetEnvironmentVariable(varName);

                if (value is null)
                    throw InsertionVariableNotDef_Error(i, varName);

                builder.Remove(i, endIdx - i + 1);
                builder.Insert(i, value);
                // Scanning resumes after the inserted value, which is never expanded again.
                replacingEnd = i + value.Length - 1;
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Clears the current input's path and name once a file is finished or has failed.
    /// </summary>
    private void ResetInputFile() => _InputFullPath_ = _InputFileName_ = null;
}
#nullable disable
