using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace LnkConverter.Tests
{
    /// <summary>
    /// Each test makes its files in a fresh folder and starts the built program there (Startup.Main,
    /// which joins Program.Run), with the given environment.
    /// </summary>
    public class LnkConverterTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own empty folder under
        /// the temp path.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "LnkConverter.Tests", Guid.NewGuid().ToString("N"));

        public LnkConverterTests() => Directory.CreateDirectory(_dir);
        /// <summary>
        /// Cleanup errors are swallowed so that a leftover file can never fail a test that passed.
        /// </summary>
        public void Dispose() { try { Directory.Delete(_dir, true); } catch { } }

        string P(string path) => Path.Combine(_dir, path);

        void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(P(path)));
            // Input text is written as UTF-8 with a byte-order mark, so the non-ASCII property
            // values keep their characters.
            File.WriteAllText(P(path), text, new UTF8Encoding(true));
        }

        (int Code, string Console) Run(string args, params string[] env)
        {
            var psi = new ProcessStartInfo("dotnet") { WorkingDirectory = _dir, RedirectStandardOutput = true, RedirectStandardError = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LnkConverter.dll"));
            // Arguments are split on spaces, so no single argument passed this way can contain a
            // space.
            foreach (var a in args.Split(' ', StringSplitOptions.RemoveEmptyEntries)) psi.ArgumentList.Add(a);
            // Inherited LnkConverter.* variables are dropped so the runner's own settings cannot
            // change the output. ToList is needed because the loop removes keys from the
            // dictionary it reads.
            foreach (var key in psi.Environment.Keys.Where(k => k.StartsWith("LnkConverter.", StringComparison.OrdinalIgnoreCase)).ToList())
                psi.Environment.Remove(key);
            // An entry without '=' removes that variable, as "LC_ALL" does below. Otherwise
            // everything after the first '=' is the value, so a value may itself contain '='.
            foreach (var e in env)
                if (e.IndexOf('=') < 0) psi.Environment.Remove(e);
                else psi.Environment[e.Substring(0, e.IndexOf('='))] = e.Substring(e.IndexOf('=') + 1);
            using var p = Process.Start(psi);
            // Standard error is drained in the background while standard output is read. Reading
            // both pipes one after the other can deadlock once the child fills the unread pipe.
            var err = p.StandardError.ReadToEndAsync();
            // The console text is all of standard output followed by all of standard error, not
            // interleaved.
            string output = p.StandardOutput.ReadToEnd() + err.Result;
            p.WaitForExit();
            return (p.ExitCode, output);
        }

        /// <summary>
        /// A shortcut in the shell-link layout, made here byte by byte: header (flags, show command,
        /// hot key), link info with an ANSI local path, then description and arguments as Unicode strings.
        /// </summary>
        static byte[] Lnk(string path, string description, string arguments, int showCmd, ushort hotKey)
        {
            var s = new MemoryStream();
            var w = new BinaryWriter(s);
            w.Write(0x4C);
            w.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
            w.Write(0x02 | 0x04 | 0x20 | 0x80);                      // link info, name, arguments, Unicode
            w.Write(0); w.Write(0L); w.Write(0L); w.Write(0L); w.Write(0); w.Write(0);
            // Header bytes: 4 size + 16 class id + 4 flags + 4 attributes + 3×8 times + 4 file
            // size + 4 icon index + 4 show command + 2 hot key + 10 reserved = 76 = 0x4C.
            w.Write(showCmd); w.Write(hotKey); w.Write(new byte[10]);
            // ASCII turns any non-ASCII character into '?', so the path given here must be plain
            // ASCII.
            byte[] ansiPath = Encoding.ASCII.GetBytes(path + "\0");
            // For "C:\Tools\app.exe" the path with its NUL is 17 bytes, so the size is 28 + 17 +
            // 17 + 1 = 63.
            w.Write(0x1C + 0x11 + ansiPath.Length + 1);               // link info: header, volume ID, path, suffix
            // Link info header: header size, flag 1 for volume ID and local path, volume ID
            // offset, local path offset 0x2D, no network part, then the suffix offset.
            w.Write(0x1C); w.Write(1); w.Write(0x1C); w.Write(0x1C + 0x11); w.Write(0); w.Write(0x1C + 0x11 + ansiPath.Length);
            // Volume ID: size 0x11, drive type, serial number, and label offset 0x10, which points
            // at the one empty-label byte after it.
            w.Write(0x11); w.Write(3); w.Write(0x1234); w.Write(0x10); w.Write((byte)0);
            w.Write(ansiPath); w.Write((byte)0);
            // The length prefix counts characters, not bytes, because the Unicode flag is set.
            foreach (var text in new[] { description, arguments }) { w.Write((ushort)text.Length); w.Write(Encoding.Unicode.GetBytes(text)); }
            // Four zero bytes end the extra-data section.
            w.Write(0);
            return s.ToArray();
        }

        /// <summary>
        /// The round-trip test compares this text with the program's own output exactly, so
        /// property order, the " = " spacing and "\n" line ends must match what the program writes.
        /// </summary>
        const string ShortcutText =
            "Arguments = -v \"a b\"\nDescription = Démo — ярлык\nHotKey = 0x0641\nIconIndex = 2\nIconPath = C:\\Tools\\app.ico\n" +
            "Path = C:\\Tools\\app.exe\nShowCmd = 3\nWorkingDirectory = %USERPROFILE%\\work\nRunAsAdministrator = 1\n";

        [Theory]
        [InlineData("")]
        [InlineData("/?")]
        public void Syntax_is_printed_without_arguments_or_with_the_help_key(string args)
        {
            var r = Run(args);
            Assert.Equal(0, r.Code);
            Assert.Contains("LnkConverter <File.lnk.txt> ──── transformation of file \".lnk.txt\" to \".lnk\"", r.Console);
            Assert.Contains("COMPLETED", r.Console);
        }

        [Fact]
        public void Lnk_becomes_the_text_of_its_properties()
        {
            File.WriteAllBytes(P("App.lnk"), Lnk(@"C:\Tools\app.exe", "Démo — ярлык", "-v \"a b\"", 3, 0x0641));

            var r = Run("App.lnk");

            Assert.Equal(0, r.Code);
            string[] lines = File.ReadAllLines(P("App.lnk.txt"));
            Assert.Contains(@"Path = C:\Tools\app.exe", lines);
            Assert.Contains("Description = Démo — ярлык", lines);
            Assert.Contains("Arguments = -v \"a b\"", lines);
            Assert.Contains("ShowCmd = 3", lines);
            Assert.Contains("HotKey = 0x0641", lines);
            Assert.False(File.Exists(P("LnkConverter.ErrorLog.txt")));
        }

        [Fact]
        public void Text_becomes_a_read_only_lnk_that_reads_back_equal()
        {
            Write("App.lnk.txt", ShortcutText);

            Assert.Equal(0, Run("App.lnk.txt").Code);
            Assert.True(File.GetAttributes(P("App.lnk")).HasFlag(FileAttributes.ReadOnly));

            // The source is moved aside so the next run writes a fresh App.lnk.txt while the
            // original stays for comparison.
            File.Move(P("App.lnk.txt"), P("original.txt"));
            Assert.Equal(0, Run("App.lnk").Code);
            Assert.Equal(File.ReadAllText(P("original.txt")), File.ReadAllText(P("App.lnk.txt")));
        }

        [Fact]
        public void Folder_converts_both_ways_copying_other_files_and_keeping_failures()
        {
            // The upper-case suffix shows that folder names are matched without regard to case;
            // the output folder keeps the case, becoming "Set.LNK".
            Write("Set.LNK.TXT/a.lnk.txt", "Path = C:\\Tools\\a.exe\nArguments = -x\n");
            Write("Set.LNK.TXT/sub/b.lnk.txt", "Path = D:\\Data\n");
            Write("Set.LNK.TXT/readme.md", "hello\n");
            Write("Set.LNK.TXT/bad.lnk.txt", "no property here\n");

            var toLnk = Run("Set.LNK.TXT");

            // Exit code 1 reports the single failure even though every other file was still
            // converted or copied.
            Assert.Equal(1, toLnk.Code);
            // Copied files count as created, so readme.md is one of the three.
            Assert.Matches(@"Files passed\s*:\s*4\s+Files created\s*:\s*3\s+Files failed\s*:\s*1", toLnk.Console);
            Assert.True(File.Exists(P("Set.LNK/a.lnk")) && File.Exists(P("Set.LNK/sub/b.lnk")) && File.Exists(P("Set.LNK/readme.md")));
            Assert.False(File.Exists(P("Set.LNK/bad.lnk")));
            Assert.Contains("Syntax error in file: \"Set.LNK.TXT/bad.lnk.txt\" (line: 1).", File.ReadAllText(P("LnkConverter.ErrorLog.txt")));

            Directory.Move(P("Set.LNK.TXT"), P("original"));
            // This file cannot be read as a shortcut; it must come back as a copy named
            // ".lnk.unsuccess".
            File.WriteAllText(P("Set.LNK/broken.lnk"), "not a shortcut");

            var toText = Run("Set.LNK");

            Assert.Equal(1, toText.Code);
            Assert.Matches(@"Files passed\s*:\s*5\s+Files created\s*:\s*4\s+Files failed\s*:\s*1", toText.Console);
            Assert.Contains(@"Path = C:\Tools\a.exe", File.ReadAllLines(P("Set.LNK.TXT/a.lnk.txt")));
            Assert.Contains(@"Path = D:\Data", File.ReadAllLines(P("Set.LNK.TXT/sub/b.lnk.txt")));
            Assert.Equal("hello\n", File.ReadAllText(P("Set.LNK.TXT/readme.md")));
            Assert.Equal("not a shortcut", File.ReadAllText(P("Set.LNK.TXT/broken.lnk.unsuccess")));
        }

        [Fact]
        public void Folder_that_fails_partway_removes_its_temporary_folder()
        {
            // The deepest folder fits the path limit; its copy under "Set.LNK.TXT.TMP" is 8 characters longer.
            string deep = P("Set.LNK");
            while (deep.Length < 3880) deep = Path.Combine(deep, new string('d', 200));
            // Each level adds 201 characters until the path reaches 3880. The last segment then
            // brings it to exactly 4089 characters, so its copy reaches 4097.
            Directory.CreateDirectory(Path.Combine(deep, new string('e', 4089 - deep.Length)));

            var r = Run("Set.LNK");

            Assert.Equal(1, r.Code);
            Assert.Contains("Removing temporary folder: \"Set.LNK.TXT.TMP\"", r.Console);
            Assert.False(Directory.Exists(P("Set.LNK.TXT.TMP")));
        }

        [Theory]
        [InlineData("IconIndex = abc", "IconIndex")]
        [InlineData("ShowCmd = 99999999999", "ShowCmd")]
        public void Bad_integer_property_is_a_syntax_error(string line, string property)
        {
            Write("A.lnk.txt", "Path = C:\\Tools\\a.exe\n" + line + "\n");

            var r = Run("A.lnk.txt");

            Assert.Equal(1, r.Code);
            Assert.Contains("Syntax error in file: \"A.lnk.txt\" (line: 2).", r.Console);
            Assert.Contains("Can not obtain value of property \"" + property + "\" of type \"Integer\".", r.Console);
        }

        [Theory]
        [InlineData("/XDV", @"Path = $(LNKTEST_DIR)\a.exe", @"C:\T\a.exe")]
        [InlineData("/XDV:AllowEmptyValues", @"Path = C:\T\a.exe$(LNKTEST_UNSET)", @"C:\T\a.exe")]
        [InlineData("/CKV", @"Path = %LNKTEST_DIR%\a.exe", @"%LNKTEST_DIR%\a.exe")]
        public void Variable_keys_expand_and_check_references(string key, string line, string target)
        {
            Write("A.lnk.txt", line + "\n");

            Assert.Equal(0, Run("A.lnk.txt " + key, @"LNKTEST_DIR=C:\T").Code);

            File.Move(P("A.lnk.txt"), P("original.txt"));
            // Only the read-back content is checked here, not this run's exit code.
            Run("A.lnk");
            Assert.Contains("Path = " + target, File.ReadAllLines(P("A.lnk.txt")));
        }

        [Theory]
        [InlineData("A.lnk.txt /CKV", @"Path = %LNKTEST_UNSET%\a.exe", "Reference to undetermined or empty variable of environment: \"LNKTEST_UNSET\".")]
        [InlineData("A.lnk.txt /XDV", @"Path = $(LNKTEST_UNSET)\a.exe", "Reference to undetermined or empty variable of environment: \"LNKTEST_UNSET\".")]
        [InlineData("A.lnk.txt /XDV:Other", @"Path = C:\a.exe", "Unknown (unsupported) value: \"Other\".")]
        [InlineData("A.lnk.txt /XDV:Other", @"Path = C:\a.exe", "Character position: #11 (from parameters part of the command line).")]
        [InlineData("A.lnk.txt /XDV:AllowEmptyValues,Other", @"Path = C:\a.exe", "Not more than one switch key argument was expected for: \"/XDV\"")]
        [InlineData("A.lnk /CKV", null, "Keys /CKV and /XDV are permitted only for txt-references (file pattern: *.lnk.txt).")]
        public void Variable_keys_refuse_what_they_can_not_do(string args, string line, string message)
        {
            if (line != null) Write("A.lnk.txt", line + "\n");

            var r = Run(args);

            Assert.Equal(1, r.Code);
            Assert.Contains(message, r.Console);
            // A refused run must leave no shortcut behind.
            Assert.False(File.Exists(P("A.lnk")));
        }

        [Theory]
        [InlineData("LnkConverter.ReducedStartInfo=1", null, "Version:")]
        [InlineData("LnkConverter.ReducedStartInfo=0", "Version: 2021.01.18.0", null)]
        [InlineData("LnkConverter.OutputNormalWidth=40", "\n░░ CONVERTER OF LINK FILES \"LNK\"/\"TXT ░░\n", null)]
        [InlineData("LnkConverter.SuppressUnicodeOutput=1", "?? CONVERTER OF LINK FILES", "░")]
        [InlineData("LnkConverter.SuppressUnicodeOutput=0", "░░ CONVERTER OF LINK FILES", null)]
        public void Environment_options_shape_the_output(string option, string present, string absent)
        {
            // A console whose own code page lacks the box characters shows whether Unicode output is on.
            var r = Run("/?", option, "LANG=en_US.ISO-8859-1", "LC_ALL");

            if (present != null) Assert.Contains(present, r.Console);
            if (absent != null) Assert.DoesNotContain(absent, r.Console);
        }

        [Theory]
        [InlineData("sub/X.lnk", "Input name must be name of file/folder (without path).")]
        [InlineData("Missing.lnk", "File object (file/folder) was not found by input name: \"Missing.lnk\".")]
        [InlineData("X.doc", "Input name of file/folder must have one of following forms: \"*.lnk\" either \"*.lnk.txt\".")]
        public void Wrong_input_names_fail_with_the_programs_message(string name, string message)
        {
            var r = Run(name);

            Assert.Equal(1, r.Code);
            Assert.Contains(message, r.Console);
        }
    }
}
