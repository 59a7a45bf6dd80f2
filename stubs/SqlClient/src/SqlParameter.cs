// Stand-in for System.Data.SqlClient.SqlParameter: name, value, direction and SQL Server type of one
// parameter; SqlCommand hands it on to MariaDB and converts OUT values back to the type's CLR type.
using System.Data.Common;
using System.Globalization;

namespace System.Data.SqlClient
{
	public sealed class SqlParameter : DbParameter
	{
		// Per SqlDbType its DbType and CLR type; for a DbType or a CLR type the first row is the one taken.
		static readonly (SqlDbType Sql, DbType Db, Type Clr)[] Types =
		{
			(SqlDbType.NVarChar, DbType.String, typeof(string)), (SqlDbType.VarChar, DbType.AnsiString, typeof(string)),
			(SqlDbType.NChar, DbType.StringFixedLength, typeof(string)), (SqlDbType.Char, DbType.AnsiStringFixedLength, typeof(string)),
			(SqlDbType.NText, DbType.String, typeof(string)), (SqlDbType.Text, DbType.AnsiString, typeof(string)),
			(SqlDbType.Xml, DbType.Xml, typeof(string)),
			(SqlDbType.Int, DbType.Int32, typeof(int)), (SqlDbType.BigInt, DbType.Int64, typeof(long)),
			(SqlDbType.SmallInt, DbType.Int16, typeof(short)), (SqlDbType.TinyInt, DbType.Byte, typeof(byte)),
			(SqlDbType.Bit, DbType.Boolean, typeof(bool)),
			(SqlDbType.Decimal, DbType.Decimal, typeof(decimal)), (SqlDbType.Money, DbType.Currency, typeof(decimal)),
			(SqlDbType.SmallMoney, DbType.Currency, typeof(decimal)),
			(SqlDbType.Float, DbType.Double, typeof(double)), (SqlDbType.Real, DbType.Single, typeof(float)),
			(SqlDbType.DateTime, DbType.DateTime, typeof(DateTime)), (SqlDbType.SmallDateTime, DbType.DateTime, typeof(DateTime)),
			(SqlDbType.Date, DbType.Date, typeof(DateTime)), (SqlDbType.DateTime2, DbType.DateTime2, typeof(DateTime)),
			(SqlDbType.Time, DbType.Time, typeof(TimeSpan)), (SqlDbType.DateTimeOffset, DbType.DateTimeOffset, typeof(DateTimeOffset)),
			(SqlDbType.UniqueIdentifier, DbType.Guid, typeof(Guid)),
			(SqlDbType.VarBinary, DbType.Binary, typeof(byte[])), (SqlDbType.Binary, DbType.Binary, typeof(byte[])),
			(SqlDbType.Image, DbType.Binary, typeof(byte[])), (SqlDbType.Timestamp, DbType.Binary, typeof(byte[])),
			(SqlDbType.Variant, DbType.Object, typeof(object)),
		};

		SqlDbType? sqlDbType;
		string parameterName = "";

		public SqlParameter() { }
		public SqlParameter(string parameterName, object value) { ParameterName = parameterName; Value = value; }
		public SqlParameter(string parameterName, SqlDbType dbType) { ParameterName = parameterName; SqlDbType = dbType; }
		public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType) { Size = size; }

		public override string ParameterName { get => parameterName; set => parameterName = value ?? ""; }
		public override object Value { get; set; }
		public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
		public override bool IsNullable { get; set; }
		public override int Size { get; set; }
		public override string SourceColumn { get; set; } = "";
		public override bool SourceColumnNullMapping { get; set; }

		/// <summary>Set, or else inferred from Value as SQL Server does (NVarChar when nothing tells).</summary>
		public SqlDbType SqlDbType
		{
			get => sqlDbType ?? Inferred()?.Sql ?? SqlDbType.NVarChar;
			set => sqlDbType = value;
		}

		public override DbType DbType
		{
			get => Array.Find(Types, t => t.Sql == SqlDbType).Db;
			set => sqlDbType = Array.FindIndex(Types, t => t.Db == value) is var i and >= 0 ? Types[i].Sql : SqlDbType.Variant;
		}

		public override void ResetDbType() => sqlDbType = null;

		(SqlDbType Sql, DbType Db, Type Clr)? Inferred()
		{
			var type = Value?.GetType();
			if (type == null || type == typeof(DBNull))
				return null;
			if (type.IsEnum)
				type = Enum.GetUnderlyingType(type);
			return Array.FindIndex(Types, t => t.Clr == type) is var i and >= 0 ? Types[i] : null;
		}

		/// <summary>A value that came back from MariaDB, as the CLR type of this parameter's SQL Server type.</summary>
		internal void SetReturned(object value)
		{
			if (value == null || value is DBNull)
			{
				// SQL Server's return status is never NULL: a procedure that sets none returns 0.
				Value = Direction == ParameterDirection.ReturnValue ? 0 : DBNull.Value;
				return;
			}
			var target = sqlDbType is { } t ? Array.Find(Types, r => r.Sql == t).Clr : Inferred()?.Clr;
			if (Direction == ParameterDirection.ReturnValue)
				target = typeof(int);
			Value = target == null || target == typeof(object) || target.IsInstanceOfType(value) ? value
				: target == typeof(Guid) ? (value is byte[] b ? new Guid(b) : Guid.Parse(value.ToString()))
				: target == typeof(DateTimeOffset) ? new DateTimeOffset(Convert.ToDateTime(value, CultureInfo.InvariantCulture))
				: Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}
	}
}
