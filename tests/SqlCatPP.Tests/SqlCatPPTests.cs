/*
 * End-to-end tests of the SQL concatenation tool, each starting the built program as its own
 * dotnet process inside a fresh temporary folder. Write lays out input files from compact
 * "path=text" strings, Run starts the program with command-line arguments and SqlCatPP.*
 * environment options, and each test checks the exit code, the console text or the bytes of the
 * files written. The five arguments are positional (settings file, script pattern, initial file,
 * subfolder pattern, output file), and "-" marks a position that is left out, as in "- main.sql -
 * - out.sql".
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace SqlCatPP.Tests
{
    /// <summary>
    /// Each test writes its files into a fresh folder and starts the built program there
    /// (Startup.Main, which joins Program.Run), with the given SqlCatPP.* environment options.
    /// </summary>
    public class SqlCatPPTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance; xUnit creates a new class instance for each test case, so no
        /// two tests share a folder.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "SqlCatPP.Tests", Guid.NewGuid().ToString("N"));

        public SqlCatPPTests() => Directory.CreateDirectory(_dir);
        /// <summary>
        /// Any failure while removing the folder is swallowed, so cleanup cannot fail a test.
        /// </summary>
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        /// <summary>Files as "path=text" ('|' stands for a line break); "path/" makes a folder.</summary>
        void Write(params string[] files)
        {
            foreach (var f in files)
            {
                // Only the first '=' splits the entry, so the text itself may contain '='; without
                // one the whole entry is a folder path.
                int eq = f.IndexOf('=');
                string path = Path.Combine(_dir, eq < 0 ? f : f.Substring(0, eq));
                // Trimming the trailing '/' makes "empty/" create its parent first; the folder
                // itself is made on the next line.
                Directory.CreateDirectory(Path.GetDirectoryName(path.TrimEnd('/')));
                if (eq < 0) Directory.CreateDirectory(path);
                else File.WriteAllText(path, f.Substring(eq + 1).Replace('|', '\n') + "\n");
            }
        }

        string Read(string path) => File.ReadAllText(Path.Combine(_dir, path));

        (int Code, string Console) Run(string[] args, params string[] env)
        {
            // The working directory is the test folder, so the relative paths in the arguments
            // resolve against the files Write made.
            var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = _dir, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "SqlCatPP.dll"));
            foreach (var a in args) psi.ArgumentList.Add(a);
            // Inherited SqlCatPP.* variables are removed so options from the runner's own
            // environment cannot change the result; ToList copies the keys before the collection
            // is modified.
            foreach (var key in psi.Environment.Keys.Where(k => k.StartsWith("SqlCatPP.", StringComparison.OrdinalIgnoreCase)).ToList())
                psi.Environment.Remove(key);
            // Splits at the first '=', so a value such as "d/x.sql" or one holding '=' passes
            // through intact.
            foreach (var e in env) psi.Environment[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            using var p = Process.Start(psi);
            // Standard error is drained asynchronously while standard output is read, so a full
            // buffer on either pipe cannot block the child; the console text is stdout followed by
            // stderr.
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd() + err.Result;
            p.WaitForExit();
            return (p.ExitCode, output);
        }

        /// <summary>
        /// Splitting "" would give one empty argument, which is why the caller maps "" to no
        /// arguments at all.
        /// </summary>
        static string[] Args(string line) => line.Split(' ');

        [Theory]
        [InlineData("", 0, "Supported parameters")]
        [InlineData("a.sql b.sql", 1, "Incorrect number of command-line arguments")]
        [InlineData("- - - - out.sql", 1, "Neither <ScriptSourcePattern>-parameter (#2) nor <SubfolderSourcePattern>-parameter (#4)")]
        public void Syntax_and_argument_errors(string args, int code, string message)
        {
            var r = Run(args == "" ? new string[0] : Args(args));
            Assert.Equal(code, r.Code);
            Assert.Contains(message, r.Console);
        }

        [Theory]
        [InlineData("0")]
        [InlineData("1")]
        public void Concatenates_settings_initial_subfolders_then_pattern(string outputAsAnsi)
        {
            // Files are written out of the expected order (y before x, b before a), so the result
            // proves the program sorts them.
            Write("set.sql=-- set é", "init.sql=-- init", "sub2/y.sql=-- y", "sub1/x.sql=-- x", "pat/b.sql=-- b", "pat/a.sql=-- a");
            var r = Run(Args("set.sql pat/*.sql init.sql sub* all.sql"), "SqlCatPP.OutputAsANSI=" + outputAsAnsi);
            Assert.Equal(0, r.Code);
            // Expected order: settings, then the initial file, then each subfolder by name, then
            // the pattern's files by name.
            var text = "-- set é\n-- init\n-- x\n-- y\n-- a\n-- b\n";
            // With OutputAsANSI=1 the bytes are code page 1252 without a preamble, otherwise UTF-8
            // after the EF BB BF mark; "é" tells them apart, one byte against two.
            var expected = outputAsAnsi == "1" ? CodePagesEncodingProvider.Instance.GetEncoding(1252).GetBytes(text)
                                               : new byte[] { 0xEF, 0xBB, 0xBF }.Concat(Encoding.UTF8.GetBytes(text)).ToArray();
            Assert.Equal(expected, File.ReadAllBytes(Path.Combine(_dir, "all.sql")));
        }

        [Fact]
        public void Orders_folder_by_name_order_list_and_prefixes()
        {
            // "!z" has the '!' prefix, ".d" is a dot file named in the order list, ";skip.sql"
            // starts with ';', and the list's own "; comment" line names no file.
            Write("f/b.sql=b", "f/A.sql=A", "f/c.sql=c", "f/!z.sql=!z", "f/.d.sql=.d", "f/;skip.sql=skip", "f/$sql_order.list=; comment|c.sql|.d.sql");
            Assert.Equal(0, Run(Args("- - - f out.sql")).Code);
            // Trace of the expected text: "!z" first, then c and .d in list order, then the
            // remaining A and b by name; ";skip.sql" and the list file do not appear.
            Assert.Equal("!z\nc\n.d\nA\nb\n", Read("out.sql"));
        }

        [Theory]
        [InlineData("0", 1)]
        [InlineData("1", 0)]
        public void Unlisted_dot_file_is_an_error_or_a_warning(string errorAsWarn, int code)
        {
            // ".d.sql" is a dot file absent from the list, which contains only a.sql; the message
            // appears either way and only the exit code depends on OrderListErrorAsWarn.
            Write("f/a.sql=a", "f/.d.sql=d", "f/$sql_order.list=a.sql");
            var r = Run(Args("- - - f out.sql"), "SqlCatPP.OrderListErrorAsWarn=" + errorAsWarn);
            Assert.Equal(code, r.Code);
            Assert.Contains("Dot prefixed (\".\") file \"f/.d.sql\" is not specified in the order list.", r.Console);
        }

        [Theory]
        [InlineData("", ":SetVar Tbl \"T1\"\n--:SetVar Tbl \"T1\"\nSELECT $(Tbl), '$(CAT_ENV)';\n:r inc.sql\n")]
        [InlineData("SqlCatPP.ProcessDirectives=1", "--:SetVar Tbl \"T1\"\nSELECT T1, 'E1';\nSELECT T1;\n")]
        public void SetVar_variables_and_r_inclusion(string option, string expected)
        {
            Write("main.sql=:SetVar Tbl \"T1\"|SELECT $(Tbl), '$(CAT_ENV)';|:r inc.sql", "inc.sql=SELECT $(Tbl);");
            var r = Run(Args("- main.sql - - out.sql"), option == "" ? new[] { "CAT_ENV=E1" } : new[] { "CAT_ENV=E1", option });
            Assert.Equal(0, r.Code);
            Assert.Equal(expected, Read("out.sql"));
        }

        [Fact]
        public void Directive_after_a_string_spanning_lines_is_processed()
        {
            // The first quoted literal, with doubled quotes, runs across a line break; the ":r" on
            // the third line must still be seen as a directive, so the literal has to be tracked
            // to its closing quote.
            Write("main.sql=SELECT 'it''s|a''b';|:r inc.sql", "inc.sql=SELECT 1;");
            var r = Run(Args("- main.sql - - out.sql"), "SqlCatPP.ProcessDirectives=1");
            Assert.Equal(0, r.Code);
            Assert.Equal("SELECT 'it''s\na''b';\nSELECT 1;\n", Read("out.sql"));
        }

        [Theory]
        [InlineData("SqlCatPP.Bogus=1", "x", 1, "Unknown/unsupported additional parameter (environment variable): \"SqlCatPP.Bogus\"")]
        [InlineData("SqlCatPP.ProcessDirectives=yes", "x", 1, "Incorrect value of additional parameter (environment variable): \"SqlCatPP.ProcessDirectives\"")]
        [InlineData("SqlCatPP.ProcessDirectives=1", "$(NOT_SET_VAR)", 1, "Insertion variable is not defined: \"NOT_SET_VAR\"")]
        [InlineData("SqlCatPP.ProcessDirectives=1", ":r", 1, "Incorrect \":r\"-directive.")]
        [InlineData("SqlCatPP.InsertSetVarComments=0", ":SetVar A \"1\"", 0, ":SetVar A \"1\"\n")]
        [InlineData("SqlCatPP.CheckInputForANSI=1", "é€ж", 1, "Character 0x0436 does not comply to ANSI code-page")]
        [InlineData("SqlCatPP.CheckInputForANSI=1", "é€", 0, "é€\n")]
        [InlineData("SqlCatPP.DefaultInputEncodingUTF8=0", "é", 0, "Ã©\n")]
        [InlineData("SqlCatPP.OutputFileName=d/x.sql", "x", 1, "Parameter \"OutputFileName\" must not contain directory separators")]
        [InlineData("SqlCatPP.Generated.OrderHeadingChar=a", "x", 1, "english capital letter or decimal digit was expected")]
        public void Environment_options(string option, string input, int code, string expected)
        {
            Write("in.sql=" + input);
            var r = Run(Args("- in.sql - - out.sql"), option);
            Assert.Equal(code, r.Code);
            // Successful rows are checked against the output file, failing rows against the
            // console text.
            Assert.Contains(expected, code == 0 ? Read("out.sql") : r.Console);
        }

        [Theory]
        [InlineData("0", 1)]
        [InlineData("1", 0)]
        public void Empty_result_needs_AllowEmptyResult(string allow, int code)
        {
            // "empty/" is an empty subfolder, so nothing besides the settings file is found; exit
            // code 1 follows unless AllowEmptyResult=1.
            Write("set.sql=-- set", "empty/");
            var r = Run(Args("set.sql - - empty out.sql"), "SqlCatPP.AllowEmptyResult=" + allow);
            Assert.Equal(code, r.Code);
        }

        [Fact]
        public void Explicit_copy_is_written_read_only()
        {
            Write("a.sql=-- a");
            Assert.Equal(0, Run(Args("- a.sql - - out.sql"), "SqlCatPP.OutputFolderPath=copy", "SqlCatPP.OutputFileName=cat.sql").Code);
            // The copy under OutputFolderPath/OutputFileName must match out.sql byte for byte and
            // carry the read-only attribute.
            Assert.Equal(File.ReadAllBytes(Path.Combine(_dir, "out.sql")), File.ReadAllBytes(Path.Combine(_dir, "copy/cat.sql")));
            Assert.True(File.GetAttributes(Path.Combine(_dir, "copy/cat.sql")).HasFlag(FileAttributes.ReadOnly));
        }

        [Theory]
        [InlineData("0")]
        [InlineData("1")] // posterior cleanup, with no explicit copy set
        public void Generated_ordered_files_replace_those_of_the_same_heading(string restore)
        {
            // Trace: "!b.sql" is ordered first and written as A000.b.sql with its '!' dropped,
            // "a.sql" becomes A001.a.sql; the old A-heading file and the unheaded old.sql are
            // removed, while B000.x.sql, under another heading, stays.
            Write("p/a.sql=-- a", "p/!b.sql=-- b", "gen/old.sql=old", "gen/A005.z.sql=z", "gen/B000.x.sql=x");
            var r = Run(Args("- p/*.sql - - out.sql"), "SqlCatPP.Generated.GenerationOn=1", "SqlCatPP.Generated.FolderPath=gen",
                "SqlCatPP.Generated.OrderedWithCleanup=1", "SqlCatPP.Generated.OrderHeadingChar=A", "SqlCatPP.Generated.RestoreDateIfSameContent=" + restore);
            Assert.Equal(0, r.Code);
            Assert.Equal(new[] { "A000.b.sql", "A001.a.sql", "B000.x.sql" }, Directory.GetFiles(Path.Combine(_dir, "gen")).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("-- a\n", Read("gen/A001.a.sql"));
            Assert.True(File.GetAttributes(Path.Combine(_dir, "gen/A001.a.sql")).HasFlag(FileAttributes.ReadOnly));
        }

        [Theory]
        [InlineData("0", false)]
        [InlineData("1", true)]
        public void Generated_file_keeps_its_date_if_content_is_same(string restore, bool kept)
        {
            Write("a.sql=-- a", "gen/a.sql=-- a");
            // A fixed old write time lets the test tell whether the program rewrote the file's
            // date.
            var old = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            File.SetLastWriteTimeUtc(Path.Combine(_dir, "gen/a.sql"), old);
            var r = Run(Args("- a.sql - - out.sql"), "SqlCatPP.Generated.GenerationOn=1", "SqlCatPP.Generated.FolderPath=gen",
                "SqlCatPP.Generated.RestoreDateIfSameContent=" + restore);
            Assert.Equal(0, r.Code);
            // The file already holds the same text, so only with RestoreDateIfSameContent=1 does
            // its write time remain the old value.
            Assert.Equal(kept, File.GetLastWriteTimeUtc(Path.Combine(_dir, "gen/a.sql")) == old);
        }

        [Theory]
        [InlineData("- a.sql - - out.sql", 0, "a.sql")]
        [InlineData("- nofile.sql - - out.sql", 1, "File not found: \"nofile.sql\".")]
        [InlineData("- a.sql - - out.sql", -1, "IOException")]
        public void Exit_codes(string args, int code, string message)
        {
            // "gen" is a plain file here, so generating into it as a folder makes the program fail
            // with an IOException.
            Write("a.sql=-- a", "gen=not a folder");
            var r = Run(Args(args), code == -1 ? new[] { "SqlCatPP.Generated.GenerationOn=1", "SqlCatPP.Generated.FolderPath=gen" } : new string[0]);
            // Exit codes are read through sbyte because on Unix a code of -1 comes back as 255.
            Assert.Equal(code, (int)(sbyte)r.Code);
            Assert.Contains(message, r.Console);
        }
    }
}
