using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Threading.Tasks;

namespace CommonHelpers
{
    // Used by BookRegistry.Server's stored-procedure classes (DB/*_SP.cs): the result classes run a stored procedure
    // themselves. Each call opens an HSP scope (connection from HQueryExecContextBase.ConnectionStringAccessor),
    // adds the result parameters (return value, @Status, @Message), reads the result sets and
    // builds the result after the reader has closed (OUT values arrive then).

    public partial class HSPCommandResult
    {
        /// <summary>
        /// A result with the given status, message and success flag.
        /// </summary>
        public HSPCommandResult(Guid status, [HOptional] string message, bool success) : this(success, status, message) { }

        /// <summary>
        /// Runs procedure spName with paramz; on success O(I) reads the output parameter at index I of
        /// paramz. When running fails with an exception, Unexpected is returned (the exception is
        /// traced), or the exception goes on when Unexpected is null.
        /// </summary>
        public static async Task<HSPCommandResult> FromAsync(int I, Action<int> O, [HOptional] HSPCommandResult Unexpected,
                                                            string spName, params SqlParameter[] paramz)
        {
            HArgChecking.VerifyNotNulls(spName, paramz);

            try
            {
                var result = await HSPRun.Run_A(spName, paramz, null,
                    (resultParameters, _) => new HSPCommandResult(resultParameters)).ConfigureAwait(false);

                if (result.Success && O != null)
                    O(I);

                return result;
            }
            catch (Exception e) when (Unexpected != null)
            {
                HTrace.PrintError("Stored procedure [{0}] has failed:\n{1}", spName, HException.ComposeChainedMessage(e));
                return Unexpected;
            }
        }
    }

    public static class HSPCommandResultStatuses
    {
        /// <summary>
        /// A failed result telling that the procedure could not complete because of an unexpected
        /// exception; the receiver may be null (as <c>default(HSPCommandResult)</c>).
        /// </summary>
        public static HSPCommandResult WithUnexpectedExceptionStatus([HOptional] this HSPCommandResult result, Guid status) =>
            new HSPCommandResult(status, HLocal.TEXT("Stored procedure has failed with unexpected exception.",
                                                     "Хранимая процедура завершилась неожиданным исключением."), false);

        /// <summary>
        /// A failed result telling that the input is invalid (the procedure is not run); the receiver may
        /// be null (as <c>default(HSPCommandResult)</c>).
        /// </summary>
        public static HSPCommandResult WithInvalidStatus([HOptional] this HSPCommandResult result, Guid status) =>
            new HSPCommandResult(status, HLocal.TEXT("Invalid input of stored procedure.",
                                                     "Неверные входные данные хранимой процедуры."), false);
    }

    public partial class HSPResult<TListItem>
    {
        /// <summary>
        /// A result with the given status, message and rows; without rows (null list) it is a failure.
        /// </summary>
        public HSPResult([HOptional] Guid status, [HOptional] string message, [HOptional] List<TListItem> list)
            : base(list != null, status, message) => _List_ = list;

        HSPResult(HSPResultParameters resultParams, List<TListItem> list, TListItem defaultEntry) : this(resultParams, list) =>
            _DefaultEntry_ = defaultEntry;

        readonly TListItem _DefaultEntry_;

        /// <summary>
        /// Runs procedure N with parameters P and keeps the rows of its first result set; E is the entry
        /// when no row came back.
        /// </summary>
        public static async Task<HSPResult<TListItem>> FromAsync([HOptional] TListItem E, string N, params SqlParameter[] P)
        {
            HArgChecking.VerifyNotNulls(N, P);

            return await HSPRun.Run_A(N, P, new[] { typeof(TListItem) },
                (resultParameters, sets) => new HSPResult<TListItem>(resultParameters, HSPRun.ListOf<TListItem>(sets, 0), E))
                .ConfigureAwait(false);
        }

        /// <summary>True when the first result set has a row.</summary>
        public bool HasEntry => HasList && List.Count > 0;

        /// <summary>The first row, or the default entry given to FromAsync.</summary>
        [HOptionalValue]
        public TListItem entry => HasEntry ? List[0] : _DefaultEntry_;

        /// <summary>The command result (success, status, message) of this result.</summary>
        public HSPCommandResult status => new HSPCommandResult(Success, Status, OutMessage);
    }

