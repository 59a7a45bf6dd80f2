/*
 * Runs a SqlCommand asynchronously as a reader or a non-query and rejects a null command with
 * InvalidOperationException. The Verify variants check HSPResultParameters.Error after execution
 * and, when it is true, pass the command and any open reader to
 * HSPException.ThrowVerifyErrorException_A.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using os = System.Object;
using HSPCP = CommonHelpers.HStoredProcedureCommandPipeline;
using HSPSP = CommonHelpers.HStoredProcedureSP;

namespace CommonHelpers
{
	[HDbOrmType]
	public static class HSPCommandDispose
	{
		public static Task<SqlDataReader> ExecuteReader_A(SqlCommand command)
		=> ExecuteReader_A(command, default);
		public static Task<SqlDataReader> ExecuteReader_A(SqlCommand command, [HOptional] CommandBehavior behaviour)
		{
			const string httpNotBoundSP = "A SqlCommand object is required to execute a stored procedure!";

			if (command == null)
				throw new InvalidOperationException(httpNotBoundSP);

			// CommandBehavior.Default is the zero value, so an explicit Default cannot be
			// requested: it is always replaced by HSPCP.BehaviourFlag.
			if (behaviour == default)
				behaviour = HSPCP.BehaviourFlag;

			return command.ExecuteReaderAsync(behaviour);
		}

		public static Task<int> ExecuteNonQuery_A(SqlCommand command)
		{
			const string httpNotBoundSP = "A SqlCommand object is required to execute a stored procedure!";

			if (command == null)
				throw new InvalidOperationException(httpNotBoundSP);

			return command.ExecuteNonQueryAsync();
		}

		public static Task<SqlDataReader> ExecuteReaderVerify_A([HOptional] HSPResultParameters resultParameters, SqlCommand command)
		=> ExecuteReaderVerify_A(resultParameters, command, default);
		public static async Task<SqlDataReader> ExecuteReaderVerify_A([HOptional] HSPResultParameters resultParameters, SqlCommand command, [HOptional] CommandBehavior behaviour)
		{
			var dataReader = await ExecuteReader_A(command, behaviour);

			// Error is checked only after the reader is open; a null resultParameters, or an Error
			// that is null or false, returns the reader unchanged.
			if (resultParameters?.Error != null && resultParameters.Error.Value)
				await HSPException.ThrowVerifyErrorException_A(command, dataReader);

			return dataReader;
		}

		public static async Task<int> ExecuteNonQueryVerify_A([HOptional] HSPResultParameters resultParameters, SqlCommand command)
		{
			int result = await ExecuteNonQuery_A(command);

			// No reader exists for a non-query, so null is passed in its place.
			if (resultParameters?.Error != null && resultParameters.Error.Value)
				await HSPException.ThrowVerifyErrorException_A(command, null);

			return result;
		}
	}
}
