// Stand-in for System.Data.SqlClient.SqlConnection: a MariaDB connection (MySqlConnector) opened from
// a SQL Server connection string (see SqlConnectionStringBuilder.ToMariaDb).
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlConnection : DbConnection
	{
		internal readonly MySqlConnection Inner = new MySqlConnection();
		string connectionString = "";

		public SqlConnection() { }
		public SqlConnection(string connectionString) { ConnectionString = connectionString; }

		public override string ConnectionString
		{
			get => connectionString;
			set
			{
				connectionString = value ?? "";
				Inner.ConnectionString = SqlConnectionStringBuilder.ToMariaDb(connectionString);
			}
		}

		public override string Database => Inner.Database;
		public override string DataSource => new SqlConnectionStringBuilder(connectionString).DataSource;
		public override string ServerVersion => Inner.ServerVersion;
		public override ConnectionState State => Inner.State;

		public override void Open() => SqlException.Wrap(() => Inner.Open());
		public override Task OpenAsync(CancellationToken cancellationToken) => SqlException.WrapAsync(() => Inner.OpenAsync(cancellationToken));
		public override void Close() => Inner.Close();
		public override Task CloseAsync() => Inner.CloseAsync();
		public override void ChangeDatabase(string databaseName) => SqlException.Wrap(() => Inner.ChangeDatabase(databaseName));

		public new SqlTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified, null);
		public new SqlTransaction BeginTransaction(IsolationLevel iso) => BeginTransaction(iso, null);
		public SqlTransaction BeginTransaction(string transactionName) => BeginTransaction(IsolationLevel.Unspecified, transactionName);
		/// <summary>
		/// The transaction name is ignored in this stub, unlike SqlClient, which gives it to SQL
		/// Server as the transaction's name; an Unspecified level becomes ReadCommitted.
		/// </summary>
		public SqlTransaction BeginTransaction(IsolationLevel iso, string transactionName) =>
			new SqlTransaction(this, SqlException.Wrap(() => Inner.BeginTransaction(iso == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : iso)));
		protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => BeginTransaction(isolationLevel, null);

		public new SqlCommand CreateCommand() => new SqlCommand(null, this);
		protected override DbCommand CreateDbCommand() => CreateCommand();

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Inner.Dispose();
			base.Dispose(disposing);
		}
	}
}