    public partial class HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>
    {
        /// <summary>
        /// Runs procedure N with parameters P and keeps its five result sets in order. When running fails
        /// with an exception, E is returned (the exception is traced), or the exception goes on when E is
        /// null.
        /// </summary>
        public static async Task<HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>> FromLsAsync(
            [HOptional] HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> E, string N, params SqlParameter[] P)
        {
            HArgChecking.VerifyNotNulls(N, P);

            try
            {
                return await HSPRun.Run_A(N, P,
                    new[] { typeof(TList1_Item), typeof(TList2_Item), typeof(TList3_Item), typeof(TList4_Item), typeof(TList5_Item) },
                    (resultParameters, sets) => new HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>(resultParameters,
                        HSPRun.ListOf<TList1_Item>(sets, 0), HSPRun.ListOf<TList2_Item>(sets, 1), HSPRun.ListOf<TList3_Item>(sets, 2),
                        HSPRun.ListOf<TList4_Item>(sets, 3), HSPRun.ListOf<TList5_Item>(sets, 4)))
                    .ConfigureAwait(false);
            }
            catch (Exception e) when (E != null)
            {
                HTrace.PrintError("Stored procedure [{0}] has failed:\n{1}", N, HException.ComposeChainedMessage(e));
                return E;
            }
        }
    }

    /// <summary>
    /// Runs one stored procedure in an HSP scope and maps the rows of its result sets onto items.
    /// </summary>
    internal static class HSPRun
    {
        /// <summary>
        /// Runs procedureName with sqlParams plus the result parameters; the rows of result set i become
        /// items of itemTypes[i] (null: no result set is read). makeResult builds the result from the
        /// OUT values and the rows while the scope is still open (HSP reads the procedure name from it).
        /// </summary>
        public static async Task<R> Run_A<R>(string procedureName, SqlParameter[] sqlParams, [HOptional] Type[] itemTypes,
            Func<HSPResultParameters, List<object>[], R> makeResult)
        {
            using (new HSP(procedureName))
            {
                await HQueryExecContextBase.EnsureConnected_A().ConfigureAwait(false);

                var (resultParameters, command) = HSP.PrepareCommand(sqlParams);
                using (command)
                {
                    var sets = await ReadSets_A(command, itemTypes).ConfigureAwait(false);
                    return makeResult(resultParameters, sets);
                }
            }
        }

        /// <summary>
        /// Executes command and reads one result set per entry of itemTypes (fewer when the procedure
        /// gives fewer: those stay null). The reader is closed on return.
        /// </summary>
        public static async Task<List<object>[]> ReadSets_A(SqlCommand command, [HOptional] Type[] itemTypes)
        {
            itemTypes ??= Type.EmptyTypes;
            var sets = new List<object>[itemTypes.Length];

            using (SqlDataReader reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                for (int setNo = 0; setNo < itemTypes.Length; setNo++)
                {
                    if (setNo > 0 && !await reader.NextResultAsync().ConfigureAwait(false))
                        break;

                    if (reader.FieldCount == 0)
                        break;

                    var list = new List<object>();
                    while (await reader.ReadAsync().ConfigureAwait(false))
                        list.Add(HSPRowMapper.Fill(Activator.CreateInstance(itemTypes[setNo]), reader));
                    sets[setNo] = list;
                }
            }

            return sets;
        }

        [HOptionalResult]
        public static List<T> ListOf<T>(List<object>[] sets, int setNo) =>
            setNo < sets.Length && sets[setNo] != null ? sets[setNo].ConvertAll(item => (T)item) : null;
    }

    /// <summary>
    /// Sets an item's public writable properties from the columns of the current row that bear their
    /// names (without case); columns without such a property are skipped. NULL gives null (or the
    /// type's default value).
    /// </summary>
    internal static class HSPRowMapper
    {
        public static T Fill<T>(T item, IDataRecord record)
        {
            Type type = item.GetType();

            for (int i = 0; i < record.FieldCount; i++)
            {
                PropertyInfo property = type.GetProperty(record.GetName(i),
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

                if (property == null || !property.CanWrite || property.GetIndexParameters().Length > 0)
                    continue;

                property.SetValue(item, Convert(record.GetValue(i), property.PropertyType));
            }

            return item;
        }

        static object Convert(object value, Type propertyType)
        {
            Type target = Nullable.GetUnderlyingType(propertyType) ?? propertyType;

            if (value == null || value is DBNull)
                return propertyType.IsValueType && Nullable.GetUnderlyingType(propertyType) == null ? Activator.CreateInstance(propertyType) : null;

            if (target.IsInstanceOfType(value))
                return value;

            if (target == typeof(Guid))
                return value is byte[] bytes ? new Guid(bytes) : Guid.Parse(value.ToString());

            if (target.IsEnum)
                return Enum.ToObject(target, value);

            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
