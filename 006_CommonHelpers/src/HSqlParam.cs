/*
 * Produces SQL Server command parameters, plus TXT, which turns a .NET string into a quoted T-SQL
 * literal for text spliced into SQL. The builders fall into four families: untyped, DbType,
 * SqlDbType, and SqlDbType with size. Each family has In, InOut and return-value forms, and the
 * typed families also have Out forms. Strict builders that take a value pass it to a not-null
 * check and set IsNullable to false. The Nullable builders accept null and send DBNull.Value.
 * Every AddX method checks the command, calls the matching builder and adds the result to
 * command.Parameters.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace CommonHelpers
{
    /// <summary>
    /// The class holds no state and every builder creates a new SqlParameter. A
    /// SqlParameterCollection refuses a parameter already held by another collection, so one
    /// returned instance cannot be added to two commands.
    /// </summary>
    public static class HSqlParam
    {
        #region TXT

        /// <summary>
        /// A null input yields the unquoted keyword null, not the quoted text 'null', so the two
        /// cases stay distinct in the generated SQL.
        /// </summary>
        public static string TXT([HOptional] string value)
        {
            if(value == null)
                return "null";

            // Only trailing whitespace is removed and leading spaces stay inside the quotes. For
            // example, "O'Brien  " becomes 'O''Brien'.
            value = value.TrimEnd();
            // The capacity is only a starting size; the builder grows to fit the two surrounding
            // quotes and any doubled apostrophes.
            StringBuilder builder = new StringBuilder(value.Length);
            builder.Append("'");

            // Each apostrophe is doubled, which is how T-SQL writes a quote inside a string
            // literal. An empty or all-space input ends up as ''.
            foreach(char c in value)
            {
                if(c == '\'')
                    builder.Append("''");
                else
                    builder.Append(c);
            }

            builder.Append("'");
            return builder.ToString();
        }

        #endregion
        #region In sql parameters

        /// <summary>
        /// No type is set, so SqlClient infers the parameter type from the runtime type of value;
        /// an int gives Int and a string gives NVarChar.
        /// </summary>
        public static SqlParameter In(string paramName, object value)
        {
            // Both the name and the value go through the not-null check. For SQL NULL, use
            // NullableIn, which maps null to DBNull.Value.
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    Direction = ParameterDirection.Input,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// The value is sent, and after the command runs, the parameter's Value holds whatever the
        /// procedure wrote back.
        /// </summary>
        public static SqlParameter InOut(string paramName, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// No name, type or value is set. After a stored procedure runs, SqlClient places its
        /// integer return code in this parameter's Value.
        /// </summary>
        public static SqlParameter RetValue()
        {
            return new SqlParameter
                {
                    IsNullable = false,
                    Direction = ParameterDirection.ReturnValue
                };
        }

        /// <summary>
        /// Setting DbType also sets the matching SqlDbType inside SqlParameter, so the declared
        /// type no longer depends on the runtime type of value.
        /// </summary>
        public static SqlParameter In(string paramName, DbType dbType, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.Input,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// An output parameter carries no value; read Value after execution. No Size is set here,
        /// and SqlClient rejects variable-length output types such as strings without one, so use
        /// the SqlDbType overload with a size for those.
        /// </summary>
        public static SqlParameter Out(string paramName, DbType dbType)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.Output,
                    IsNullable = false
                };
        }

        /// <summary>
        /// Same checks as the DbType In overload; the difference is the InputOutput direction, so
        /// Value is overwritten after execution.
        /// </summary>
        public static SqlParameter InOut(string paramName, DbType dbType, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// A typed return value: the same as RetValue() with the DbType added.
        /// </summary>
        public static SqlParameter RetValue(DbType dbType)
        {
            return new SqlParameter
                {
                    DbType = dbType,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = false
                };
        }

        /// <summary>
        /// The AddX wrappers check only the command themselves. The name and value checks happen
        /// afterwards, inside the builder they call, so a null command is reported before a null
        /// name.
        /// </summary>
        public static SqlParameter AddIn(SqlCommand command, string paramName, object value)
        {
            HArgChecking.VerifyNotNull(command);
            // SqlParameterCollection.Add(SqlParameter) returns the parameter it was given, so the
            // caller gets back the same object that the command now holds.
            return command.Parameters.Add(In(paramName, value));
        }

        public static SqlParameter AddInOut(SqlCommand command, string paramName, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(InOut(paramName, value));
        }

        /// <summary>
        /// Keep the returned parameter to read the return code from its Value once the command has
        /// run.
        /// </summary>
        public static SqlParameter AddRetValue(SqlCommand command)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(RetValue());
        }

        public static SqlParameter AddIn(SqlCommand command, string paramName, DbType dbType, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(In(paramName, dbType, value));
        }

        public static SqlParameter AddOut(SqlCommand command, string paramName, DbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(Out(paramName, dbType));
        }

        public static SqlParameter AddInOut(SqlCommand command, string paramName, DbType dbType, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(InOut(paramName, dbType, value));
        }

        public static SqlParameter AddRetValue(SqlCommand command, DbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(RetValue(dbType));
        }

        #endregion
        #region Nullable sql parameters

        /// <summary>
        /// The nullable builders check only the name. A null value is stored as DBNull.Value, so
        /// SQL NULL is sent (with SqlClient a null Value would mean the parameter is not supplied).
        /// </summary>
        public static SqlParameter NullableIn(string paramName, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    Direction = ParameterDirection.Input,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// A null value is sent as DBNull.Value. After execution, Value holds DBNull.Value rather
        /// than null if the procedure writes NULL back.
        /// </summary>
        public static SqlParameter NullableInOut(string paramName, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// This differs from RetValue() only in IsNullable; no name, value or type is set.
        /// </summary>
        public static SqlParameter NullableRetValue()
        {
            return new SqlParameter
                {
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = true
                };
        }

        /// <summary>
        /// The declared DbType holds even when value is null and DBNull.Value is sent.
        /// </summary>
        public static SqlParameter NullableIn(string paramName, DbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.Input,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// This differs from the DbType Out only in IsNullable = true. No value is set, so Value is
        /// filled only by execution, and it may be DBNull.Value.
        /// </summary>
        public static SqlParameter NullableOut(string paramName, DbType dbType)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.Output,
                    IsNullable = true
                };
        }

        /// <summary>
        /// Combines the DbType declaration with the null-to-DBNull.Value mapping, for parameters
        /// that may be NULL in either direction.
        /// </summary>
        public static SqlParameter NullableInOut(string paramName, DbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    DbType = dbType,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        public static SqlParameter NullableRetValue(DbType dbType)
        {
            return new SqlParameter
                {
                    DbType = dbType,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = true
                };
        }

        /// <summary>
        /// Only the command is checked here; a null value passes through to NullableIn, which turns
        /// it into DBNull.Value.
        /// </summary>
        public static SqlParameter AddNullableIn(SqlCommand command, string paramName, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableIn(paramName, value));
        }

        public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableInOut(paramName, value));
        }

        /// <summary>
        /// Like AddRetValue, but the added parameter is marked nullable.
        /// </summary>
        public static SqlParameter AddNullableRetValue(SqlCommand command)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableRetValue());
        }

        public static SqlParameter AddNullableIn(SqlCommand command, string paramName, DbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableIn(paramName, dbType, value));
        }

        public static SqlParameter AddNullableOut(SqlCommand command, string paramName, DbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableOut(paramName, dbType));
        }

        public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, DbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableInOut(paramName, dbType, value));
        }

        public static SqlParameter AddNullableRetValue(SqlCommand command, DbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableRetValue(dbType));
        }

        #endregion
        #region In sql parameters

        /// <summary>
        /// SqlDbType overloads set the SQL Server type directly, which also covers types DbType has
        /// no member for, such as SqlDbType.Structured.
        /// </summary>
        public static SqlParameter In(string paramName, SqlDbType dbType, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.Input,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// An output parameter with no Size. This suits fixed-length types; string and binary
        /// output need the overload with a size.
        /// </summary>
        public static SqlParameter Out(string paramName, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.Output,
                    IsNullable = false
                };
        }

        /// <summary>
        /// Same checks as In with SqlDbType; the value goes both ways.
        /// </summary>
        public static SqlParameter InOut(string paramName, SqlDbType dbType, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = false,
                    Value = value
                };
        }

        public static SqlParameter RetValue(SqlDbType dbType)
        {
            return new SqlParameter
                {
                    SqlDbType = dbType,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = false
                };
        }

        /// <summary>
        /// Size bounds the data, counted in characters for string types and in bytes for binary
        /// types. Input values longer than Size are truncated by SqlClient.
        /// </summary>
        public static SqlParameter In(string paramName, SqlDbType dbType, int size, object value)
        {
            HArgChecking.VerifyNotNull(value);   // можно DbNull.Value но не null

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.Input,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// With a size this is usable for variable-length output such as NVarChar. Size is the
        /// largest value the procedure can hand back.
        /// </summary>
        public static SqlParameter Out(string paramName, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.Output,
                    IsNullable = false
                };
        }

        /// <summary>
        /// Both the name and the value are checked. Size applies to the value sent and to the value
        /// returned.
        /// </summary>
        public static SqlParameter InOut(string paramName, SqlDbType dbType, int size, object value)
        {
            HArgChecking.VerifyNotNulls(paramName, value);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = false,
                    Value = value
                };
        }

        /// <summary>
        /// Sets Size on the return-value parameter exactly as given; the other return-value
        /// builders leave Size unset.
        /// </summary>
        public static SqlParameter RetValue(SqlDbType dbType, int size)
        {
            return new SqlParameter
                {
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = false
                };
        }

        /// <summary>
        /// The SqlDbType Add wrappers follow the same pattern: the command is checked here, then
        /// the builder runs its own checks.
        /// </summary>
        public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(In(paramName, dbType, value));
        }

        public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(Out(paramName, dbType));
        }

        public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(InOut(paramName, dbType, value));
        }

        public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(RetValue(dbType));
        }

        /// <summary>
        /// Size is passed through to the builder with no range check in this class.
        /// </summary>
        public static SqlParameter AddIn(SqlCommand command, string paramName, SqlDbType dbType, int size, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(In(paramName, dbType, size, value));
        }

        /// <summary>
        /// Adds a sized output parameter; read its Value from the returned object after execution.
        /// </summary>
        public static SqlParameter AddOut(SqlCommand command, string paramName, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(Out(paramName, dbType, size));
        }

        public static SqlParameter AddInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(InOut(paramName, dbType, size, value));
        }

        public static SqlParameter AddRetValue(SqlCommand command, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(RetValue(dbType, size));
        }

        #endregion
        #region Nullable in sq lparameters

        /// <summary>
        /// Nullable SqlDbType overloads: the name is checked, and the value may be null or
        /// DBNull.Value (both send SQL NULL, see NullableIn above).
        /// </summary>
        public static SqlParameter NullableIn(string paramName, SqlDbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.Input,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// No value is set; nullable only marks that the output may come back as DBNull.Value.
        /// </summary>
        public static SqlParameter NullableOut(string paramName, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.Output,
                    IsNullable = true
                };
        }

        /// <summary>
        /// A null value is sent as DBNull.Value with the declared SqlDbType. The value read back
        /// after execution can likewise be DBNull.Value.
        /// </summary>
        public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        public static SqlParameter NullableRetValue(SqlDbType dbType)
        {
            return new SqlParameter
                {
                    SqlDbType = dbType,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = true
                };
        }

        /// <summary>
        /// With a size, a null value is still sent as DBNull.Value, and the size declares the
        /// parameter's length.
        /// </summary>
        public static SqlParameter NullableIn(string paramName, SqlDbType dbType, int size, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.Input,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// The sized nullable output, for variable-length columns that may return NULL.
        /// </summary>
        public static SqlParameter NullableOut(string paramName, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.Output,
                    IsNullable = true
                };
        }

        /// <summary>
        /// Covers both sized input and nullable output, with null mapped to DBNull.Value on the way
        /// in.
        /// </summary>
        public static SqlParameter NullableInOut(string paramName, SqlDbType dbType, int size, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(paramName);

            return new SqlParameter
                {
                    ParameterName = paramName,
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.InputOutput,
                    IsNullable = true,
                    Value = value ?? DBNull.Value
                };
        }

        /// <summary>
        /// The same as RetValue(SqlDbType, int), apart from IsNullable.
        /// </summary>
        public static SqlParameter NullableRetValue(SqlDbType dbType, int size)
        {
            return new SqlParameter
                {
                    SqlDbType = dbType,
                    Size = size,
                    Direction = ParameterDirection.ReturnValue,
                    IsNullable = true
                };
        }

        /// <summary>
        /// Only the command is checked here; the value may be null.
        /// </summary>
        public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableIn(paramName, dbType, value));
        }

        public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableOut(paramName, dbType));
        }

        public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableInOut(paramName, dbType, value));
        }

        public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableRetValue(dbType));
        }

        /// <summary>
        /// The sized nullable input wrapper; the size is passed to NullableIn without checks in
        /// this class.
        /// </summary>
        public static SqlParameter AddNullableIn(SqlCommand command, string paramName, SqlDbType dbType, int size, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableIn(paramName, dbType, size, value));
        }

        public static SqlParameter AddNullableOut(SqlCommand command, string paramName, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableOut(paramName, dbType, size));
        }

        public static SqlParameter AddNullableInOut(SqlCommand command, string paramName, SqlDbType dbType, int size, [HOptional] object value)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableInOut(paramName, dbType, size, value));
        }

        /// <summary>
        /// The last Add wrapper. Like the rest, it returns the added parameter so its Value can be
        /// read after execution.
        /// </summary>
        public static SqlParameter AddNullableRetValue(SqlCommand command, SqlDbType dbType, int size)
        {
            HArgChecking.VerifyNotNull(command);
            return command.Parameters.Add(NullableRetValue(dbType, size));
        }

        #endregion
    }
}
