/*
 * Integration tests for DataHelpers.SQL run against a database the fixture rebuilds for each run.
 * It holds an Item table and three procedures, each ending with status, message and return-value
 * output parameters. Each test opens an HSP or HDbQuery context in a using block, because only one
 * context may exist per async flow and disposal removes it. The tests cover procedure calls and
 * their result parameters, plain and formatted queries, mapping five result sets, reading output
 * parameters, sharing an outer connection and transaction, and database error messages.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DataHelpers.SQL.Tests
{
  /// <summary>The tests' own database on the SQL Server stand-in, made anew for each run.</summary>
  public sealed class TestDatabase
  {
    /// <summary>
    /// This same string is later handed to the context's connection string accessor.
    /// </summary>
    public const string ConnectionString = "Data Source=.;Initial Catalog=DataHelpersSqlTests;Integrated Security=True";
    /// <summary>
    /// This shared tail is appended to every procedure's parameter list, so each call yields
    /// status, message and return value.
    /// </summary>
    const string Result = "OUT status CHAR(36), OUT message VARCHAR(255), OUT RETURN_VALUE INT";

    public TestDatabase()
    {
      // The first connection names no catalog, because the database it targets may not exist yet.
      using (var server = new SqlConnection("Data Source=.;Integrated Security=True"))
      {
        server.Open();
        new SqlCommand("CREATE DATABASE IF NOT EXISTS DataHelpersSqlTests", server).ExecuteNonQuery();
      }
      using var conn = new SqlConnection(ConnectionString);
      conn.Open();
      // CREATE OR REPLACE resets Item to exactly rows 1 'one' and 2 NULL on every run.
      foreach (var sql in new[]
      {
        "CREATE OR REPLACE TABLE Item (Id INT PRIMARY KEY, Name VARCHAR(50) NULL) ENGINE=InnoDB",
        "INSERT INTO Item VALUES (1, 'one'), (2, NULL)",
        // one result set; the return value is the code given, the status empty only for 0
        $"CREATE OR REPLACE PROCEDURE CallCode(IN code INT, {Result}) BEGIN " +
        " SELECT Id AS N, Name AS S FROM Item ORDER BY Id;" +
        " SET status = IF(code = 0, '00000000-0000-0000-0000-000000000000', 'a0d1b2c3-0000-4000-8000-000000000002');" +
        " SET message = CONCAT('code ', code), RETURN_VALUE = code; END",
        // five result sets of 1..5 rows
        $"CREATE OR REPLACE PROCEDURE FiveSets({Result}) BEGIN " +
        " SELECT 1 AS N, NULL AS S; SELECT 1 AS N, 'a' AS S UNION ALL SELECT 2, 'b';" +
        " SELECT Seq AS N, NULL AS S FROM (SELECT 1 AS Seq UNION ALL SELECT 2 UNION ALL SELECT 3) t;" +
        " SELECT Seq AS N, NULL AS S FROM (SELECT 1 AS Seq UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4) t;" +
        " SELECT Seq AS N, NULL AS S FROM (SELECT 1 AS Seq UNION ALL SELECT 2 UNION ALL SELECT 3 UNION ALL SELECT 4 UNION ALL SELECT 5) t;" +
        " SET status = '00000000-0000-0000-0000-000000000000', message = NULL, RETURN_VALUE = 0; END",
        // output parameters only
        $"CREATE OR REPLACE PROCEDURE Outputs(OUT i INT, OUT s VARCHAR(20), OUT sn VARCHAR(20), OUT g CHAR(36), {Result}) BEGIN " +
        " SET i = 42, s = 'text', sn = NULL, g = 'a0d1b2c3-0000-4000-8000-000000000003';" +
        " SET status = '00000000-0000-0000-0000-000000000000', message = 'done', RETURN_VALUE = 0; END",
      })
        new SqlCommand(sql, conn).ExecuteNonQuery();

      // The accessor is set only after the schema exists, so every context created by the tests
      // finds a ready database.
      HQueryExecContextBase.ConnectionStringAccessor = () => ConnectionString;
    }
  }

  /// <summary>A result-set row: column N, and S that may be NULL.</summary>
  public class Row : HResultSetItemBase
  {
    public int N { get; }
    public string S { get; }
    /// <summary>
    /// INT requires a value in N. STR_N accepts NULL, so row 2's S reads as null.
    /// </summary>
    public Row() { N = INT("N"); S = STR_N("S"); }
  }

  public class DataHelpersSqlTests : IClassFixture<TestDatabase>
  {
    /// <summary>
    /// The fixture argument is not used here. Taking it makes xUnit build the database before any
    /// test runs.
    /// </summary>
    public DataHelpersSqlTests(TestDatabase db) { }

    [Theory]
    [InlineData(0)]
    [InlineData(3)]
    public async Task HSP_RunsProcedure_WithReturnValueStatusAndMessage(int code)
    {
      // The HSP becomes this flow's current context, and the using block removes it again at the
      // end.
      using (new HSP("CallCode"))
      {
        var (resultParams, command) = HSP.PrepareCommand(HSqlParam.In("code", code));
        // The command runs on the context's connection, opened on demand.
        command.Connection = await HSP.GetOpenConnection_A();

        if (code == 0)
        {
          // With code 0 the verification passes and both rows come back. Code 3 sets a non-zero
          // return value and status, so verification throws HSPCallException.
          var rows = await HSP.DoReaderCommandVerify_A<Row>(resultParams, command);
          Assert.Equal(new[] { (1, "one"), (2, (string)null) }, rows.Select(r => (r.N, r.S)));
        }
        else
          await Assert.ThrowsAsync<HSPCallException>(() => HSP.DoReaderCommandVerify_A<Row>(resultParams, command));

        // The output parameters can still be read after a failed verification. For code 3 they
        // give RetValue 3, message "code 3", a non-empty status and Success false.
        var result = new HSPCommandResultRV(resultParams);
        Assert.Equal(code, result.RetValue);
        Assert.Equal($"code {code}", result.OutMessage);
        Assert.Equal(code == 0, result.Status == Guid.Empty);
        Assert.Equal(code == 0, new HSPCommandResult(resultParams).Success);
      }
    }

    [Fact]
    public void HSP_PrepareCommand_KeepsItsProcedure_WhenAnotherThreadMakesAnHSP()
    {
      using (new HSP("CallCode"))
      {
        // UnsafeStart does not flow the ExecutionContext, so the thread starts with no current
        // context. It can create and dispose its own HSP without touching this flow's HSP.
        var other = new Thread(() => { using (new HSP("FiveSets")) { } });
        other.UnsafeStart(); // a thread of its own, without this flow's context
        other.Join();
        // PrepareCommand still takes "CallCode" from this flow's own context.
        Assert.Equal("CallCode", HSP.PrepareCommand().command.CommandText);
      }
    }

    [Fact]
    public async Task HSP_TextQueries_RunOnTheContextConnection()
    {
      using (new HSP("CallCode"))
      {
        // A text query can run inside an HSP context, using its connection.
        var rows = await HSP.DoReaderCommand_A<Row>("SELECT Id AS N, Name AS S FROM Item WHERE Id = @id", new SqlParameter("@id", 1));
        Assert.Equal((1, "one"), (Assert.Single(rows).N, rows[0].S));
      }
    }

    [Fact]
    public async Task HDbQuery_RunsPlainQueries_AndRequiresAResultSet()
    {
      using (new HDbQuery())
      {
        var rows = await HDbQuery.DoReaderCommand_A<Row>("SELECT Id AS N, Name AS S FROM Item WHERE Id = @id", new SqlParameter("@id", 2));
        Assert.Equal(2, Assert.Single(rows).N);
        Assert.Null(rows[0].S);

        // "DO 1" produces no result set, and a reader command that expects one throws
        // HDatabaseException.
        await Assert.ThrowsAsync<HDatabaseException>(() => HDbQuery.DoReaderCommand_A<Row>("DO 1"));
      }
    }

    [Fact]
    public async Task HDbQuery_FmtQueries_SendTheArgumentsAsValues()
    {
      using (new HDbQuery())
      {
        // Both arguments go in as parameter values, so the apostrophe in "it's one" needs no
        // escaping and comes back unchanged as S.
        var rows = await HDbQuery.DoReaderCommandFmt_A<Row>("SELECT Id AS N, {1} AS S FROM Item WHERE Name = {0}", "one", "it's one");
        Assert.Equal((1, "it's one"), (Assert.Single(rows).N, rows[0].S));
      }
    }

    [Fact]
    public async Task HDbQueryPerformer_MapsFiveResultSets_ToLists()
    {
      using (new HSP("FiveSets"))
      {
        var (resultParams, command) = HSP.PrepareCommand();
        command.Connection = await HSP.GetOpenConnection_A();

        var sets = await HDbQueryPerformer.Do_A(async () =>
        {
          var rdr = await HSqlCommandDispose.ExecuteReader_A(command);
          // Each RSetToList_A reads the current result set under its 1-based index, and NextResult
          // moves to the next one. Only the last call closes the reader.
          var l1 = await HQueryExecContextBase.RSetToList_A<Row>(1, rdr); rdr.NextResult();
          var l2 = await HQueryExecContextBase.RSetToList_A<Row>(2, rdr); rdr.NextResult();
          var l3 = await HQueryExecContextBase.RSetToList_A<Row>(3, rdr); rdr.NextResult();
          var l4 = await HQueryExecContextBase.RSetToList_A<Row>(4, rdr); rdr.NextResult();
          var l5 = await HQueryExecContextBase.RSetToList_A<Row>(5, rdr, closeReader: true);
          return (l1, l2, l3, l4, l5);
        });
        // HSPResult_5 pairs the result parameters with the five lists; Success comes from the
        // parameters.
        var result = new HSPResult_5<Row, Row, Row, Row, Row>(resultParams, sets.Item1, sets.Item2, sets.Item3, sets.Item4, sets.Item5);

        Assert.True(result.Success);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { result.List_1.Count, result.List_2.Count, result.List_3.Count, result.List_4.Count, result.List_5.Count });
        Assert.Equal(new[] { "a", "b" }, result.List_2.Select(r => r.S));
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, result.List_5.Select(r => r.N));
      }
    }

    [Fact]
    public async Task HSPOutputReader_MapsOutputParameters()
    {
      using (new HSP("Outputs"))
      {
        var (resultParams, command) = HSP.PrepareCommand();
        var i = HSqlParam.AddOut(command, "i", SqlDbType.Int);
        var s = HSqlParam.AddOut(command, "s", SqlDbType.NVarChar, 20);
        // AddNullableOut is used for sn because the procedure sets it to NULL.
        var sn = HSqlParam.AddNullableOut(command, "sn", SqlDbType.NVarChar, 20);
        var g = HSqlParam.AddOut(command, "g", SqlDbType.UniqueIdentifier);
        command.Connection = await HSP.GetOpenConnection_A();

        // The call runs and then checks the result parameters. The status is empty here, so
        // nothing is thrown.
        await HSPCommandDispose.ExecuteNonQueryVerify_A(resultParams, command);

        Assert.Equal(42, HSPOutputReader.INT(i));
        Assert.Equal("text", HSPOutputReader.STR(s));
        Assert.Null(HSPOutputReader.STR_N(sn));
        // A NULL output read as INT throws InvalidCastException unless treatNullAsZero turns it
        // into 0.
        Assert.Equal(0, HSPOutputReader.INT(sn, treatNullAsZero: true));
        Assert.Throws<InvalidCastException>(() => HSPOutputReader.INT(sn));
        Assert.Equal(Guid.Parse("a0d1b2c3-0000-4000-8000-000000000003"), HSPOutputReader.GUID(g));
        Assert.Equal("done", HSP.OutMessage(resultParams));
      }
    }

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 0)]
    public async Task HOuterConnection_SharesConnectionAndTransaction(bool commit, int expected)
    {
      using (var outer = HOuterConnection.OpenTransaction())
      {
        using (new HDbQuery())
        {
          // The HDbQuery borrows the outer connection instead of creating its own. Disposing the
          // query therefore leaves that connection open for the commit or rollback.
          Assert.Same(outer.Connection, HDbQuery.Connection);
          await new HSqlOperator(HDbQuery.Connection).ExecuteNonQuery_A(outer.Transaction, "INSERT INTO Item VALUES (100, 'tx')");
        }
        // A commit keeps row 100, so the later count is 1; a rollback removes it, so the count is
        // 0.
        if (commit) outer.CommitTransaction(); else outer.RollbackTransaction();
      }

      // This query runs after the outer connection is disposed, so it owns a fresh connection. The
      // DELETE clears row 100, so the other theory case starts without it.
      using (new HDbQuery())
      {
        var rows = await HDbQuery.DoReaderCommand_A<Row>("SELECT Id AS N, Name AS S FROM Item WHERE Id = 100");
        Assert.Equal(expected, rows.Count);
        await new HSqlOperator(HDbQuery.Connection).ExecuteNonQuery_A("DELETE FROM Item WHERE Id = 100");
      }
    }

    [Fact]
    public async Task HOuterConnection_OpenTransactionA_SharesConnectionWithQueries()
    {
      using (var outer = await HOuterConnection.OpenTransaction_A())
      {
        using (new HDbQuery())
          Assert.Same(outer.Connection, HDbQuery.Connection);
        outer.RollbackTransaction();
      }
    }

    [Fact]
    public async Task DatabaseErrors_NameTheProcedure_AndTheResultSet()
    {
      using (new HSP("FiveSets"))
      {
        // The SPAuto variant appends the current procedure's name in square brackets to the base
        // message.
        var e = HDBExceptionsSPAuto.SecondResultSetWasExpected;
        Assert.StartsWith(HDBExceptions.SecondResultSetWasExpected.Message, e.Message);
        Assert.Contains("[FiveSets]", e.Message);
        // A missing list for result set 2 produces a message that names "#2".
        Assert.Contains("#2", Assert.Throws<HDatabaseException>(() => HDbQuery.VerifyRSet<Row>(null, 2)).Message);
      }
      using (new HDbQuery())
      {
        // An HDbQuery context has no procedure name, so reading this property throws
        // InvalidOperationException instead of returning an exception.
        Assert.Throws<InvalidOperationException>(() => HDBExceptionsSPAuto.InconsistentResult);
        // A server error about an unknown table surfaces as SqlException.
        await Assert.ThrowsAsync<SqlException>(() => HDbQuery.DoReaderCommand_A<Row>("SELECT * FROM NoSuchTable"));
      }
    }
  }
}
