/*
 * Builds SqlParameter objects for SqlClient commands through a grid of overloads. They vary by
 * direction (input, output, input-output, return value), by how the type is given (inferred from
 * the value, a DbType, a SqlDbType, or a SqlDbType with a size), and by whether the parameter is
 * only returned or also added to a SqlCommand. Plain factories use the name exactly as given and
 * leave attaching to the caller. The Add variants pass the name through
 * HStr.StartsWithAsIsOrAddBefore with "@", append the parameter to command.Parameters and return
 * it, so the caller keeps a handle for reading output values. Nullable variants swap a C# null for
 * DBNull.Value and then delegate to the matching plain or Add method.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataHelpers.SQL {
	/// <summary>
	/// Stateless; each call builds a new SqlParameter, and nothing here validates names, sizes or
	/// values.
	/// </summary>
	public static class HSqlParam {
		#region TXT
		/// <summary>
		/// In a verbatim interpolated string each doubled quote is one literal quote, so TXT("abc")
		/// returns abc wrapped in double quotes. The value is inserted unchanged, and a null value
		/// yields just the two quotes.
		/// </summary>
		public static string TXT(string value) => @$"""{value}""";
		#endregion

		#region In
		/// <summary>
		/// Uses the SqlParameter(name, object) constructor, so SqlClient infers the database type
		/// from the runtime type of the value and the direction stays at its default, Input. A C#
		/// null is passed through as is, unlike in NullableIn.
		/// </summary>
		public static SqlParameter In(string paramName, object? value) {
			return new(paramName, value);
		}
		public static SqlParameter InOut(string paramName, object? value) {
			return new(paramName, value) { Direction = ParameterDirection.InputOutput };
		}
		/// <summary>
		/// No name and no type are set. SqlClient fills a ReturnValue-direction parameter with the
		/// procedure's return code, which can be read from Value after execution.
		/// </summary>
		public static SqlParameter RetValue() {
			return new() {
				Direction = ParameterDirection.ReturnValue
			};
		}
		/// <summary>
		/// The DbType overloads set the type through the DbType property instead of inferring it
		/// from the value, and none of them can set a Size.
		/// </summary>
		public static SqlParameter In(string paramName, DbType dbType, object? value) {
			return new() {
				ParameterName = paramName,
				DbType = dbType,
				Value = value,
			};
		}
		/// <summary>
		/// An output parameter carries no value in. SqlClient needs a Size for variable-length
		/// output types, which this overload cannot set; the sized SqlDbType overloads further down
		/// cover that case.
		/// </summary>
		public static SqlParameter Out(string paramName, DbType dbType) {
			return new() {
				ParameterName = paramName,
				DbType = dbType,
				Direction = ParameterDirection.Output,
			};
		}
		public static SqlParameter InOut(string paramName, DbType dbType, object? value) {
			return new() {
				ParameterName = paramName,
				DbType = dbType,
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
		}
		public static SqlParameter RetValue(DbType dbType) {
			return new() {
				DbType = dbType,
				Direction = ParameterDirection.ReturnValue
			};
		}
		/// <summary>
		/// Unlike In, the name goes through HStr.StartsWithAsIsOrAddBefore with "@" before the
		/// parameter is built. The same instance is then added to the command and returned, so the
		/// caller's reference and the collection entry are one object.
		/// </summary>
		public static SqlParameter AddIn(SqlCommand command, string paramName, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), value);
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddInOut(SqlCommand command, string paramName, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), value) {
				Direction = ParameterDirection.InputOutput,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		/// <summary>
		/// Returns the added parameter so the caller can read the return code from its Value after
		/// execution without searching command.Parameters.
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command) {
			var retVal = new SqlParameter() {
				Direction = ParameterDirection.ReturnValue,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddIn(SqlCommand command, string paramName, DbType dbType, object? value) {
			var retVal = new SqlParameter() {
				ParameterName = HStr.StartsWithAsIsOrAddBefore(paramName, "@"),
				DbType = dbType,
				Value = value,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddOut(SqlCommand command, string paramName, DbType dbType) {
			var retVal = new SqlParameter() {
				ParameterName = HStr.StartsWithAsIsOrAddBefore(paramName, "@"),
				DbType = dbType,
				Direction = ParameterDirection.Output,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddInOut(SqlCommand command, string paramName, DbType dbType, object? value) {
			var retVal = new SqlParameter() {
				ParameterName = HStr.StartsWithAsIsOrAddBefore(paramName, "@"),
				DbType = dbType,
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddRetValue(SqlCommand command, DbType dbType) {
			var retVal = new SqlParameter() {
				DbType = dbType,
				Direction = ParameterDirection.ReturnValue,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter NullableIn(string paramName, object? value) {
			if (value == null) return In(paramName, DBNull.Value);
			return In(paramName, value);
		}
		public static SqlParameter NullableInOut(string paramName, object? value) {
			if (value == null) return InOut(paramName, DBNull.Value);
			return InOut(paramName, value);
		}
		/// <summary>
		/// A return value has no input to convert, so the Nullable name only forwards to RetValue.
		/// The same holds for every NullableOut and NullableRetValue overload below.
		/// </summary>
		public static SqlParameter NullableRetValue() {
			return RetValue();
		}
		/// <summary>
		/// The type set through dbType stays on the parameter even when the value becomes
		/// DBNull.Value.
		/// </summary>
		public static SqlParameter NullableIn(string paramName, DbType dbType, object? value) {
			if (value == null) return In(paramName, dbType, DBNull.Value);
			return In(paramName, dbType, value);
		}
		public static SqlParameter NullableOut(string paramName, DbType dbType) {
			return Out(paramName, dbType);
		}
		public static SqlParameter NullableInOut(string paramName, DbType dbType, object? value) {
			if (value == null) return InOut(paramName, dbType, DBNull.Value);
			return InOut(paramName, dbType, value);
		}
		public static SqlParameter NullableRetValue(DbType dbType) {
			return RetValue(dbType);
		}
		/// <summary>
		/// Delegates to AddIn after the null swap, so the "@" handling and the add to
		/// command.Parameters happen exactly once in either branch.
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, object? value) {
			if (value == null) return AddIn(command, paramName, DBNull.Value);
			return AddIn(command, paramName, value);
		}
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, object? value) {
			if (value == null) return AddInOut(command, paramName, DBNull.Value);
			return AddInOut(command, paramName, value);
		}
		public static SqlParameter AddNullableRetValue(SqlCommand command) {
			return AddRetValue(command);
		}
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, DbType dbType, object? value) {
			if (value == null) return AddIn(command, paramName, dbType, DBNull.Value);
			return AddIn(command, paramName, dbType, value);
		}
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, DbType dbType) {
			return AddOut(command, paramName, dbType);
		}
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, DbType dbType, object? value) {
			if (value == null) return AddInOut(command, paramName, dbType, DBNull.Value);
			return AddInOut(command, paramName, dbType, value);
		}
		public static SqlParameter AddNullableRetValue(SqlCommand command, DbType dbType) {
			return AddRetValue(command, dbType);
		}
		/// <summary>
		/// The SqlDbType overloads pass the type to the SqlParameter(name, SqlDbType) constructor
		/// and set Value afterwards, so no type is inferred from the value.
		/// </summary>
		public static SqlParameter In(string paramName, SqlDbType dbType, object? value) {
			return new(paramName, dbType) {
				Value = value,
			};
		}
		public static SqlParameter Out(string paramName, SqlDbType dbType) {
			return new(paramName, dbType) {
				Direction = ParameterDirection.Output,
			};
		}
		public static SqlParameter InOut(string paramName, SqlDbType dbType, object? value) {
			return new(paramName, dbType) {
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
		}
		/// <summary>
		/// The constructor takes a name in its first position, so null fills it.
		/// </summary>
		public static SqlParameter RetValue(SqlDbType dbType) {
			return new(null, dbType) {
				Direction = ParameterDirection.ReturnValue
			};
		}
		public static SqlParameter In(string paramName, SqlDbType dbType, int size, object? value) {
			return new(paramName, dbType, size) {
				Value = value,
			};
		}
		/// <summary>
		/// Sized output variant; Size bounds how much of the returned value is kept, for example 50
		/// for an NVarChar(50) output parameter.
		/// </summary>
		public static SqlParameter Out(string paramName, SqlDbType dbType, int size) {
			return new(paramName, dbType, size) {
				Direction = ParameterDirection.Output,
			};
		}
		public static SqlParameter InOut(string paramName, SqlDbType dbType, int size, object? value) {
			return new(paramName, dbType, size) {
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
		}
		public static SqlParameter RetValue(SqlDbType dbType, int size) {
			return new(null, dbType, size) {
				Direction = ParameterDirection.ReturnValue
			};
		}
		public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType) {
				Value = value,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType) {
				Direction = ParameterDirection.Output,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType) {
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		/// <summary>
		/// Null is passed as the name and is not run through HStr, so return-value parameters added
		/// here never get an "@" name.
		/// </summary>
		public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType) {
			var retVal = new SqlParameter(null, dbType) {
				Direction = ParameterDirection.ReturnValue,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, int size, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType, size) {
				Value = value,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType, int size) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType, size) {
				Direction = ParameterDirection.Output,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, object? value) {
			var retVal = new SqlParameter(HStr.StartsWithAsIsOrAddBefore(paramName, "@"), dbType, size) {
				Value = value,
				Direction = ParameterDirection.InputOutput,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType, int size) {
			var retVal = new SqlParameter(null, dbType, size) {
				Direction = ParameterDirection.ReturnValue,
			};
			command.Parameters.Add(retVal);
			return retVal;
		}
		/// <summary>
		/// Null swap for SqlDbType parameters; the explicit SqlDbType stays when the value becomes
		/// DBNull.Value, so a typed NULL is sent.
		/// </summary>
		public static SqlParameter NullableIn(string paramName, SqlDbType dbType, object? value) {
			if (value == null) return In(paramName, dbType, DBNull.Value);
			return In(paramName, dbType, value);
		}
		public static SqlParameter NullableOut(string paramName, SqlDbType dbType) {
			return Out(paramName, dbType);
		}
		public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, object? value) {
			if (value == null) return InOut(paramName, dbType, DBNull.Value);
			return InOut(paramName, dbType, value);
		}
		public static SqlParameter NullableRetValue(SqlDbType dbType) {
			return RetValue(dbType);
		}
		public static SqlParameter NullableIn(string paramName, SqlDbType dbType, int size, object? value) {
			if (value == null) return In(paramName, dbType, size, DBNull.Value);
			return In(paramName, dbType, size, value);
		}
		public static SqlParameter NullableOut(string paramName, SqlDbType dbType, int size) {
			return Out(paramName, dbType, size);
		}
		public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, int size, object? value) {
			if (value == null) return InOut(paramName, dbType, size, DBNull.Value);
			return InOut(paramName, dbType, size, value);
		}
		public static SqlParameter NullableRetValue(SqlDbType dbType, int size) {
			return RetValue(dbType, size);
		}
		/// <summary>
		/// The Add forms of the null swap delegate to the matching AddIn or AddInOut, so each
		/// branch adds exactly one parameter to the command.
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, object? value) {
			if (value == null) return AddIn(command, paramName, dbType, DBNull.Value);
			return AddIn(command, paramName, dbType, value);
		}
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType) {
			return AddOut(command, paramName, dbType);
		}
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, object? value) {
			if (value == null) return AddInOut(command, paramName, dbType, DBNull.Value);
			return AddInOut(command, paramName, dbType, value);
		}
		public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType) {
			return AddRetValue(command, dbType);
		}
		/// <summary>
		/// With a null value, the command receives a parameter of the given type and size whose
		/// value is DBNull.Value.
		/// </summary>
		public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, int size, object? value) {
			if (value == null) return AddIn(command, paramName, dbType, size, DBNull.Value);
			return AddIn(command, paramName, dbType, size, value);
		}
		public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType, int size) {
			return AddOut(command, paramName, dbType, size);
		}
		public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, object? value) {
			if (value == null) return AddInOut(command, paramName, dbType, size, DBNull.Value);
			return AddInOut(command, paramName, dbType, size, value);
		}
		/// <summary>
		/// A sized return value has no input, so this is identical to AddRetValue(command, dbType,
		/// size).
		/// </summary>
		public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType, int size) {
			return AddRetValue(command, dbType, size);
		}
		#endregion

	}
}
