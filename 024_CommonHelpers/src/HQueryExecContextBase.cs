/*
 * Exposes a per-context query execution object through static members: it turns SqlDataReader
 * result sets into typed lists, runs ad hoc reader commands, manages the context's connection and
 * adds SqlParameter objects to commands. Property faces read through ContextObject with
 * null-propagation, so they return null or false when no context exists. Methods that go through
 * Current throw instead. The async variants call CheckDisposed on the caller's side and then run
 * the matching synchronous implementation on a thread-pool task. The connection helpers first call
 * _PrepareForConnection and then decide from the connection state whether to call Connect.
 */
namespace CommonHelpers {
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Threading;
	using System.Threading.Tasks;

	[HDbOrmType, HAsyncStatic]
	[HSyncOnlyDisposable]
	public abstract partial class HQueryExecContextBase: HDisposable {
		#region NON-ASYNC METHODS
		#region STATIC METHODS
		#region DataReader Helpers Code
		/// <summary>
		/// Reads result set number 0. The next overload lets the caller choose the set. closeReader
		/// is passed unchanged to the shared implementation.
		/// </summary>
		[HAsyncStatic]
		public static List<RSet_Item> RSetToList<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new() {
			return RSetToList_Impl<RSet_Item>(0, dataReader, closeReader);
		}
		[HAsyncStatic]
		public static List<RSet_Item> RSetToList<RSet_Item>(
			int resultSetNo, SqlDataReader dataReader, bool closeReader = false
		) where RSet_Item: new() {
			return RSetToList_Impl<RSet_Item>(resultSetNo, dataReader, closeReader);
		}
		/// <summary>
		/// Unlike RSetToList, this takes no result-set number. It is marked with HOptionalResult,
		/// so callers should be ready for a null list.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> RSetToListOrNull<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new() {
			return RSetToListOrNull_Impl<RSet_Item>(dataReader, closeReader);
		}
		/// <summary>
		/// The command is passed by ref through to the implementation, which can therefore assign a
		/// different SqlCommand back to the caller's variable. These overloads pass null for
		/// beforeScan, while the X variants forward the caller's callback.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>([HRequired] ref SqlCommand command) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(null, ref command);
		}
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(null, commandText);
		}
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommand<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(null, commandText, sqlParams);
		}
		/// <summary>
		/// The format text and its argument array go to the separate Fmt implementation rather than
		/// to the SqlParameter-based overload.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommandFmt<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item: new() {
			return NakedDoReaderCommandFmt_Impl<RSet_Item>(null, commandTextFmt, parameters);
		}
		/// <summary>
		/// Same as NakedDoReaderCommand, except that the optional beforeScan action is forwarded to
		/// the implementation instead of null.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>(
			[HOptional] Action? beforeScan, [HRequired] ref SqlCommand command
		) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, ref command);
		}
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>([HOptional] Action? beforeScan, string commandText) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, commandText);
		}
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommandX<RSet_Item>([HOptional] Action? beforeScan, string commandText, params SqlParameter[] sqlParams) where RSet_Item: new() {
			return NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, commandText, sqlParams);
		}
		[HAsyncStatic, HOptionalResult]
		public static List<RSet_Item> NakedDoReaderCommandFmtX<RSet_Item>(
			[HOptional] Action? beforeScan, string commandTextFmt, params object[] parameters
		) where RSet_Item: new() {
			return NakedDoReaderCommandFmt_Impl<RSet_Item>(beforeScan, commandTextFmt, parameters);
		}

		/// <summary>
		/// Checks result set 0, using object as the type argument of the generic checker. The
		/// overload below takes an explicit set number.
		/// </summary>
		public static void VerifyFieldCount(SqlDataReader dataReader) {
			_VerifyFieldCount<object>(0, dataReader);
		}
		public static void VerifyFieldCount(int resultSetNo, SqlDataReader dataReader) {
			_VerifyFieldCount<object>(resultSetNo, dataReader);
		}
		#endregion
		#endregion
		#endregion

		#region ASYNC METHODS
		#region STATIC METHODS
		#region DataReader Helpers Code
		/// <summary>
		/// CheckDisposed runs before any task is queued. Because this method is not async, a
		/// failure there is thrown directly to the caller. In the async overloads, the same failure
		/// would be stored in the returned task instead.
		/// </summary>
		[HAsyncStatic]
		public static Task<List<RSet_Item>> RSetToList_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new() {
			CheckDisposed();
#pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously
			// The lambda contains no await, so its body runs synchronously on a pool thread.
			// Task.Run unwraps the async lambda's task into a Task<List<RSet_Item>>.
			return Task.Run(async () => RSetToList_Impl<RSet_Item>(0, dataReader, closeReader));
#pragma warning restore CS1998 // Async method lacks 'await' operators and will run synchronously
		}
		/// <summary>
		/// Being async, this overload places a CheckDisposed exception into the returned task
		/// rather than throwing it at the call site.
		/// </summary>
		[HAsyncStatic]
		public static async Task<List<RSet_Item>> RSetToList_A<RSet_Item>(
			int resultSetNo, SqlDataReader dataReader, bool closeReader = false
		) where RSet_Item : new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => RSetToList_Impl<RSet_Item>(resultSetNo, dataReader, closeReader));
			return retVal;
		}
		[HAsyncStatic, HOptionalResult]
		public static async Task<List<RSet_Item>> RSetToListOrNull_A<RSet_Item>(SqlDataReader dataReader, bool closeReader = false) where RSet_Item: new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => RSetToListOrNull_Impl<RSet_Item>(dataReader, closeReader));
			return retVal;
		}
		/// <summary>
		/// Unlike the synchronous overload, this takes command by value, because a C# lambda cannot
		/// capture a ref parameter. It therefore calls the implementation without ref.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(SqlCommand command) where RSet_Item: new() {
			CheckDisposed();
			return Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(null, command));
		}
		[HAsyncStatic, HOptionalResult]
		public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText) where RSet_Item: new() {
			CheckDisposed();
			return Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(null, commandText));
		}
		[HAsyncStatic, HOptionalResult]
		public static Task<List<RSet_Item>> NakedDoReaderCommand_A<RSet_Item>(string commandText, params SqlParameter[] sqlParams) where RSet_Item: new() {
			CheckDisposed();
			return Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(null, commandText, sqlParams));
		}
		[HAsyncStatic, HOptionalResult]
		public static Task<List<RSet_Item>> NakedDoReaderCommandFmt_A<RSet_Item>(string commandTextFmt, params object[] parameters) where RSet_Item: new() {
			CheckDisposed();
			return Task.Run(async () => NakedDoReaderCommandFmt_Impl<RSet_Item>(null, commandTextFmt, parameters));
		}
		/// <summary>
		/// The async X variants combine the optional beforeScan callback with the same
		/// run-on-pool-thread pattern used above.
		/// </summary>
		[HAsyncStatic, HOptionalResult]
		public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>([HOptional] Action? beforeScan, SqlCommand command) where RSet_Item: new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, command));
			return retVal;
		}
		[HAsyncStatic, HOptionalResult]
		public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>([HOptional] Action? beforeScan, string commandText) where RSet_Item: new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, commandText));
			return retVal;
		}
		[HAsyncStatic, HOptionalResult]
		public static async Task<List<RSet_Item>> NakedDoReaderCommandX_A<RSet_Item>(
			[HOptional] Action? beforeScan, string commandText, params SqlParameter[] sqlParams
		) where RSet_Item: new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => NakedDoReaderCommand_Impl<RSet_Item>(beforeScan, commandText, sqlParams));
			return retVal;
		}
		[HAsyncStatic, HOptionalResult]
		public static async Task<List<RSet_Item>> NakedDoReaderCommandFmtX_A<RSet_Item>(
			[HOptional] Action? beforeScan, string commandTextFmt, params object[] parameters
		) where RSet_Item: new() {
			CheckDisposed();
			var retVal = await Task.Run(async () => NakedDoReaderCommandFmt_Impl<RSet_Item>(beforeScan, commandTextFmt, parameters));
			return retVal;
		}
		#endregion
		#endregion
		#endregion

		#region INSTANCE PROPERTIES

		#region STATIC FACES
		/// <summary>
		/// Volatile.Read and Volatile.Write make a value set on one thread visible to readers on
		/// other threads. CS0420 is suppressed because passing a volatile field by ref drops its
		/// volatile semantics, which these explicit calls supply.
		/// </summary>
		[HVolatileAccess]
		public static HConnectionStringAccessorCallback ConnectionStringAccessor {
			get {
#pragma warning disable CS0420 // A reference to a volatile field will not be treated as volatile
				return Volatile.Read(ref _ConnectionStringAccessor);
#pragma warning restore CS0420 // A reference to a volatile field will not be treated as volatile
			}
			set {
#pragma warning disable CS0420 // A reference to a volatile field will not be treated as volatile
				Volatile.Write(ref _ConnectionStringAccessor, value);
#pragma warning restore CS0420 // A reference to a volatile field will not be treated as volatile
			}
		}
		/// <summary>
		/// Tests Instance directly, so it never throws, unlike members that go through Current.
		/// </summary>
		[HAsyncStatic]
		public static bool HasCurrentInstance {
			get {
				return Instance is not null;
			}
		}
		/// <summary>
		/// This and the following property faces use ContextObject?. and so yield null when no
		/// context object exists. The bool faces use ?? false, so they report false in the same
		/// case.
		/// </summary>
		[HAsyncStatic, HOptionalValue]
		protected static IDictionary<string, int>? FieldIndexer {
			get {
				return ContextObject?.FieldIndexer;
			}
		}
		[HAsyncStatic, HOptionalValue]
		protected static string? ProcedureName {
			get {
				return ContextObject?.ProcedureName;
			}
		}
		[HAsyncStatic]
		public static SqlDataReader? DataReader {
			get {
				return ContextObject?.DataReader;
			}
		}
		[HAsyncStatic]
		public static bool HasDataReader {
			get {
				return ContextObject?.DataReader != null;
			}
		}
		[HAsyncStatic]
		public static SqlConnection? Connection {
			get {
				return ContextObject?.Connection;
			}
		}
		[HAsyncStatic]
		public static bool ConnectionOpenAttempt {
			get {
				return ContextObject?.ConnectionOpenAttempt ?? false;
			}
		}
		[HAsyncStatic]
		public static Exception? ConnectionException {
			get {
				return ContextObject?.ConnectionException;
			}
		}
		[HAsyncStatic]
		public static bool HasConnectionOwnership {
			get {
				return ContextObject?.HasConnectionOwnership ?? false;
			}
		}
		[HAsyncStatic]
		public static object? ParametersDescriptor {
			get {
				return ContextObject?.ParametersDescriptor;
			}
		}
		[HAsyncStatic]
		public static object? AdditionalInfo {
			get {
				return ContextObject?.AdditionalInfo;
			}
		}
		#endregion
		#endregion

		#region INSTANCE METHODS

		#region STATIC FACES
		/// <summary>
		/// Goes through Current, so it throws when no context instance has been created.
		/// </summary>
		[HAsyncStatic]
		public static void Connect() {
			Current.Connect();
		}
		/// <summary>
		/// Decision table: a null connection, or one in the Closed or Broken state, triggers
		/// Connect; Open does nothing; any other state throws. For example, a Broken connection is
		/// reconnected rather than reported.
		/// </summary>
		[HAsyncStatic]
		public static void EnsureConnected() {
			var connection = _PrepareForConnection();
			if (connection is null) {
				Current.Connect();
				return;
			}

			// The switch compares exact enum values. A combined ConnectionState value such as Open
			// together with Executing matches no case, falls to default and throws.
			switch (connection.State) {
				case ConnectionState.Open:
					break;
				case ConnectionState.Closed:
				case ConnectionState.Broken:
					Current.Connect();
					break;
				default:
					EnsureConnected_UnexpectedConnectionState(connection);
					break;
			}
		}
		/// <summary>
		/// Raises UnexpectedStateException carrying the connection's current state. Both
		/// EnsureConnected and GetOpenConnection use it.
		/// </summary>
		internal static void EnsureConnected_UnexpectedConnectionState(SqlConnection connection) {
			throw new UnexpectedStateException(connection.State);
		}
		/// <summary>
		/// Follows the same rules as EnsureConnected but also returns the connection. The
		/// null-forgiving operator on Connect's result means a null from Connect would pass through
		/// unchecked. Since the default case throws, the final return is reached only with an Open
		/// connection or the one Connect just produced.
		/// </summary>
		[HAsyncStatic]
		public static SqlConnection GetOpenConnection() {
			var connection = _PrepareForConnection();
			if (connection is null) {
				var verifiedConnection = Current.Connect()!;
				return verifiedConnection;
			}

			switch (connection.State) {
				case ConnectionState.Open:
					break;
				case ConnectionState.Closed:
				case ConnectionState.Broken:
					connection = Current.Connect()!;
					break;
				default:
					EnsureConnected_UnexpectedConnectionState(connection);
					break;
			}
			return connection;
		}
		#endregion

		#region STATIC FACES CHECKS
		[HAsyncStatic]
		public static void VerifyContext() {
			VerifyContext(true);
		}
		/// <summary>
		/// Instance is read once into a local, so the null check and _VerifyContext work on the
		/// same object. The parameterless overload passes true, so it also verifies the data
		/// reader.
		/// </summary>
		[HAsyncStatic]
		public static void VerifyContext(bool verifyDataReader) {
			HQueryExecContextBase useTmpInstance;
			var instance = Instance;
			if (instance is null) {
				var message = ErrorMessages.Current.ExecutionContextInstanceNotCreated;
				throw new OperationExceptions.VerificationFailedException(message);
			}

			useTmpInstance = instance;
			_VerifyContext(useTmpInstance, verifyDataReader);

			return;
		}
		[HAsyncStatic, HOptionalResult]
		public static string? GetProcedureName() {
			var context = ContextObject;
			return context?.ProcedureName;
		}
		/// <summary>
		/// Throws when the procedure name is null, whether there is no context or the context has
		/// no name set.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		public static string StrictGetProcedureName() {
			var procedureName = GetProcedureName();
			if (procedureName is null) {
				var msg = ErrorMessages.Current.ExecutionContextProcedureNameNotSpecified;
				throw new OperationExceptions.VerificationFailedException(msg);
			}
			return procedureName;
		}
		[HAsyncStatic]
		public static void SetParametersDescriptor(object parameters) {
			Current.ParametersDescriptor = parameters;
		}
		/// <summary>
		/// Stores ParameterHelper.HideNoParams rather than null. HasParametersDescriptor therefore
		/// reports true after a reset unless that value is itself null.
		/// </summary>
		[HAsyncStatic]
		public static void ResetParametersDescriptor() {
			SetParametersDescriptor(ParameterHelper.HideNoParams);
		}
		[HAsyncStatic]
		public static object GetParametersDescriptor() {
			var instance = Current;
			var retVal = instance.ParametersDescriptor;
			return retVal;
		}
		[HAsyncStatic]
		public static bool HasParametersDescriptor() {
			var instance = Current;
			var retVal = instance.ParametersDescriptor != null;
			return retVal;
		}
		[HAsyncStatic]
		public static void SetAdditionalInfo(object info) {
			Current.AdditionalInfo = info;
		}
		/// <summary>
		/// Clears the value to null, so HastAdditionalInfo returns false afterwards.
		/// </summary>
		[HAsyncStatic]
		public static void ResetAdditionalInfo() {
			Current.AdditionalInfo = null;
		}
		[HAsyncStatic]
		public static object GetAdditionalInfo() {
			var instance = Current;
			var retVal = instance.AdditionalInfo;
			return retVal;
		}
		[HAsyncStatic]
		public static bool HastAdditionalInfo() {
			var instance = Current;
			var retVal = instance.AdditionalInfo != null;
			return retVal;
		}
		/// <summary>
		/// Reads the procedure name from ProcedureCallHelper.Current, not from this context. For
		/// procedure p: "Timeout." becomes "Timeout.\n Inner exception relates to DB-procedure
		/// 'p'.", while "Timeout" becomes "Timeout\nException relates to DB-procedure 'p'.". With
		/// no procedure name, "Failed" becomes "Failed.".
		/// </summary>
		[HAsyncStatic]
		public static string AppendProcNameToMessage(string message) {
			string retVal;

			var info = ProcedureCallHelper.Current;

			var procName = info?.ProcedureName;
			var hasProcName = procName is not null;

			if (hasProcName) {
				retVal = $"{message}\n{(message.EndsWith(".") ? " Inner exception" : "Exception")} relates to DB-procedure '{procName}'.";
			} else {
				retVal = message + ".";
			}

			return retVal;
		}
		#endregion

		#region INSTANCE FACES CHECKS
		/// <summary>
		/// In development builds, this first checks that the caller is on the expected thread.
		/// ComplainIfContextInstanceIsNull runs next, which is what makes the null-forgiving read
		/// of Instance valid.
		/// </summary>
		[HAsyncStatic, HStrictResult]
		protected static HQueryExecContextBase Current {
			get {
				#region libinclude code from Source/HCoreUtils.IsDevelopmentBuild.cs
				if (HCoreUtils.IsDevelopmentBuildAtAll) {
					Volatile.Read(ref _ThreadCheck).EnsureFromSameThreadAccess();
				}
				#endregion

				ComplainIfContextInstanceIsNull();
				var instance = Instance!;
				return instance;
			}
		}
		#endregion

		#region OVERRIDES
		/// <summary>
		/// Forwards to the base class with true regardless of the synchronous argument received.
		/// </summary>
		[HAsyncStatic]
		protected override void OnDispose(bool synchronous) {
			base.OnDispose(true);
			return;
		}
		#endregion
		#endregion

		#region EXTENSIONS SUPPORT
		/// <summary>
		/// These wrappers run the synchronous connection helpers on a pool thread. The
		/// development-build thread check inside Current therefore runs on that pool thread, not on
		/// the caller's thread.
		/// </summary>
		[HAsyncStatic]
		public static async Task Connect_A() {
			CheckDisposed();
			await Task.Run(async () => {
				Connect();
			});

		}
		[HAsyncStatic]
		public static async Task EnsureConnected_A() {
			CheckDisposed();
			await Task.Run(async () => {
				EnsureConnected();
			});
		}
		[HAsyncStatic]
		public static async Task<SqlConnection> GetOpenConnection_A() {
			CheckDisposed();
			return await Task.Run(async () => GetOpenConnection());
		}
		#endregion

		#region StoredParameters
		/// <summary>
		/// Adds the given parameters to the command through the shared private helper.
		/// </summary>
		public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters) {
			_AddParameters(command, sqlParameters);
		}

		#region Value IN params
		/// <summary>
		/// Untyped overloads pass null as the SqlDbType. Typed overloads first convert the DbType
		/// with ToSqlType. No untyped output-parameter overload is provided.
		/// </summary>
		public static SqlParameter AddInputParam(SqlCommand command, string paramName, object value) {
			return _AddInputParam(command, null, paramName, value);
		}
		public static SqlParameter AddInOutParam(SqlCommand command, string paramName, object value) {
			return _AddInOutParam(command, null, paramName, value);
		}
		public static SqlParameter AddRetValueParam(SqlCommand command) {
			return _AddRetValueParam(command, null);
		}

		public static SqlParameter AddInputParam(SqlCommand command, string paramName, DbType dbType, object value) {
			var sqlDbType = dbType.ToSqlType();
			return _AddInputParam(command, sqlDbType, paramName, value);
		}
		public static SqlParameter AddOutputParam(SqlCommand command, string paramName, DbType dbType) {
			var sqlDbType = dbType.ToSqlType();
			return _AddOutputParam(command, sqlDbType, paramName);
		}
		public static SqlParameter AddInOutParam(SqlCommand command, string paramName, DbType dbType, object value) {
			var sqlDbType = dbType.ToSqlType();
			return _AddInOutParam(command, sqlDbType, paramName, value);
		}
		public static SqlParameter AddRetValueParam(SqlCommand command, DbType dbType) {
			var sqlDbType = dbType.ToSqlType();
			return _AddRetValueParam(command, sqlDbType);
		}
		#endregion

		#region Null Allowed Value IN params
		/// <summary>
		/// These variants accept a null value. They route to separate implementations from the
		/// non-nullable helpers, with the same split between untyped and DbType-typed overloads.
		/// </summary>
		public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, [HOptional] object value) {
			return _AddNullableInputParam(command, null, paramName, value);
		}
		public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, [HOptional] object value) {
			return _AddNullableInOutParam(command, null, paramName, value);
		}
		public static SqlParameter AddNullableRetValueParam(SqlCommand command) {
			return _AddNullableRetValueParam(command, null);
		}

		/// <summary>
		/// Converts the DbType with ToSqlType before delegating, like the non-nullable typed
		/// overloads.
		/// </summary>
		public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, DbType dbType, [HOptional] object value) {
			var sqlDbType = dbType.ToSqlType();
			return _AddNullableInputParam(command, sqlDbType, paramName, value);
		}
		public static SqlParameter AddNullableOutputParam(SqlCommand command, string paramName, DbType dbType) {
			var sqlDbType = dbType.ToSqlType();
			return _AddNullableOutputParam(command, sqlDbType, paramName);
		}
		public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, DbType dbType, [HOptional] object value) {
			var sqlDbType = dbType.ToSqlType();
			return _AddNullableInOutParam(command, sqlDbType, paramName, value);
		}
		public static SqlParameter AddNullableRetValueParam(SqlCommand command, DbType dbType) {
			var sqlDbType = dbType.ToSqlType();
			return _AddNullableRetValueParam(command, sqlDbType);
		}
		#endregion
		#endregion
	}
}
