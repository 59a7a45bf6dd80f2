/*
 * Wraps a stored procedure's single output object together with the success or return-value state
 * held by the base result classes. HSPCommandResultOutN builds on HSPCommandResult and takes a
 * success flag. HSPCommandResultOutRVN builds on HSPCommandResultRV and takes an integer return
 * value; otherwise the two are the same. Reading Output runs the base class's VerifyAvailable
 * check first, and OutputNN adds a throw when the stored object is null.
 */
using System;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	//NN_RESULT
	[h_db_orm_type]
	public class HSPCommandResultOutN<TOutData> : HSPCommandResult
		where TOutData : class
	{
		private readonly TOutData? _output;

		//Output params. Output properties can be null.
		public bool HasOutput
			=> _output != null;

		public TOutData? Output
		{
			get
			{
				// HasOutput skips this check, so it can be tested on any result; Output and
				// OutputNN cannot.
				VerifyAvailable();
				return _output;
			}
		}

		[strict_result]
		public TOutData OutputNN
			=> Output ?? throw HSPResultError.OutputDataUnavailable;

		//No exceptions for empty results.
		public HSPCommandResultOutN() { }

		public HSPCommandResultOutN(HSPResultParameters resultParams, TOutData? output)
			: base(resultParams)
				=> _output = output;
		
		public HSPCommandResultOutN(bool success, Guid status, string? outMessage, TOutData? output)
			: base(success, status, outMessage)
				=> _output = output;
		
		/// <summary>
		/// Converts a result of the non-N type, taking its object from GetOutput.
		/// </summary>
		public HSPCommandResultOutN(HSPCommandResultOut<TOutData> result)
			: base(result.Success, result.Status, result.OutMessage)
				=> _output = result.GetOutput();
	}
	//NN_RESULT_END

	//NN_RESULT
	[h_db_orm_type]
	public class HSPCommandResultOutRVN<TOutData> : HSPCommandResultRV
		where TOutData : class
	{
		private readonly TOutData? _output;

		//Output params. Output properties can be null.
		public bool HasOutput
			=> _output != null;

		public TOutData? Output
		{
			get
			{
				VerifyAvailable();
				return _output;
			}
		}

		[strict_result]
		public TOutData OutputNN
			=> Output ?? throw HSPResultError.OutputDataUnavailable;

		//No exceptions for empty results.
		public HSPCommandResultOutRVN() { }

		public HSPCommandResultOutRVN(HSPResultParameters resultParams, TOutData? output)
			: base(resultParams)
				=> _output = output;
		
		public HSPCommandResultOutRVN(int retValue, Guid status, string? outMessage, TOutData? output)
			: base(retValue, status, outMessage)
				=> _output = output;
		
		/// <summary>
		/// Same conversion for the return-value form, taking RetValue instead of Success.
		/// </summary>
		public HSPCommandResultOutRVN(HSPCommandResultOutRV<TOutData> result)
			: base(result.RetValue, result.Status, result.OutMessage)
				=> _output = result.GetOutput();
	}
	//NN_RESULT_END
}
