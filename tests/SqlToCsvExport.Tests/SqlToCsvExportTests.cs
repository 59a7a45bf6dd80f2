/*
 * In-process tests of the SQL-to-CSV export program against a real database. TestDatabase, shared
 * by the whole class as an xUnit fixture, builds the database, its table with two rows, two
 * procedures and a read-only login. Each test sets its options as process environment variables
 * with Env, and Run then puts Program's static fields back to their first values, sends the
 * console to a buffer, switches the current directory to a temporary folder and calls the entry
 * point. Tests compare the exit code, the console text and the CSV files written; Dispose removes
 * the variables and the folder.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using SqlToCsvExport;
using Xunit;

namespace SqlToCsvExport.Tests
{
	/// <summary>The test database: a table, two procedures and a SQL login, made as root over the socket.</summary>
	public sealed class TestDatabase
	{
		public const string Name = "sqltocsvexport_tests";
		public const string Login = "sqltocsvexport_test", Password = "pw-1";

		public TestDatabase()
		{
			// Pooling is off so each connection is truly opened and closed.
			using var c = new SqlConnection("Data Source=.;Integrated Security=True;Pooling=False");
			try { c.Open(); }
			catch (SqlException)
			{
				// the server is not up yet: the repository's start script starts it (and loads the schemas)
				var dir = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "stubs/SqlClient/start-mariadb.sh"))) dir = Path.GetDirectoryName(dir);
				// The script is found by walking up from the build folder, and WaitForExit makes
				// the single retry below happen only after it has finished.
				Process.Start("bash", Path.Combine(dir, "stubs/SqlClient/start-mariadb.sh")).WaitForExit();
				c.Open();
			}
			// IF NOT EXISTS and CREATE OR REPLACE let this setup run again on a database left by
			// an earlier run.
			Exec(c, "CREATE DATABASE IF NOT EXISTS " + Name + " CHARACTER SET utf8mb4");
			Exec(c, "USE " + Name);
			Exec(c, "CREATE OR REPLACE TABLE Items (ID INT PRIMARY KEY, Name VARCHAR(50), Price DECIMAL(10,2), Added DATETIME, Data VARBINARY(8))");
			// Row 1's name holds the separator ';', double quotes and a line break, and its data
			// holds the bytes 0A and FF; these values drive the quoting, substitution and hex
			// checks.
			Exec(c, "INSERT INTO Items VALUES (@id, @name, @price, @added, @data)",
				("@id", 1), ("@name", "a;\"b\"\nc"), ("@price", 2.25m), ("@added", new DateTime(2024, 1, 2, 3, 4, 5)), ("@data", new byte[] { 0x0A, 0xFF }));
			// Row 2 has a name with letters outside the ANSI code page plus "é", and NULL in the
			// other columns, which export as empty fields.
			Exec(c, "INSERT INTO Items VALUES (@id, @name, NULL, NULL, NULL)", ("@id", 2), ("@name", "Привет é"));
			// The procedure returns two result sets: one row with CSVBaseName naming the file,
			// then the data; MinId 2 gives the file "rows_from_2.csv".
			Exec(c, @"CREATE OR REPLACE PROCEDURE `Export::Rows`(IN MinId INT)
				BEGIN
					SELECT CONCAT('rows_from_', MinId) AS CSVBaseName;
					SELECT ID, Name FROM Items WHERE ID >= MinId ORDER BY ID;
				END");
			// This procedure returns no CSVBaseName column and so serves the failure case.
			Exec(c, "CREATE OR REPLACE PROCEDURE `Export::NoBaseName`() SELECT ID FROM Items");
			// The login may only SELECT from the test database; its password is passed as a
			// parameter.
			Exec(c, "CREATE OR REPLACE USER '" + Login + "'@'localhost' IDENTIFIED BY @password", ("@password", Password));
			Exec(c, "GRANT SELECT ON " + Name + ".* TO '" + Login + "'@'localhost'");
		}

		static void Exec(SqlConnection c, string sql, params (string Name, object Value)[] values)
		{
			using var cmd = new SqlCommand(sql, c);
			foreach (var (name, value) in values) cmd.Parameters.Add(new SqlParameter(name, value));
			cmd.ExecuteNonQuery();
		}
	}

	/// <summary>
	/// Each test runs the program as its start does: the entry point Startup.Main, which joins
	/// Program.Run, with its exit code and console output. Program keeps its settings in static
	/// fields (one run per process), so they are put back to their first values before each run.
	/// </summary>
	public class SqlToCsvExportTests : IClassFixture<TestDatabase>, IDisposable
	{
		/// <summary>
		/// Captures Program's static fields that are neither const nor readonly, once, when this
		/// type is first used, so every run can start from those same values.
		/// </summary>
		static readonly Dictionary<FieldInfo, object> InitialState = typeof(Program)
			.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)
			.ToDictionary(f => f, f => f.GetValue(null));

		readonly string dir = Directory.CreateTempSubdirectory("sqltocsvexport").FullName;
		readonly List<string> envNames = new List<string>();

		public void Dispose()
		{
			// Setting a variable to null removes it, so the options of one test do not reach the
			// next run in the same process.
			foreach (var name in envNames) Environment.SetEnvironmentVariable(name, null);
			Directory.Delete(dir, true);
		}

		void Env(string assignments)
		{
			// Entries are separated by '|' and split at the first '='; RemoveEmptyEntries makes ""
			// set nothing.
			foreach (var a in assignments.Split('|', StringSplitOptions.RemoveEmptyEntries))
			{
				var name = a.Substring(0, a.IndexOf('='));
				envNames.Add(name);
				Environment.SetEnvironmentVariable(name, a.Substring(name.Length + 1));
			}
		}

		(int ExitCode, string Output) Run(params string[] args)
		{
			// Program keeps its settings in statics, so without this reset a later run would see
			// the previous run's options.
			foreach (var f in InitialState) f.Key.SetValue(null, f.Value);
			var output = new StringWriter();
			var stdout = Console.Out;
			var cwd = Directory.GetCurrentDirectory();
			Console.SetOut(output);
			Directory.SetCurrentDirectory(dir);
			// The finally block puts back the console and current directory even when the entry
			// point throws.
			try { return ((int)typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args }), output.ToString()); }
			finally { Console.SetOut(stdout); Directory.SetCurrentDirectory(cwd); }
		}

		string Script(string text) { var path = Path.Combine(dir, "query.sql"); File.WriteAllText(path, text); return path; }

		[Fact]
		public void NoArguments_PrintsHeaderAndSyntax()
		{
			var (exitCode, output) = Run();
			Assert.Equal(0, exitCode);
			Assert.Contains("=== SqlToCsvExport Utility", output);
			Assert.Contains("Syntax: SqlToCsvExport \"<Server>\" \"<Database>\"", output);
			Assert.Contains("SqlToCsvExport.ExportInUTF8", output);
		}

		[Fact]
		public void ScriptMode_ExpandsSetVarsAndEnvironment_CutsTrailingGo_WritesFirstResultSet()
		{
			Env("CSVEXPORT_TEST_COLUMN=Name");
			// The script shows: :SETVAR MinId used as $(minid) in another case, an environment
			// variable supplying a column name, an undefined variable inside a comment left alone,
			// a second result set, and a trailing GO followed by blank lines.
			var script = Script(":SETVAR MinId \"2\"\n-- $(NOT_DEFINED) stays in a comment\nSELECT ID, $(CSVEXPORT_TEST_COLUMN) FROM Items WHERE ID >= $(minid);\nSELECT 'second result set is not written';\nGO\n\n");

			Assert.Equal(0, Run("localhost", TestDatabase.Name, script, Path.Combine(dir, "given.csv")).ExitCode);
			// Header row numbered "0", then row 2 only; each of the six letters outside the code
			// page becomes '#', while "é" is kept.
			Assert.Equal("\"0\";\"ID\";\"Name\"\r\n\"1\";\"2\";\"###### é\"\r\n".Replace("\r\n", Environment.NewLine), File.ReadAllText(Path.Combine(dir, "given.csv")));

			// With no output path, the CSV is written beside the script with its extension
			// changed, query.sql giving query.csv.
			Assert.Equal(0, Run("localhost", TestDatabase.Name, script).ExitCode); // beside the script
			Assert.Equal(File.ReadAllText(Path.Combine(dir, "given.csv")), File.ReadAllText(Path.Combine(dir, "query.csv")));
		}

		[Fact]
		public void StoredProcedureMode_FirstResultSetNamesTheFile_SecondIsTheData()
		{
			var (exitCode, output) = Run("localhost", TestDatabase.Name, "Export::Rows", "@MinId = 2");
			Assert.True(exitCode == 0, output);
			Assert.Equal("\"0\";\"ID\";\"Name\"" + Environment.NewLine + "\"1\";\"2\";\"###### é\"" + Environment.NewLine,
				File.ReadAllText(Path.Combine(dir, "rows_from_2.csv")));
		}

		[Fact]
		public void Login_SqlUserWithPasswordFromNamedVariable()
		{
			// $sql_user gives the login and $sql_password_var names another variable that holds
			// the password.
			Env("$sql_user=" + TestDatabase.Login + "|$sql_password_var=CSVEXPORT_TEST_PW|CSVEXPORT_TEST_PW=" + TestDatabase.Password);
			var (exitCode, output) = Run("localhost", TestDatabase.Name, Script("SELECT CURRENT_USER() AS U"), Path.Combine(dir, "u.csv"));
			Assert.True(exitCode == 0, output);
			Assert.Contains("(" + TestDatabase.Login + ")", output);
			// The query's result is the login followed by "@localhost", proving the export ran as
			// that login.
			Assert.Contains(TestDatabase.Login + "@localhost", File.ReadAllText(Path.Combine(dir, "u.csv")));
		}

		[Theory]
		// defaults: header, record numbers, ';', quotes (doubled inside), '#' for control characters
		// and for letters outside the ANSI code page, invariant numbers, yyyy-MM-dd HH:mm:ss, 0x hex, UTF-8 with BOM
		[InlineData("", true,
			"\"0\";\"ID\";\"Name\";\"Price\";\"Added\";\"Data\"|\"1\";\"1\";\"a;\"\"b\"\"#c\";\"2.25\";\"2024-01-02 03:04:05\";\"0x0AFF\"|\"2\";\"2\";\"###### é\";\"\";\"\";\"\"")]
		[InlineData("SqlToCsvExport.InsertColHeaders=0|SqlToCsvExport.InsertRecNoColumn=0", true,
			"\"1\";\"a;\"\"b\"\"#c\";\"2.25\";\"2024-01-02 03:04:05\";\"0x0AFF\"|\"2\";\"###### é\";\"\";\"\";\"\"")]
		// quotes only where a value holds the separator or a quote; ANSI code page output (Windows-1252 here)
		[InlineData("SqlToCsvExport.ColSepChar=,|SqlToCsvExport.EmbraceAllWithQuotes=0|SqlToCsvExport.IncorrectCharSubst=_|SqlToCsvExport.RecNoCaption=No|SqlToCsvExport.SuppressAlienLetters=0|SqlToCsvExport.ExportInUTF8=0", false,
			"No,ID,Name,Price,Added,Data|1,1,\"a;\"\"b\"\"_c\",2.25,2024-01-02 03:04:05,0x0AFF|2,2,?????? é,,,")]
		public void CsvOptionsAndValueFormats(string options, bool utf8, string expectedLines)
		{
			Env(options);
			var csv = Path.Combine(dir, "rows.csv");
			Assert.Equal(0, Run("localhost", TestDatabase.Name, Script("SELECT ID, Name, Price, Added, Data FROM Items ORDER BY ID"), csv).ExitCode);
			var bytes = File.ReadAllBytes(csv);
			var bom = Encoding.UTF8.GetPreamble();
			// The UTF-8 preamble must be present exactly when UTF-8 output is expected.
			Assert.Equal(utf8, bytes.Take(3).SequenceEqual(bom));
			var text = utf8 ? Encoding.UTF8.GetString(bytes, 3, bytes.Length - 3) : CodePagesEncodingProvider.Instance.GetEncoding(1252).GetString(bytes);
			Assert.Equal(expectedLines.Replace("|", Environment.NewLine) + Environment.NewLine, text);
		}

		[Theory]
		[InlineData("no_such_database", "SELECT 1", "", "Unknown database 'no_such_database'")]
		[InlineData(TestDatabase.Name, ":SETVARX A \"1\"\nSELECT 1", "", "Unknown proprocessor instrunction (\":...\") in line 1.")]
		[InlineData(TestDatabase.Name, "SELECT $(CSVEXPORT_TEST_UNDEFINED)", "", "Inserted environment variable is not defined or empty: $(CSVEXPORT_TEST_UNDEFINED).")]
		[InlineData(TestDatabase.Name, "SELECT 1", "SqlToCsvExport.Unknown=1", "Unknown/unsupported additional parameter (environment variable): \"SqlToCsvExport.Unknown\"")]
		[InlineData(TestDatabase.Name, "SELECT 1", "SqlToCsvExport.InsertColHeaders=yes", "Incorrect value of additional parameter (environment variable): \"SqlToCsvExport.InsertColHeaders\"")]
		[InlineData(TestDatabase.Name, "SELECT 1", "$sql_user=" + TestDatabase.Login + "|$sql_password_var=CSVEXPORT_TEST_PW|CSVEXPORT_TEST_PW=wrong", "Access denied for user 'sqltocsvexport_test'")]
		[InlineData(TestDatabase.Name, "Export::NoBaseName", "", "CSV-file base name field not found: \"CSVBaseName\".")]
		public void Failures_PrintTheReason_AndExitWithOne(string database, string scriptOrProcedure, string environment, string message)
		{
			Env(environment);
			// A source starting with "Export::" is passed as a procedure name; anything else is
			// written to a script file first.
			var source = scriptOrProcedure.StartsWith("Export::") ? scriptOrProcedure : Script(scriptOrProcedure);
			var (exitCode, output) = Run("localhost", database, source);
			Assert.Equal(1, exitCode);
			Assert.Contains(message, output);
		}
	}
}
