/*
 * Adds an optional output object of reference type to the success-flag and return-value command
 * results. HasOutput tests the field directly, GetOutput checks availability and may return null,
 * and Output throws OutputDataUnavailable for null.
 */
using bratalio;

namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPCommandResultOut<TOutData> : HSPCommandResult
			where TOutData : class
	{
		private readonly TOutData?  _output;
		
		public bool HasOutput => _output != null;

		[strict_result]
		public TOutData  Output
		{
			get
			{
				TOutData?  result;

                result = GetOutput();

				// An Invalid instance throws Unavailable from GetOutput before this null test is
				// reached.
				return	result
						??
						throw HSPResultError.OutputDataUnavailable;
			}
		}

		public HSPCommandResultOut()
		{
		}

		public HSPCommandResultOut(HSPResultParameters resultParams, TOutData? output) : base(resultParams) => _output = output;

		/// <summary>
		/// Converts from the N form by reading its Success, Status, OutMessage and Output and
		/// passing the first three to the explicit-values constructor.
		/// </summary>
		public HSPCommandResultOut(HSPCommandResultOutN<TOutData> result) : base(result.Success, result.Status, result.OutMessage) => _output = result.Output;


		public TOutData?  GetOutput() { VerifyAvailable();  return _output; }
	}

	[h_db_orm_type]
	public class HSPCommandResultOutRV<TOutData> : HSPCommandResultRV
			where TOutData : class
	{
		private readonly TOutData?  _output;
		
		public bool HasOutput => _output != null;

		[strict_result]
		public TOutData  Output
		{
			get
			{
				TOutData?  result;

                result = GetOutput();

				return	result
						??
						throw HSPResultError.OutputDataUnavailable;
			}
		}

		public HSPCommandResultOutRV()
		{
		}

		public HSPCommandResultOutRV(HSPResultParameters resultParams, TOutData? output) : base(resultParams) => _output = output;

		public HSPCommandResultOutRV(HSPCommandResultOutRVN<TOutData> result) : base(result.RetValue, result.Status, result.OutMessage) => _output = result.Output;


		public TOutData?  GetOutput() { VerifyAvailable();  return _output; }
	}
}
