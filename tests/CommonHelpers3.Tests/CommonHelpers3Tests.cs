/*
 * Integration tests for CommonHelpers3 run against a live database built by the TestDatabase
 * fixture. The fixture creates a Books table with two rows by ann and a procedure that returns
 * rows together with return value, status and message output parameters. Each test instance sets
 * the static connection string accessor before running. The tests then exercise HSP through
 * HDbAccessPerformer, formatted HDbQuery queries and HOuterConnection transactions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using CommonHelpers;
using Xunit;

namespace CommonHelpers3.Tests
{
	/// <summary>The test database: a table and a procedure with the result parameters HSP adds, made as root over the socket.</summary>
	public sealed class TestDatabase
	{
		public const string Name = "commonhelpers3_tests";

		public TestDatabase()
		{
			// Pooling is off, so each open makes a real new connection.
			using var c = new SqlConnection("Data Source=.;Integrated Security=True;Pooling=False");
			// If the first open fails, the code walks up from the test output folder until it
			// finds the start script, runs it with bash, waits for it to exit, and retries the
			// open once.
			try { c.Open(); }
			catch (SqlException)
			{
				// the server is not up yet: the repository's start script starts it (and loads the schemas)
				var dir = AppContext.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "stubs/SqlClient/start-mariadb.sh"))) dir = Path.GetDirectoryName(dir);
				Process.Start("bash", Path.Combine(dir, "stubs/SqlClient/start-mariadb.sh")).WaitForExit();
				c.Open();
			}
			// IF NOT EXISTS and CREATE OR REPLACE let every run rebuild the same two rows: First
			// 2001 and Second 2002 by ann.
			Exec(c, "CREATE DATABASE IF NOT EXISTS " + Name + " CHARACTER SET utf8mb4");
			Exec(c, "USE " + Name);
			Exec(c, "CREATE OR REPLACE TABLE Books (Title VARCHAR(50), Author VARCHAR(50), Year INT)");
			// The values go in as parameters, not as SQL text.
			Exec(c, "INSERT INTO Books VALUES (@t1, @a, @y1), (@t2, @a, @y2)", ("@t1", "First"), ("@t2", "Second"), ("@a", "ann"), ("@y1", 2001), ("@y2", 2002));
			// HSP.AddResultParameters: the return value, Status (a GUID) and Message
			Exec(c, @"CREATE OR REPLACE PROCEDURE `CH3::Books`(IN Author VARCHAR(50), OUT Status CHAR(36), OUT Message TEXT, OUT RETURN_VALUE INT)
				BEGIN
					IF NOT EXISTS (SELECT 1 FROM Books b WHERE b.Author = Author) THEN
						SET RETURN_VALUE = 1, Status = '6f9619ff-8b86-d011-b42d-00c04fc964ff', Message = CONCAT('No books of ', Author);
					ELSE
						SET RETURN_VALUE = 0;
					END IF;
					SELECT Title, Year FROM Books b WHERE b.Author = Author ORDER BY Year;
				END");
		}

		/// <summary>
		/// Each name/value tuple becomes one SqlParameter, and the command is disposed after it has
		/// run.
		/// </summary>
		static void Exec(SqlConnection c, string sql, params (string Name, object Value)[] values)
		{
			using var cmd = new SqlCommand(sql, c);
			foreach (var (name, value) in values) cmd.Parameters.Add(new SqlParameter(name, value));
			cmd.ExecuteNonQuery();
		}
	}

	/// <summary>A row of the procedure's result set, read from the current record by column name.</summary>
	public class Book : HResultSetItemBase
	{
		public string Title = STR("Title");
		public int Year = INT("Year");
	}

	public class CommonHelpers3Tests : IClassFixture<TestDatabase>
	{
		public CommonHelpers3Tests()
		{
			// The accessor is static, and the context constructor calls it each time a context is
			// created.
			HQueryExecContextBase.ConnectionStringAccessor = () => "Data Source=.;Initial Catalog=" + TestDatabase.Name + ";Integrated Security=True;Pooling=False";
		}

		[Fact]
		public void Initialize_ThirdAssemblyUsage_FindsCommonHelpers3()
		{
			CommonHelpersLibrary.Initialize(CommonHelpersInitFlags.ThirdAssemblyUsage);
			// ThirdAssemblyUsage makes the loader return the very assembly that defines HSP.
			Assert.Same(typeof(HSP).Assembly, CommonHelpersLibrary.GetOrLoadCommonHelpersAssembly_3());
		}

		[Theory]
		[InlineData("ann", true, "First 2001, Second 2002")]
		[InlineData("bob", false, "")]
		public async Task HSP_RunsTheProcedure_RowsAndResultParameters(string author, bool success, string books)
		{
			// The lambda runs under the procedure name "CH3::Books". Record.Exception captures any
			// verification failure as a value, so it can be asserted after the call ends.
			var result = await HDbAccessPerformer.Do_A("CH3::Books", async () =>
			{
				var (resultParameters, command) = HSP.PrepareCommand(new SqlParameter("@Author", author));
				var list = await HSP.DoReaderCommand_A<Book>(command);
				return (list, HSP.Success(resultParameters), HSP.Status(resultParameters),
					Record.Exception(() => HSP.VerifyResultParameters(resultParameters)));
			});

			Assert.Equal(books, string.Join(", ", result.list.ConvertAll(b => b.Title + " " + b.Year)));
			Assert.Equal(success, result.Item2);
			// For ann the procedure leaves Status unset, and the expected status is Guid.Empty.
			// For bob it is the fixed GUID from the procedure body.
			Assert.Equal(success ? Guid.Empty : new Guid("6f9619ff-8b86-d011-b42d-00c04fc964ff"), result.Item3);
			if (success)
				Assert.Null(result.Item4);
			else
				Assert.Equal("Stored procedure [CH3::Books] has unexpectedly returned non-successful result." + Environment.NewLine + "No books of bob",
					Assert.IsType<HDatabaseException>(result.Item4).Message);
		}

		[Fact]
		public async Task HSP_DoReaderCommandVerify_ChecksTheResultParametersAfterTheRows()
		{
			var e = await Assert.ThrowsAsync<HDatabaseException>(() => HDbAccessPerformer.Do_A("CH3::Books", async () =>
			{
				var (resultParameters, command) = HSP.PrepareCommand(new SqlParameter("@Author", "bob"));
				// For bob the rows come back empty, and the verification that follows still throws
				// with the procedure's message at the end.
				return await HSP.DoReaderCommandVerify_A<Book>(resultParameters, command);
			}));

			Assert.EndsWith("No books of bob", e.Message);
		}

		[Fact]
		public async Task HDbQuery_Fmt_SendsTheArgumentsAsValues()
		{
			using (new HDbQuery())
			{
				// The {0} placeholder is filled by a value that is sent as a parameter.
				var list = await HDbQuery.DoReaderCommandFmt_A<Book>("SELECT Title, Year FROM Books WHERE Author = {0} ORDER BY Year", "ann");
				Assert.Equal("First 2001, Second 2002", string.Join(", ", list.ConvertAll(b => b.Title + " " + b.Year)));
			}
		}

		[Fact]
		public async Task HOuterConnection_OpenTransactionA_IsCurrentForTheCaller()
		{
			using (var outer = await HOuterConnection.OpenTransaction_A())
			{
				// The transaction opened inside OpenTransaction_A is still current here in the
				// caller after the await.
				Assert.Same(outer, HOuterConnection.Current);
				Assert.NotNull(HOuterConnection.CurrentNN.Transaction);
			}
			// Disposing the outer connection clears Current again.
			Assert.Null(HOuterConnection.Current);
		}
	}
}
