/*
 * Runs SQL commands and stored procedures, maps each reader into a typed list and checks the
 * procedure's outcome. Overloads that take text build a SqlCommand on the connection from
 * GetOpenConnection_A with OuterTransaction, add any parameters, and hand it to the SqlCommand
 * overload. That overload records the command text as ProcedureName before reading. Verify
 * variants check the return value after reading, and N variants also require at least one row.
 * ProcedureName is kept per async flow, while the status and message parameter names are shared by
 * every caller.
 */
#pragma warning disable CS1591 // Отсутствует комментарий XML для открытого видимого типа или члена

using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using bratalio;
using tom_userhlp;

namespace DataHelpers.SQL {

	[h_db_orm_type]
	[async_local]
	[sync_only_disposable]
	public partial class HSP : HQueryExecContextBase {

		// Held per async flow, so an HSP made on another thread does not change the name used here.
		static readonly System.Threading.AsyncLocal<string> _procedureName = new();
		/// <summary>
		/// Set by the constructor and by every SqlCommand reader call. Read by VerifyOutData for
		/// its message and by PrepareCommand as the procedure to call.
		/// </summary>
		[async_local]
		public static string ProcedureName { get => _procedureName.Value; private set => _procedureName.Value = value; }
		/// <summary>
		/// Unlike ProcedureName, this is one static value for all threads and flows, and it changes
		/// only through SpecifyStatusParameterName.
		/// </summary>
		[volatile_access]
		public static string StatusParameterName { get; private set; } = "status";
		[volatile_access]
		public static string MessageParameterName { get; private set; } = "message";

		/// <summary>
		/// The command is built with no connection or transaction, so a caller must attach them
		/// before running it.
		/// </summary>
		public HSP(string procedureName) : base(procedureName) {
			ProcedureName = procedureName;
			Command = new SqlCommand(procedureName) { CommandType = CommandType.StoredProcedure };
		}

		/// <summary>
		/// A null parameter gives default. With the flag set, a null or DBNull value also gives
		/// default. Otherwise the value is unboxed directly, so DBNull with the flag off, or an
		/// Int32 value read as long, throws InvalidCastException.
		/// </summary>
		[opt_result] // if (treatNullAsDefaultValue == true)
		public static T GetOutputParameterValue<T>(SqlParameter parameter, bool treatNullAsDefaultValue = false) {
			if (parameter is not null) {
				if (treatNullAsDefaultValue && (parameter.Value is null or System.DBNull))
					return default;
				else
#pragma warning disable CS8603
                    return (T) parameter.Value;
#pragma warning restore CS8603
			}
			else
				return default;
		}

		#region Data Access

