// Stand-in for System.Data.SqlClient.SqlTransaction: a MariaDB transaction (MySqlConnector).
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlTransaction : DbTransaction
	{
		internal readonly MySqlTransaction Inner;
		readonly SqlConnection connection;

		internal SqlTransaction(SqlConnection connection, MySqlTransaction inner) { this.connection = connection; Inner = inner; }

		/// <summary>
		/// SqlClient gives null here once the transaction has committed or rolled back; this stub
		/// keeps returning the connection.
		/// </summary>
		public new SqlConnection Connection => connection;
		protected override DbConnection DbConnection => connection;
		public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

		public override void Commit() => SqlException.Wrap(() => Inner.Commit());
		public override void Rollback() => SqlException.Wrap(() => Inner.Rollback());
		public override Task CommitAsync(CancellationToken cancellationToken = default) => SqlException.WrapAsync(() => Inner.CommitAsync(cancellationToken));
		public override Task RollbackAsync(CancellationToken cancellationToken = default) => SqlException.WrapAsync(() => Inner.RollbackAsync(cancellationToken));

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
