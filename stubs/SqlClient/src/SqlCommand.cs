// Stand-in for System.Data.SqlClient.SqlCommand: runs a text command or a stored procedure on MariaDB
// (MySqlConnector). Procedure names are backquoted ([dbo].[X], dbo.X, [X] -> `X`); '@' names match
// the procedure's parameters without case; a ReturnValue parameter is read from the OUT RETURN_VALUE
// that each procedure declares; OUT values arrive when the reader closes; T-SQL `exec name args` text
// becomes `CALL name(args)`.
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlCommand : DbCommand
	{
		internal const string ReturnValueName = "RETURN_VALUE";
		const string Quoted = @"\[(?:[^\]]|\]\])*\]|`(?:[^`]|``)*`|""(?:[^""]|"""")*""";
		static readonly Regex NamePart = new Regex(Quoted + @"|[^.\[`""]+");
		static readonly Regex Exec = new Regex(@"^\s*exec(?:ute)?\s+(?<name>(?:" + Quoted + @"|[^\s\[`"";,.]+)(?:\s*\.\s*(?:" + Quoted +
			@"|[^\s\[`"";,.]+))*)(?:\s+(?<args>.*?))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		static readonly Regex ExecArg = new Regex(@"^\s*(?:@(?<name>[\w$#@]+)\s*=\s*)?(?<value>.*?)(?<out>\s+out(?:put)?)?\s*$",
			RegexOptions.IgnoreCase | RegexOptions.Singleline);

		SqlConnection connection;
		SqlTransaction transaction;
		MySqlCommand running;
		readonly List<(SqlParameter Outer, MySqlParameter Inner)> bound = new List<(SqlParameter, MySqlParameter)>();

		public SqlCommand() { }
		public SqlCommand(string cmdText) { CommandText = cmdText; }
		public SqlCommand(string cmdText, SqlConnection connection) : this(cmdText) { this.connection = connection; }
		public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction) : this(cmdText, connection) { this.transaction = transaction; }

		public override string CommandText { get; set; } = "";
		public override int CommandTimeout { get; set; } = 30;
		public override CommandType CommandType { get; set; } = CommandType.Text;
		public override bool DesignTimeVisible { get; set; }
		public override UpdateRowSource UpdatedRowSource { get; set; }
		public new SqlConnection Connection { get => connection; set => connection = value; }
		protected override DbConnection DbConnection { get => connection; set => connection = (SqlConnection)value; }
		public new SqlTransaction Transaction { get => transaction; set => transaction = value; }
		protected override DbTransaction DbTransaction { get => transaction; set => transaction = (SqlTransaction)value; }
		public new SqlParameterCollection Parameters { get; } = new SqlParameterCollection();
		protected override DbParameterCollection DbParameterCollection => Parameters;

		protected override DbParameter CreateDbParameter() => new SqlParameter();
		public override void Prepare() { }
		public override void Cancel() => running?.Cancel();

		public override int ExecuteNonQuery() => Run(false, (c, _) => Task.FromResult(c.ExecuteNonQuery()), default).GetAwaiter().GetResult();
		public override Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken) => Run(true, (c, ct) => c.ExecuteNonQueryAsync(ct), cancellationToken);
		public override object ExecuteScalar() => Run(false, (c, _) => Task.FromResult(c.ExecuteScalar()), default).GetAwaiter().GetResult();

		public new SqlDataReader ExecuteReader() => ExecuteReader(CommandBehavior.Default);
		public new SqlDataReader ExecuteReader(CommandBehavior behavior) =>
			Run(false, (c, _) => Task.FromResult(new SqlDataReader(c.ExecuteReader(behavior), this)), default, keepBound: true).GetAwaiter().GetResult();
		public new Task<SqlDataReader> ExecuteReaderAsync() => ExecuteReaderAsync(CommandBehavior.Default, CancellationToken.None);
		public new Task<SqlDataReader> ExecuteReaderAsync(CommandBehavior behavior) => ExecuteReaderAsync(behavior, CancellationToken.None);
		public new Task<SqlDataReader> ExecuteReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken) =>
			Run(true, async (c, ct) => new SqlDataReader(await c.ExecuteReaderAsync(behavior, ct).ConfigureAwait(false), this), cancellationToken, keepBound: true);
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);
		protected override async Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken) =>
			await ExecuteReaderAsync(behavior, cancellationToken).ConfigureAwait(false);

		/// <summary>
		/// Builds the MariaDB command and runs it (synchronously when async is false: the task is then
		/// complete on return). A reader copies the OUT values back when it closes; other calls at once.
		/// </summary>
		async Task<T> Run<T>(bool async, Func<MySqlCommand, CancellationToken, Task<T>> execute, CancellationToken ct, bool keepBound = false)
		{
			if (connection == null)
				throw new InvalidOperationException("The command's Connection property has not been initialized.");
			try
			{
				running = await BuildAsync(async, ct).ConfigureAwait(false);
				var result = await execute(running, ct).ConfigureAwait(false);
				if (!keepBound)
					CopyBack();
				return result;
			}
			catch (MySqlException e) { throw new SqlException(e); }
		}

		async Task<MySqlCommand> BuildAsync(bool async, CancellationToken ct)
		{
			var cmd = new MySqlCommand { Connection = connection.Inner, Transaction = transaction?.Inner, CommandTimeout = CommandTimeout };
			bound.Clear();
			if (CommandType == CommandType.StoredProcedure)
			{
				cmd.CommandType = CommandType.StoredProcedure;
				var (db, name) = ProcedureName(CommandText);
				cmd.CommandText = Quote(db, name);
				foreach (SqlParameter p in Parameters)
				{
					var isReturn = p.Direction == ParameterDirection.ReturnValue;
					var inner = new MySqlParameter(isReturn ? ReturnValueName : SqlParameterCollection.Bare(p.ParameterName), p.Value ?? DBNull.Value)
						{ Direction = isReturn ? ParameterDirection.Output : p.Direction };
					cmd.Parameters.Add(inner);
					bound.Add((p, inner));
				}
				if (!bound.Exists(b => b.Outer.Direction == ParameterDirection.ReturnValue))
					cmd.Parameters.Add(new MySqlParameter(ReturnValueName, DBNull.Value) { Direction = ParameterDirection.Output });
			}
			else
			{
				var exec = Exec.Match(CommandText ?? "");
				cmd.CommandText = exec.Success ? await ExecToCallAsync(exec, async, ct).ConfigureAwait(false) : CommandText;
				foreach (SqlParameter p in Parameters)
					cmd.Parameters.Add(new MySqlParameter(SqlParameterCollection.Bare(p.ParameterName), p.Value ?? DBNull.Value));
			}
			return cmd;
		}

		internal void CopyBack()
		{
			foreach (var (outer, inner) in bound)
				if (outer.Direction != ParameterDirection.Input)
					outer.SetReturned(inner.Value);
			bound.Clear();
		}

		/// <summary>SQL Server's [server.][db.][schema.]name: the database (or null) and the bare name; the schema has no MariaDB counterpart.</summary>
		static (string Db, string Name) ProcedureName(string text)
		{
			var parts = new List<string>();
			foreach (Match m in NamePart.Matches(text ?? ""))
			{
				var s = m.Value.Trim();
				if (s.Length > 1 && (s[0] == '[' || s[0] == '`' || s[0] == '"'))
				{
					var close = s[0] == '[' ? "]" : s.Substring(0, 1);
					s = s.Substring(1, s.Length - 2).Replace(close + close, close);
				}
				if (s != "")
					parts.Add(s);
			}
			return (parts.Count > 2 ? parts[parts.Count - 3] : null, parts.Count > 0 ? parts[parts.Count - 1] : "");
		}

		static string Quote(string db, string name) =>
			(db != null ? "`" + db.Replace("`", "``") + "`." : "") + "`" + name.Replace("`", "``") + "`";

		/// <summary>
		/// `exec name a, b` or `exec name @p = a, @q = @v output` as `CALL name(...)` in the order the
		/// procedure declares its parameters: named arguments by name (without case), the others in
		/// turn, NULL for one not given (SQL Server would take its default), a user variable for
		/// RETURN_VALUE and for an OUT argument that names no variable.
		/// </summary>
		async Task<string> ExecToCallAsync(Match exec, bool async, CancellationToken ct)
		{
			var (db, name) = ProcedureName(exec.Groups["name"].Value);
			var positional = new Queue<string>();
			var named = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (var arg in SplitArgs(exec.Groups["args"].Value))
			{
				var m = ExecArg.Match(arg);
				var value = m.Groups["value"].Value;
				if (value.Equals("default", StringComparison.OrdinalIgnoreCase))
					value = "NULL";
				else if (Regex.IsMatch(value, @"^[^\W\d]\w*$") && !value.Equals("null", StringComparison.OrdinalIgnoreCase))
					value = "'" + value + "'"; // T-SQL takes a bare word argument as a string
				if (m.Groups["name"].Success)
					named[m.Groups["name"].Value] = value;
				else
					positional.Enqueue(value);
			}

			var declared = new List<(string Name, string Mode)>();
			using (var meta = new MySqlCommand("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS " +
				"WHERE SPECIFIC_SCHEMA = IFNULL(@db, DATABASE()) AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION",
				connection.Inner, transaction?.Inner))
			{
				meta.Parameters.AddWithValue("@db", db);
				meta.Parameters.AddWithValue("@name", name);
				using var r = async ? await meta.ExecuteReaderAsync(ct).ConfigureAwait(false) : meta.ExecuteReader();
				while (async ? await r.ReadAsync(ct).ConfigureAwait(false) : r.Read())
					declared.Add((r.GetString(0), r.GetString(1)));
			}

			var args = new List<string>();
			foreach (var (pName, mode) in declared)
			{
				var value = pName.Equals(ReturnValueName, StringComparison.OrdinalIgnoreCase) ? "@" + ReturnValueName
					: named.TryGetValue(pName, out var v) ? v
					: positional.Count > 0 ? positional.Dequeue() : "NULL";
				args.Add(mode != "IN" && !value.StartsWith("@") ? "@" + pName : value);
			}
			args.AddRange(positional); // more arguments than parameters: MariaDB says so
			return "CALL " + Quote(db, name) + "(" + string.Join(", ", args) + ")";
		}

		/// <summary>Splits at the commas outside quotes, brackets and parentheses.</summary>
		static List<string> SplitArgs(string text)
		{
			var list = new List<string>();
			var current = new StringBuilder();
			char quote = '\0';
			int depth = 0;
			foreach (var c in text)
			{
				if (quote != '\0')
					quote = c == quote ? '\0' : quote; // a doubled quote closes and reopens
				else if (c is '\'' or '"' or '`')
					quote = c;
				else if (c == '[')
					quote = ']';
				else if (c == '(')
					depth++;
				else if (c == ')')
					depth--;
				else if (c == ',' && depth == 0)
				{
					list.Add(current.ToString());
					current.Clear();
					continue;
				}
				current.Append(c);
			}
			if (current.ToString().Trim() != "")
				list.Add(current.ToString());
			return list;
		}
	}
}