		/// <summary>
		/// The reader is disposed before the list is returned, so the command's output and return
		/// values can be read afterwards.
		/// </summary>
		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(SqlCommand command)
			where RSet_Item : new() {

			ProcedureName = command.CommandText;
			using (var rd = await command.ExecuteReaderAsync())
				return await rd.MapAsync<RSet_Item>();
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				// The command is disposed once the mapped list has been returned.
				return await DoReaderCommand_A<RSet_Item>(command);
			}
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommand_A<RSet_Item>(command);
			}
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] args)
			where RSet_Item : new() {
			using (var command = new SqlCommand(HSqlOperator.FmtText(commandTextFmt, args, out var sqlParams), await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommand_A<RSet_Item>(command);
			}
		}

		/// <summary>
		/// Reading finishes and the reader closes before VerifySuccess runs, because a SqlCommand
		/// fills its return value only after its reader is closed.
		/// </summary>
		[strict_result, async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(HSPResultParameters resultParameters, SqlCommand command)
			where RSet_Item : new() {
			var r = await DoReaderCommand_A<RSet_Item>(command);
			VerifySuccess(resultParameters);
			return r;
		}

		[strict_result, async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(HSPResultParameters resultParameters, string commandText)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				return await DoReaderCommandVerify_A<RSet_Item>(resultParameters, command);
			}
		}

		[strict_result, async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerify_A<RSet_Item>(HSPResultParameters resultParameters, string commandText, params SqlParameter[] sqlParams)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommandVerify_A<RSet_Item>(resultParameters, command);
			}
		}

		[strict_result, async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmt_A<RSet_Item>(HSPResultParameters resultParameters, string commandTextFmt, params object[] args)
			where RSet_Item : new() {
			using (var command = new SqlCommand(HSqlOperator.FmtText(commandTextFmt, args, out var sqlParams), await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommandVerify_A<RSet_Item>(resultParameters, command);
			}
		}

		#endregion

		/// <summary>
		/// This passes only when CommandParameters is set, a status is present and Success reports
		/// true. A missing parameter set, a missing status and a failed status each throw
		/// HSPCallException with a different message.
		/// </summary>
		public static void VerifyResultParameters(HSPResultParameters resultParameters) {
			if (resultParameters.CommandParameters is null)
				throw new HSPCallException("Параметры процедуры не определены. --Запрос отменен.--");

			if (HasStatus(resultParameters))
				if (!Success(resultParameters))
					throw new HSPCallException("Ошибка вызова процедуры: {0}", resultParameters);
				else
					;
			else
				throw new HSPCallException("Статус {0} не возвращен. --Проверка состояния отменена.--", resultParameters);
		}

		/// <summary>
		/// Any nonzero return value throws, with the status included in the message. For example, 0
		/// passes and -1 throws "код -1".
		/// </summary>
		public static void VerifySuccess(HSPResultParameters resultParameters) {
			var retVal = RetValue(resultParameters);
			if (retVal != 0)
				throw new HSPCallException($"Процедура вернула статус ошибки: код {retVal}. Status={Status(resultParameters)}");
		}

		[opt_result]
		public static int RetValue(HSPResultParameters resultParameters) {
			// This is an unboxing cast, so the return value must hold an Int32. A DBNull value, as
			// when the procedure has not finished, throws InvalidCastException.
			return (int)resultParameters.ReturnValue.Value;
		}

		[opt_result]
		public static System.Guid Status(HSPResultParameters resultParameters) {
			// RawStatus must hold a Guid, or the cast throws InvalidCastException.
			return (System.Guid)resultParameters.RawStatus.Value;
		}

		/// <summary>
		/// This passes only when CompareAllZeros reports true for the returned status. Any other
		/// status throws.
		/// </summary>
		public static void VerifyStatusEmpty(HSPResultParameters resultParameters) {
			var status = Status(resultParameters);
			if (!status.CompareAllZeros()) {
				throw new HSPCallException($"Получен статус {status} при ожидании пустого статуса.");
			}
		}

		/// <summary>
		/// The new name applies to every thread and async flow at once, not just the caller's.
		/// </summary>
		[thread_safe]
		public static void SpecifyStatusParameterName(string value) {
			StatusParameterName = value;
		}

		[thread_safe]
		public static void SpecifyMessageParameterName(string value) {
			MessageParameterName = value;
		}


		/// <summary>
		/// A list with one or more items is returned unchanged. An empty list throws, and the
		/// message reports result set number 1.
		/// </summary>
		[async_local]
		public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list) {
			if (list.Count < 1)
				throw new HSPCallException("Количество записей {0} в наборе результата №{1} недопустимо. Требуется >= 1. Не найдены запрошенные элементы.", list?.Count, 1);

			return list;
		}

		/// <summary>
		/// resultSetNo only feeds the error message, so callers can tell which result set came back
		/// empty.
		/// </summary>
		[async_local]
		public static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list, [positive] int resultSetNo) {
			if (list.Count < 1)
				throw new HSPCallException($"Количество записей {list?.Count} в наборе результата №{resultSetNo} недопустимо. Требуется >= 1. Не найдены запрошенные элементы.");

			return list;
		}

		[async_local]
		public static TOutData VerifyOutData<TOutData>(TOutData output)
			where TOutData : class {
			// The exception names the ProcedureName held by the current async flow.
			if (output.CheckNull()) {
				throw new HSPCallException("Null output in procedure " + ProcedureName);
			}
			return output;
		}

		#region init

		/// <summary>
		/// The list is read and the reader closed first. The return value is checked next, and only
		/// then the row count, so a failed status wins over an empty result.
		/// </summary>
		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, SqlCommand command)
			where RSet_Item : new() {
			
			List<RSet_Item> rSet0 = null;
			bool completed = false;
			try {
				using (var rd = await command.ExecuteReaderAsync()) {
					rSet0 = await rd.MapAsync<RSet_Item>();
				}
				// The completed flag ensures that a failure during execution or mapping is passed
				// on as is. Without it, VerifySuccess would run in finally and could throw in its
				// place.
				completed = true;
			}
			finally {
				// A null resultParameters skips the return value check, but the row count check
				// still applies.
				if (completed && resultParameters != null)
					VerifySuccess(resultParameters);
			}

			return VerifyRSet(rSet0);
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, string commandText)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				return await DoReaderCommandVerifyN_A<RSet_Item>(resultParameters, command);
			}
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerifyN_A<RSet_Item>(HSPResultParameters resultParameters, string commandText, params SqlParameter[] sqlParams)
			where RSet_Item : new() {
			using (var command = new SqlCommand(commandText, await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommandVerifyN_A<RSet_Item>(resultParameters, command);
			}
		}

		[async_local]
		public static async Task<List<RSet_Item>> DoReaderCommandVerifyFmtN_A<RSet_Item>(HSPResultParameters resultParameters, string commandTextFmt, params object[] args)
			where RSet_Item : new() {
			using (var command = new SqlCommand(HSqlOperator.FmtText(commandTextFmt, args, out var sqlParams), await GetOpenConnection_A(), OuterTransaction)) {
				command.Parameters.AddRange(sqlParams);
				return await DoReaderCommandVerifyN_A<RSet_Item>(resultParameters, command);
			}
		}

		public static HSPResultParameters AddResultParameters(SqlCommand command) {
			return new HSPResultParameters(command);
		}

		/// <summary>
		/// The command uses whatever ProcedureName the current flow last set. It has no connection
		/// or transaction yet.
		/// </summary>
		[async_local]
		public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand() {
			var command = new SqlCommand(ProcedureName) { CommandType = CommandType.StoredProcedure };
			return (new HSPResultParameters(command), command);
		}

		[async_local]
		public static (HSPResultParameters resultParameters, SqlCommand command) PrepareCommand(params SqlParameter[] sqlParams) {
			var command = new SqlCommand(ProcedureName) { CommandType = CommandType.StoredProcedure };
			command.Parameters.AddRange(sqlParams);
			return (new HSPResultParameters(command), command);
		}

		#endregion

	}
}
