// Stand-in for System.Data.SqlClient.SqlDataReader: the result sets of a MariaDB command
// (MySqlConnector); when it closes, the command's OUT and ReturnValue parameters get their values.
using System.Collections;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using MySqlConnector;

namespace System.Data.SqlClient
{
	public sealed class SqlDataReader : DbDataReader
	{
		readonly MySqlDataReader r;
		readonly SqlCommand command;

		internal SqlDataReader(MySqlDataReader reader, SqlCommand command) { r = reader; this.command = command; }

		public override bool Read() => SqlException.Wrap(() => r.Read());
		public override Task<bool> ReadAsync(CancellationToken cancellationToken) => SqlException.WrapAsync(() => r.ReadAsync(cancellationToken));
		public override bool NextResult() => SqlException.Wrap(() => r.NextResult());

		public override void Close()
		{
			if (r.IsClosed)
				return;
			SqlException.Wrap(() => r.Close());
			command.CopyBack();
		}

		public override async Task CloseAsync()
		{
			if (r.IsClosed)
				return;
			await SqlException.WrapAsync(() => r.CloseAsync()).ConfigureAwait(false);
			command.CopyBack();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				Close();
			base.Dispose(disposing);
		}

		public override async ValueTask DisposeAsync()
		{
			await CloseAsync().ConfigureAwait(false);
			await base.DisposeAsync().ConfigureAwait(false);
		}

		public override object this[int ordinal] => GetValue(ordinal);
		public override object this[string name] => GetValue(GetOrdinal(name));
		public override int Depth => r.Depth;
		public override int FieldCount => r.FieldCount;
		public override bool HasRows => r.HasRows;
		public override bool IsClosed => r.IsClosed;
		public override int RecordsAffected => r.RecordsAffected;
		public override bool GetBoolean(int ordinal) => r.GetBoolean(ordinal);
		public override byte GetByte(int ordinal) => r.GetByte(ordinal);
		public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) => r.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
		public override char GetChar(int ordinal) => r.GetChar(ordinal);
		public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) => r.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
		/// <summary>
		/// Gives the name of the MariaDB column type in this stub, where SqlClient gives the SQL
		/// Server type name.
		/// </summary>
		public override string GetDataTypeName(int ordinal) => r.GetDataTypeName(ordinal);
		public override DateTime GetDateTime(int ordinal) => r.GetDateTime(ordinal);
		public override decimal GetDecimal(int ordinal) => r.GetDecimal(ordinal);
		public override double GetDouble(int ordinal) => r.GetDouble(ordinal);
		public override IEnumerator GetEnumerator() => new DbEnumerator(this);
		public override Type GetFieldType(int ordinal) => r.GetFieldType(ordinal);
		public override float GetFloat(int ordinal) => r.GetFloat(ordinal);
		public override Guid GetGuid(int ordinal) => r.GetGuid(ordinal);
		public override short GetInt16(int ordinal) => r.GetInt16(ordinal);
		public override int GetInt32(int ordinal) => r.GetInt32(ordinal);
		public override long GetInt64(int ordinal) => r.GetInt64(ordinal);
		public override string GetName(int ordinal) => r.GetName(ordinal);
		public override int GetOrdinal(string name) => r.GetOrdinal(name);
		public override string GetString(int ordinal) => r.GetString(ordinal);
		public override object GetValue(int ordinal) => r.GetValue(ordinal);
		public override int GetValues(object[] values) => r.GetValues(values);
		public override bool IsDBNull(int ordinal) => r.IsDBNull(ordinal);
		public override T GetFieldValue<T>(int ordinal) => r.GetFieldValue<T>(ordinal);
	}
}
