using System;
using System.Data;
using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// HSqlParam - For easier creation of SqlParameters for stored procedures
	/// </summary>
	public static class HSqlParam
	{
		/// <summary>
		/// Returns its argument unchanged. The [HOptional] marker on the parameter is the only
		/// thing it adds over passing the string directly.
		/// </summary>
		public static string TXT([HOptional] string value) => value;

		#region Without explicit length

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter In(string paramName, object value)
		{
			// The value is stored exactly as given, and the database type is inferred from its
			// runtime type. Use NullableIn when the value should first go through GetDBValue.
			var param = new SqlParameter(paramName, value)
			{
				Direction = ParameterDirection.Input
			};
			return param;
		}

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter InOut(string paramName, object value)
		{
			// This is the same as In except for the direction. SqlClient writes the procedure's
			// output back into this parameter's Value after execution, so keep the returned
			// reference to read it.
			var param = new SqlParameter(paramName, value)
			{
				Direction = ParameterDirection.InputOutput
			};
			return param;
		}

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter RetValue()
		{
			// Every return-value helper in this class comes through here, so the parameter name is
			// always "@retValue". Adding two of them to one command gives duplicate names.
			var param = new SqlParameter("@retValue", SqlDbType.Int)
			{
				Direction = ParameterDirection.ReturnValue,
				Value = 0
			};
			return param;
		}

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter In(string paramName, DbType dbType, object value) => In(paramName, value!).WithType(dbType);

		/// <summary>
		/// The null here binds to the (string, object) constructor overload, because null cannot
		/// convert to the SqlDbType enum. The parameter starts with no value, and the type is set
		/// afterwards through WithType.
		/// </summary>
		public static SqlParameter Out(string paramName, DbType dbType) => new SqlParameter(paramName, null).WithType(dbType).WithDirection(ParameterDirection.Output);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter InOut(string paramName, DbType dbType, object value) =>
			InOut(paramName, value).WithType(dbType);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter RetValue(DbType dbType) =>
			RetValue().WithType(dbType);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddIn(SqlCommand command, string paramName, object value)
		{
			// Builds the parameter first and then adds it. The returned instance is the one now in
			// command.Parameters, so later WithType or WithSize calls on it change the attached
			// parameter.
			var param = In(paramName, value);
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddInOut(SqlCommand command, string paramName, object value)
		{
			// After the command runs, read the result from the returned reference. The value
			// passed in is replaced by what the procedure writes back.
			var param = InOut(paramName, value);
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command)
		{
			// Adding a second return-value parameter to the same command repeats the name
			// "@retValue".
			var param = RetValue();
			command.Parameters.Add(param);
			return param;
		}

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddIn(SqlCommand command, string paramName, DbType dbType, object value) =>
			AddIn(command, paramName, value).WithType(dbType);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddOut(SqlCommand command, string paramName, DbType dbType) =>
			Out(paramName, dbType).AddTo(command);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddInOut(SqlCommand command, string paramName, DbType dbType, object value) =>
			AddInOut(command, paramName, value).WithType(dbType);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command, DbType dbType) =>
			RetValue(dbType).AddTo(command);

		#endregion

		#region Nullable

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter NullableIn(string paramName, [HOptional] object value)
		{
			// Only the Nullable family passes the value through GetDBValue. The DbType, SqlDbType
			// and size overloads below all build on this one, so they share the conversion.
			var param = new SqlParameter(paramName, value.GetDBValue())
			{
				Direction = ParameterDirection.Input
			};
			return param;
		}

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter NullableInOut(string paramName, [HOptional] object value) => NullableIn(paramName, value).WithDirection(ParameterDirection.InputOutput);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter NullableRetValue() => RetValue();

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter NullableIn(string paramName, DbType dbType, [HOptional] object value) => NullableIn(paramName, value).WithType(dbType);

		/// <summary>
		/// Output SqlParameter
		/// </summary>
		public static SqlParameter NullableOut(string paramName, DbType dbType) => Out(paramName, dbType);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter NullableInOut(string paramName, DbType dbType, [HOptional] object value) => NullableInOut(paramName, value).WithType(dbType);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter NullableRetValue(DbType dbType) => RetValue(dbType);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, [HOptional] object value) =>
			NullableIn(paramName, value).AddTo(command);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, [HOptional] object value) =>
			NullableInOut(paramName, value).AddTo(command);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableRetValue(SqlCommand command) =>
			NullableRetValue().AddTo(command);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, DbType dbType, [HOptional] object value) =>
			AddNullableIn(command, paramName, value).WithType(dbType);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, DbType dbType) =>
			NullableOut(paramName, dbType).AddTo(command);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, DbType dbType, [HOptional] object value) =>
			AddNullableInOut(command, paramName, value).WithType(dbType);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableRetValue(SqlCommand command, DbType dbType) =>
			NullableRetValue(dbType).AddTo(command);

		#endregion

		#region With explicit length

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter In(string paramName, SqlDbType dbType, object value) =>
			 In(paramName, value).WithType(dbType);

		/// <summary>
		/// Output SqlParameter
		/// </summary>
		public static SqlParameter Out(string paramName, SqlDbType dbType) => new SqlParameter(paramName, null).WithType(dbType).WithDirection(ParameterDirection.Output);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter InOut(string paramName, SqlDbType dbType, object value) =>
			InOut(paramName, value).WithType(dbType);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter RetValue(SqlDbType dbType) =>
			RetValue().WithType(dbType);

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter In(string paramName, SqlDbType dbType, int size, object value) => In(paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Output SqlParameter
		/// </summary>
		public static SqlParameter Out(string paramName, SqlDbType dbType, int size) => Out(paramName, dbType).WithSize(size);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter InOut(string paramName, SqlDbType dbType, int size, object value) => InOut(paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter RetValue(SqlDbType dbType, int size) => RetValue(dbType).WithSize(size);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, object value) =>
			In(paramName, dbType, value).AddTo(command);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType) =>
			Out(paramName, dbType).AddTo(command);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, object value) =>
			InOut(paramName, dbType, value).AddTo(command);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType) =>
			RetValue(dbType).AddTo(command);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, int size, object value) =>
			AddIn(command, paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType, int size) =>
			AddOut(command, paramName, dbType).WithSize(size);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, object value) =>
			AddInOut(command, paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType, int size) =>
			AddRetValue(command, dbType).WithSize(size);

		#endregion

		#region Nullable
		#region With explicit length

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter NullableIn(string paramName, SqlDbType dbType, [HOptional] object value) =>
			 NullableIn(paramName, value).WithType(dbType);

		/// <summary>
		/// Output SqlParameter
		/// </summary>
		public static SqlParameter NullableOut(string paramName, SqlDbType dbType) => Out(paramName, dbType);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, [HOptional] object value) =>
			 NullableInOut(paramName, value).WithType(dbType);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter NullableRetValue(SqlDbType dbType) =>
			 RetValue(dbType);

		/// <summary>
		/// Input SqlParameter
		/// </summary>
		public static SqlParameter NullableIn(string paramName, SqlDbType dbType, int size, [HOptional] object value) =>
			 NullableIn(paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Output SqlParameter
		/// </summary>
		public static SqlParameter NullableOut(string paramName, SqlDbType dbType, int size) => NullableOut(paramName, dbType).WithSize(size);

		/// <summary>
		/// InOut SqlParameter
		/// </summary>
		public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, int size, [HOptional] object value) =>
			 NullableInOut(paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Return value
		/// </summary>
		public static SqlParameter NullableRetValue(SqlDbType dbType, int size) =>
			 NullableRetValue(dbType).WithSize(size);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, [HOptional] object value) =>
			 NullableIn(paramName, dbType, value).AddTo(command);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType) =>
			NullableOut(paramName, dbType).AddTo(command);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, [HOptional] object value) =>
			 NullableInOut(paramName, dbType, value).AddTo(command);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType) =>
			 NullableRetValue(dbType).AddTo(command);

		/// <summary>
		/// Input SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, int size, [HOptional] object value) =>
			 AddNullableIn(command, paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Output SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType, int size) =>
			AddNullableOut(command, paramName, dbType).WithSize(size);

		/// <summary>
		/// InOut SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, [HOptional] object value) =>
			 AddNullableInOut(command, paramName, dbType, value).WithSize(size);

		/// <summary>
		/// Return value SqlParameter and return it
		/// </summary>
		public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType, int size) =>
			 AddNullableRetValue(command, dbType).WithSize(size);
		#endregion
		#endregion
	}
}
