// Stand-in for System.Data.SqlClient.SqlException: a MariaDB error (MySqlException) under SQL Server's
// exception type, its error number and message kept.
using System.Data.Common;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlException : DbException
	{
		internal SqlException(MySqlException inner) : base(inner.Message) { Number = inner.Number; }

		/// <summary>The server's error number (MariaDB's, or the MYSQL_ERRNO a SIGNAL sets).</summary>
		public int Number { get; }

		internal static T Wrap<T>(Func<T> action)
		{
			try { return action(); }
			catch (MySqlException e) { throw new SqlException(e); }
		}

		internal static void Wrap(Action action) => Wrap(() => { action(); return 0; });

		internal static async Task<T> WrapAsync<T>(Func<Task<T>> action)
		{
			try { return await action().ConfigureAwait(false); }
			catch (MySqlException e) { throw new SqlException(e); }
		}

		internal static Task WrapAsync(Func<Task> action) => WrapAsync(async () => { await action().ConfigureAwait(false); return 0; });
	}
}
