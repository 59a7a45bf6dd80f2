using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Xunit;

namespace SqlClient.Tests
{
	/// <summary>Makes the test database, its procedures and a SQL login, as root over the socket.</summary>
	public sealed class TestDatabase
	{
		public const string Name = "sqlclient_tests";
		public const string ConnectionString = "Data Source=.;Initial Catalog=" + Name + ";Integrated Security=True;Pooling=False";

		public TestDatabase()
		{
			using var c = new SqlConnection("Data Source=.;Integrated Security=SSPI");
			c.Open();
			foreach (var sql in new[]
			{
				"CREATE DATABASE IF NOT EXISTS " + Name,
				"USE " + Name,
				"CREATE OR REPLACE TABLE Items (Name VARCHAR(20))",
				@"CREATE OR REPLACE PROCEDURE `T::Proc`(IN Name VARCHAR(20), INOUT Counter INT, OUT NewId CHAR(36), OUT RETURN_VALUE INT)
				BEGIN
					SET Counter = Counter + 1, NewId = '3f2504e0-4f89-11d3-9a0c-0305e82c3301', RETURN_VALUE = 7;
					SELECT CONCAT('hello ', Name) AS Greeting;
					SELECT 1 AS N UNION ALL SELECT 2;
				END",
				@"CREATE OR REPLACE PROCEDURE `T::Csv`(IN Prefix VARCHAR(20), OUT RETURN_VALUE INT)
				BEGIN
					SELECT CONCAT(Prefix, '_out') AS CSVBaseName;
					SELECT Prefix AS P;
				END",
				@"CREATE OR REPLACE PROCEDURE `T::Fail`(OUT RETURN_VALUE INT)
					SIGNAL SQLSTATE '45000' SET MYSQL_ERRNO = 50001, MESSAGE_TEXT = 'failed on purpose'",
				"CREATE OR REPLACE USER 'sqlclient_test'@'localhost' IDENTIFIED BY 'pw1'",
				"GRANT ALL ON " + Name + ".* TO 'sqlclient_test'@'localhost'",
			})
				new SqlCommand(sql, c).ExecuteNonQuery();
		}

		public static SqlConnection Open()
		{
			var c = new SqlConnection(ConnectionString);
			c.Open();
			return c;
		}
	}

	public class SqlClientTests : IClassFixture<TestDatabase>
	{
		[Fact]
		public async Task StoredProcedure_InOutReturnValue_AndTwoResultSets()
		{
			using var c = TestDatabase.Open();
			var cmd = new SqlCommand("[dbo].[T::Proc]", c) { CommandType = CommandType.StoredProcedure };
			cmd.Parameters.Add(new SqlParameter("@name", "ann"));
			var counter = cmd.Parameters.Add(new SqlParameter("@Counter", SqlDbType.Int) { Direction = ParameterDirection.InputOutput, Value = 41 });
			var newId = cmd.Parameters.Add(new SqlParameter("@NewId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output });
			var rv = cmd.Parameters.Add(new SqlParameter { ParameterName = "@RetValue", Direction = ParameterDirection.ReturnValue });

			var rows = new List<object>();
			using (var r = await cmd.ExecuteReaderAsync())
			{
				Assert.True(await r.ReadAsync());
				rows.Add(r["Greeting"]);
				Assert.True(r.NextResult());
				while (await r.ReadAsync())
					rows.Add(r.GetInt32(0));
				Assert.False(r.NextResult());
			}
			Assert.Equal(new object[] { "hello ann", 1, 2 }, rows);
			Assert.Equal(42, counter.Value);
			Assert.Equal(Guid.Parse("3f2504e0-4f89-11d3-9a0c-0305e82c3301"), newId.Value);
			Assert.Equal(7, rv.Value);
		}

		[Theory]
		[InlineData("exec [T::Csv] abc")]
		[InlineData("EXECUTE dbo.[T::Csv] @prefix = N'abc';")]
		public void ExecText_BecomesCall(string text)
		{
			using var c = TestDatabase.Open();
			using var r = new SqlCommand(text, c).ExecuteReader();
			Assert.True(r.Read());
			Assert.Equal("CSVBaseName", r.GetName(0));
			Assert.Equal("abc_out", r[0]);
			Assert.True(r.NextResult() && r.Read());
			Assert.Equal("abc", r[0]);
		}

		[Fact]
		public void Transaction_Rollback_UndoesTheInsert()
		{
			using var c = TestDatabase.Open();
			var tx = c.BeginTransaction();
			new SqlCommand("INSERT INTO Items VALUES (@n)", c, tx) { Parameters = { new SqlParameter("@N", "x") } }.ExecuteNonQuery();
			Assert.Equal(1L, new SqlCommand("SELECT COUNT(*) FROM Items", c, tx).ExecuteScalar());
			tx.Rollback();
			Assert.Equal(0L, new SqlCommand("SELECT COUNT(*) FROM Items", c).ExecuteScalar());
		}

		[Theory]
		[InlineData("[T::Fail]", 50001, "failed on purpose")]
		[InlineData("NoSuchProcedure", 1305, "NoSuchProcedure")]
		public void ServerError_BecomesSqlException(string procedure, int number, string message)
		{
			using var c = TestDatabase.Open();
			var e = Assert.Throws<SqlException>(() => new SqlCommand("exec " + procedure, c).ExecuteNonQuery());
			Assert.Equal(number, e.Number);
			Assert.Contains(message, e.Message);
		}

		[Theory]
		[InlineData("Server=(local);Database=" + TestDatabase.Name + ";Trusted_Connection=yes", "root@localhost")]
		[InlineData(@"Data Source=tcp:localhost\SQLEXPRESS,3306;Initial Catalog=" + TestDatabase.Name + ";User ID=sqlclient_test;Password=pw1", "sqlclient_test@localhost")]
		public void Login_IntegratedOrSql(string connectionString, string user)
		{
			using var c = new SqlConnection(connectionString);
			c.Open();
			Assert.Equal(TestDatabase.Name, c.Database);
			Assert.Equal(user, new SqlCommand("SELECT CURRENT_USER()", c).ExecuteScalar());
		}

		[Fact]
		public void WrongDatabase_FailsOnOpen()
		{
			var e = Assert.Throws<SqlException>(() => new SqlConnection("Data Source=.;Initial Catalog=no_such_db;Integrated Security=True").Open());
			Assert.Equal(1049, e.Number);
		}
	}
}
