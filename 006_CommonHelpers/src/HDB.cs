/*
 * Helpers for SQL Server through ADO.NET: they build stored-procedure commands, turn each row of a
 * reader into a new item, and read typed values from fields, output parameters and return values.
 * Every DoReaderCommand overload, sync and _A, ends in RSetToList or RSetToList_A with closeReader
 * set, so the reader is closed and disposed after the list is built or on failure. Field reads go
 * through GetFieldIndex, which can reuse a caller-owned name-to-index dictionary across rows.
 * CommandTimeout is shared process-wide and copied into each command that CreateSPCommandEx
 * creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using CommonHelpers;

namespace CommonHelpers
{
    public static class HDB
    {
        /// <summary>
        /// Backing store for CommandTimeout, marked volatile and read by every CreateSPCommandEx
        /// call; it starts at 0.
        /// </summary>
        private static volatile int _CommandTimeout_;


        /// <summary>
        /// Turns the rows of the current result set into a list, one new RSet_Item per row filled
        /// by its AssignProperties; later result sets are not visited. Returns null, not an empty
        /// list, when the reader has no columns (FieldCount 0, as for a statement with no result
        /// set); columns with no rows give an empty list.
        /// </summary>
        [HOptionalResult]
        public static List<RSet_Item> RSetToList<RSet_Item>(SqlDataReader dataReader,
            bool closeReader = false) where RSet_Item: HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNull(dataReader);

            // Cleanup shared by both exit paths; it does nothing when the caller keeps ownership
            // of the reader.
            Action lfnDisposeReader = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            
            List<RSet_Item> lst = null;
            
            try
            {
                if (dataReader.FieldCount > 0)
                {
                    lst = new List<RSet_Item>();

                    for (; dataReader.Read();)
                    {
                        RSet_Item item = new RSet_Item();
                        item.AssignProperties(dataReader);

                        lst.Add(item);
                    }
                }
            }
            catch
            {
                // Cleanup runs through HOps.Try, then the bare throw rethrows the original
                // exception with its stack trace intact.
                HOps.Try(lfnDisposeReader); 
                throw;
            }
            
            // On success the reader is closed only after the loop has consumed every row, so the
            // list is complete first.
            lfnDisposeReader();
            return lst;
        }

        /// <summary>
        /// HSqlCommandDispose.ExecuteReader disposes the command taken through the ref, and
        /// closeReader true closes the reader, so neither outlives this call.
        /// </summary>
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand<RSet_Item>(
            [HRequired] ref SqlCommand command) where RSet_Item: HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNull(command);

            return RSetToList<RSet_Item>(
                HSqlCommandDispose.ExecuteReader(ref command), true);
        }


        /// <summary>
        /// Runs commandText on connection through a new HSqlOperator; the reader is mapped and then
        /// closed.
        /// </summary>
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand<RSet_Item>(SqlConnection connection,
            string commandText) where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandText);

            return RSetToList<RSet_Item>(
                new HSqlOperator(connection).ExecuteReader(commandText), true);
        }

        /// <summary>
        /// Same as the text overload but hands sqlParams to the operator; the array is part of the
        /// null check.
        /// </summary>
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommand<RSet_Item>(
            SqlConnection connection, string commandText,
            params SqlParameter[] sqlParams) where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandText, sqlParams);

            return RSetToList<RSet_Item>(
                new HSqlOperator(connection).ExecuteReader(commandText, 
                sqlParams), true);
        }

        /// <summary>
        /// Building the command text from commandTextFmt and parameters is left to
        /// HSqlOperator.ExecuteReaderFmt; mapping and closing follow the other overloads.
        /// </summary>
        [HOptionalResult]
        public static List<RSet_Item> DoReaderCommandFmt<RSet_Item>(
            SqlConnection connection, string commandTextFmt,
            params object[] parameters)
            where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandTextFmt, parameters);

            return RSetToList<RSet_Item>(
                new HSqlOperator(connection).ExecuteReaderFmt(commandTextFmt, 
                parameters), true);
        }


        /// <summary>
        /// Async twin of RSetToList with the same null-versus-empty and cleanup rules;
        /// ConfigureAwait(false) lets each continuation run without the caller's synchronization
        /// context.
        /// </summary>
        [HOptionalResult]
        public static async Task<List<RSet_Item>> RSetToList_A<RSet_Item>(SqlDataReader dataReader,
            bool closeReader = false) where RSet_Item: HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNull(dataReader);

            Action lfnDisposeReader = () =>
            {
                if (closeReader)
                {
                    dataReader.Close();
                    dataReader.Dispose();
                }
            };
            
            List<RSet_Item> lst = null;
            
            try
            {
                if (dataReader.FieldCount > 0)
                {
                    lst = new List<RSet_Item>();

                    for (; await dataReader.ReadAsync().ConfigureAwait(false);)
                    {
                        RSet_Item item = new RSet_Item();
                        item.AssignProperties(dataReader);

                        lst.Add(item);
                    }
                }
            }
            catch
            {
                HOps.Try(lfnDisposeReader); 
                throw;
            }
            
            lfnDisposeReader();
            return lst;
        }

        /// <summary>
        /// Unlike the synchronous overload the command is taken by value;
        /// HSqlCommandDispose.ExecuteReader_A disposes it once the reader is obtained.
        /// </summary>
        [HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command)
            where RSet_Item: HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNull(command);

            return await RSetToList_A<RSet_Item>(await HSqlCommandDispose.ExecuteReader_A(command)
                .ConfigureAwait(false), true).ConfigureAwait(false);
        }

        /// <summary>
        /// The reader from HSqlOperator.ExecuteReader_A is awaited first, then mapped and closed by
        /// RSetToList_A.
        /// </summary>
        [HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(
            SqlConnection connection, string commandText)
            where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandText);

            return await RSetToList_A<RSet_Item>(await new HSqlOperator(connection).ExecuteReader_A(
                commandText).ConfigureAwait(false), true).ConfigureAwait(false);
        }

        [HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(
            SqlConnection connection, string commandText,
            params SqlParameter[] sqlParams) where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandText, sqlParams);

            return await RSetToList_A<RSet_Item>(await new HSqlOperator(connection).ExecuteReader_A(
                commandText, sqlParams).ConfigureAwait(false), true).ConfigureAwait(false);
        }

        [HOptionalResult]
        public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(
            SqlConnection connection, string commandTextFmt,
            params object[] parameters) where RSet_Item : HIFromDataReaderItem, new()
        {
            HArgChecking.VerifyNotNulls(connection, commandTextFmt, parameters);

            return await RSetToList_A<RSet_Item>(await new HSqlOperator(connection).ExecuteReaderFmt_A(
                commandTextFmt, parameters).ConfigureAwait(false), true).ConfigureAwait(false);
        }

        /// <summary>
        /// Passes a null procedure name, so error messages carry no stored-procedure suffix.
        /// </summary>
        [HOptionalResult]
        public static T GetFieldValue<T>(SqlDataReader dataReader, string fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer, bool treatNullAsDefaultValue = false)
        {
            return GetFieldValue<T>(null, dataReader, fieldName, fieldIndexer, treatNullAsDefaultValue);
        }

        [HOptionalThroughMinusOne]
        [HOptionalResult]
        public static int GetFieldIndex(SqlDataReader dataReader, string fieldName,
            [HOptional] IDictionary<string, int> fieldIndexer, bool throwIfNotFound = false)
        {
            return GetFieldIndex(null, dataReader, fieldName, fieldIndexer, throwIfNotFound);
        }

        /// <summary>
        /// Resolves a column name to its ordinal: the fieldIndexer is checked first, GetOrdinal is
        /// the fallback, and what GetOrdinal finds is cached. Example: indexer {"Id": 2} and a
        /// three-column reader whose column 2 is named Id return 2 without GetOrdinal; with a
        /// two-column reader the cached 2 is out of range and an HDatabaseException is thrown. A
        /// missing field gives -1, or an exception when throwIfNotFound is set.
        /// </summary>
        [HOptionalThroughMinusOne]
        [HOptionalResult]
        public static int GetFieldIndex([HOptional] string procedureName, SqlDataReader dataReader,
            string fieldName, [HOptional] IDictionary<string, int> fieldIndexer,
            bool throwIfNotFound = false)
        {
            HArgChecking.VerifyNotNulls(dataReader, fieldName);

            int fieldIndex = -1;

            // The else below pairs with the inner TryGetValue check, not with this null test.
            // TryGetValue leaves 0 in its out argument on a miss, which is a valid ordinal, hence
            // the reset to -1.
            if (fieldIndexer != null)
                if (!fieldIndexer.TryGetValue(fieldName, out fieldIndex))
                    fieldIndex = -1;
                else
                {
                    // A cached index outside 0..FieldCount-1 is treated as a broken indexer and
                    // throws instead of falling back.
                    if (!HOps.IsBetween(fieldIndex, 0, dataReader.FieldCount - 1))
                        throw HDBExceptionCreator.Create(
                            HLocal.TEXT(
                                "Field \"{0}\" was incorrectly found in provided result-set field indexer.{1}",
                                "Поле \"{0}\" было некорректно найдено в индексаторе полей резалт-сета.{1}"),
                            fieldName, LFnStoredProcOrEmpty(procedureName));

                    // A cached index whose column name differs, such as one cached for a result
                    // set with another column order, is dropped so GetOrdinal is asked instead.
                    if (!HString.Equals(dataReader.GetName(fieldIndex), fieldName, true))
                        fieldIndex = -1;
                }

            if (fieldIndex < 0)
            {
                try
                {
                    // SqlDataReader.GetOrdinal throws IndexOutOfRangeException for an unknown
                    // name; fieldIndex then stays -1.
                    fieldIndex = dataReader.GetOrdinal(fieldName);
                }
                catch (IndexOutOfRangeException)
                {
                    if (throwIfNotFound)
                        throw HDBExceptionCreator.Create(
                            HLocal.TEXT(
                                "Field is not found in result-set: \"{0}\".{1}",
                                "Поле в резалт-сете не найдено: \"{0}\".{1}"),
                            fieldName, LFnStoredProcOrEmpty(procedureName));
                }

                // Only found ordinals are cached, so a missing name is looked up again on each
                // call.
                if (fieldIndex >= 0 && fieldIndexer != null)
                    fieldIndexer[fieldName] = fieldIndex;
            }

            return fieldIndex;
        }

        [HOptionalResult]
        public static int GetSPReturnValue(string procedureName, SqlParameter returnValueParam)
        {
            return GetSPReturnValue<int>(procedureName, returnValueParam);
        }

        /// <summary>
        /// The field is read at the index GetFieldIndex returns with throwIfNotFound set, so a
        /// missing field always throws. The cast unboxes and needs the stored type: a SQL int
        /// column read with T=long fails, and it is rethrown as InvalidCastException naming field,
        /// type and procedure. DBNull gives default(T) when treatNullAsDefaultValue is set (T=int
        /// gives 0) or HType.IsNullable accepts T; otherwise it throws.
        /// </summary>
        [HOptionalResult]
        public static T GetFieldValue<T>([HOptional] string procedureName, SqlDataReader dataReader,
            string fieldName, [HOptional] IDictionary<string, int> fieldIndexer,
            bool treatNullAsDefaultValue = false)
        {
            int fieldIndex = GetFieldIndex(procedureName, dataReader, fieldName, fieldIndexer, true);

            object value = dataReader[fieldIndex];

            Type valueType = typeof(T);

            if (!(value is DBNull))
            {
                try
                {
                    return (T)value;
                }
                catch (Exception error)
                {
                    throw new InvalidCastException(HString.FormatAsText(
                        HLocal.TEXT(
                            "Can not cast value of result-set field \"{0}\" to type \"{1}\".{2}\n{3}",
                            "Не удаётся привести значение поля резалт-сета \"{0}\" к типу \"{1}\".{2}\n{3}"),
                        fieldName, valueType, LFnStoredProcOrEmpty(procedureName),
                        error.Message));
                }
            }
            else if (treatNullAsDefaultValue || HType.IsNullable(valueType))
            {
                return default(T);
            }
            else
            {
                throw new InvalidCastException(HString.FormatAsText(
                    HLocal.TEXT(
                        "Result-set field \"{0}\" of type \"{1}\" has null value.{2}",
                        "Поле резалт-сета \"{0}\" типа \"{1}\" содержит нул-значение.{2}"),
                    fieldName, valueType, LFnStoredProcOrEmpty(procedureName)));
            }
        }

        /// <summary>
        /// Uses the same cast and DBNull rules as GetFieldValue, on parameter.Value after
        /// execution. Here procedureName is required, and only Output or InputOutput directions
        /// pass, so a ReturnValue parameter throws ArgumentException; GetSPReturnValue reads those.
        /// </summary>
        [HOptionalResult]
        public static T GetOutputParameterValue<T>(string procedureName,
            SqlParameter parameter, bool treatNullAsDefaultValue = false)
        {
            HArgChecking.VerifyNotNulls(procedureName, parameter);

            string paramName = parameter.ParameterName;

            if (!HOps.IsOneOf(parameter.Direction,
                ParameterDirection.Output, ParameterDirection.InputOutput))
                throw new ArgumentException(HString.FormatAsText(
                    HLocal.TEXT(
                        "Parameter \"{0}\" is not output or input-output parameter.{1}",
                        "Параметр \"{0}\" не является выходным либо входным-выходным параметром.{1}"),
                    paramName, LFnStoredProcOrEmpty(procedureName)));

            object value = parameter.Value;

            Type valueType = typeof(T);

            if (!(value is DBNull))
            {
                try
                {
                    return (T)value;
                }
                catch (Exception error)
                {
                    throw new InvalidCastException(HString.FormatAsText(
                        HLocal.TEXT(
                            "Can not cast value of \"{0}\"-parameter to type \"{1}\".{2}\n{3}",
                            "Не удаётся привести значение параметра \"{0}\" к типу \"{1}\".{2}\n{3}"),
                        paramName, valueType, LFnStoredProcOrEmpty(procedureName),
                        error.Message));
                }
            }
            else if (treatNullAsDefaultValue || HType.IsNullable(valueType))
            {
                return default(T);
            }
            else
            {
                throw new InvalidCastException(HString.FormatAsText(
                    HLocal.TEXT(
                        "Output parameter \"{0}\" of type \"{1}\" has null value.{2}",
                        "Выходной параметр \"{0}\" типа \"{1}\" содержит нул-значение.{2}"),
                    paramName, valueType, LFnStoredProcOrEmpty(procedureName)));
            }
        }

        /// <summary>
        /// A null Value yields default(T) without a cast; any other value is unboxed to T, and a
        /// failed cast is rethrown naming the procedure.
        /// </summary>
        [HOptionalResult]
        public static T GetSPReturnValue<T>(string procedureName, SqlParameter returnValueParam)
        {
            HArgChecking.VerifyNotNulls(procedureName, returnValueParam);

            object value = returnValueParam.Value;

            if (value == null)
                return default(T);

            try
            {
                return (T)value;
            }
            catch (Exception error)
            {
                throw new InvalidCastException(HString.FormatAsText(
                    HLocal.TEXT(
                        "Can not cast return value stored procedure [{0}] to type \"{1}\".\n{2}",
                        "Не удаётся привести возвратное значение хранимой процедуры [{0}] к типу \"{1}\".\n{2}"),
                    procedureName, typeof(T), error.Message));
            }
        }

        /// <summary>
        /// Timeout in seconds copied into each command when CreateSPCommandEx builds it, so
        /// changing it leaves existing commands untouched; negative values throw ArgumentException.
        /// </summary>
        [System.ComponentModel.DefaultValue(0)]
        public static int CommandTimeout
        {
            get
            {
                return _CommandTimeout_;
            }
            set
            {
                if (value < 0)
                    throw new ArgumentException();

                _CommandTimeout_ = value;
            }
        }

        /// <summary>
        /// The overloads without a transaction pass null, which selects the two-argument SqlCommand
        /// constructor.
        /// </summary>
        public static SqlCommand CreateSPCommand(SqlConnection connection,
            string commandText)
        {
            return CreateSPCommandEx(connection, null, commandText);
        }

        public static SqlCommand CreateSPCommand(SqlConnection connection,
            string commandText, params SqlParameter[] sqlParams)
        {
            return CreateSPCommandEx(connection, null, commandText, sqlParams);
        }

        public static SqlCommand CreateSPCommandFmt(SqlConnection connection,
            string commandTextFmt, params object[] parameters)
        {
            return CreateSPCommandExFmt(connection, null, commandTextFmt, parameters);
        }

        /// <summary>
        /// CommandType.StoredProcedure makes commandText a procedure name rather than SQL text.
        /// </summary>
        public static SqlCommand CreateSPCommandEx(SqlConnection connection,
            SqlTransaction transaction, string commandText)
        {
            HArgChecking.VerifyNotNulls(commandText, connection);

            SqlCommand cmd = (transaction != null) ?
                new SqlCommand(commandText, connection, transaction) :
                new SqlCommand(commandText, connection);

            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandTimeout = CommandTimeout;

            return cmd;
        }

        /// <summary>
        /// Parameters are added in array order; ADO.NET rejects a SqlParameter that already belongs
        /// to another command's collection.
        /// </summary>
        public static SqlCommand CreateSPCommandEx(SqlConnection connection,
            SqlTransaction transaction, string commandText,
            params SqlParameter[] sqlParams)
        {
            HArgChecking.VerifyNotNulls(sqlParams);

            SqlCommand cmd = CreateSPCommandEx(connection, transaction, commandText);

            foreach (SqlParameter param in sqlParams)
                cmd.Parameters.Add(param);

            return cmd;
        }

        /// <summary>
        /// HString.FormatAsText builds the procedure name from commandTextFmt and parameters before
        /// the command is created.
        /// </summary>
        public static SqlCommand CreateSPCommandExFmt(SqlConnection connection,
            SqlTransaction transaction, string commandTextFmt, params object[] parameters)
        {
            return CreateSPCommandEx(connection, transaction,
                HString.FormatAsText(commandTextFmt, parameters));
        }

        /// <summary>
        /// Builds the suffix for error messages: empty for a null name, otherwise a new line and
        /// the bracketed name. For example "dbo.GetUser" gives "\n(Stored procedure:
        /// [dbo.GetUser].)" when HLocal.TEXT picks the English text.
        /// </summary>
        private static string LFnStoredProcOrEmpty([HOptional] string procedureName)
        {
            return (procedureName != null) ?
                HString.FormatAsText("\n({0}: [{1}].)",
                    HLocal.TEXT(
                        "Stored procedure",
                        "Хранимая процедура"),
                    procedureName) : "";
        }
    }
}
