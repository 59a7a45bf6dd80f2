using System;
using System.Data.SqlClient;

namespace CommonHelpers
{
#if CH3_024_HSPRESULTPARAMETERS // out of the build: 006 HSPResultParameters.cs (the constructor HSP calls) is built
	/// <summary>
	/// Parameters sent to a stored procedure:<para/>
	/// @RetValue (for function bodies) or @OutMessage (for stored procedures).
	/// Zero or positive is considered success; negative ones denote errors.<para/>
	/// </summary>
	[HDbOrmType]
	public class HSPResultParameters
	{
		/// <summary>
		/// For use in a stored function with the `Return @RetValue`.
		/// </summary>
		[HNotNull]
		public readonly SqlParameter RetValue = new SqlParameter { ParameterName = "@RetValue", DbType = System.Data.DbType.Int32, Direction = System.Data.ParameterDirection.ReturnValue, Size = 16, SqlDbType = System.Data.SqlDbType.Int };

		/// <summary>
		/// For use in a stored procedure with the `Set @OutMessage`.
		/// </summary>
		[HNotNull]
		public readonly SqlParameter OutMessage = new SqlParameter { ParameterName = "@OutMessage", DbType = System.Data.DbType.String, Direction = System.Data.ParameterDirection.Output, Size = 255, SqlDbType = System.Data.SqlDbType.NVarChar };

		/// <summary>
		/// `Success` means either SUCCESS (i.e. something was indeed done), or SUCCESS_BUT_SOME_WARNINGS_AS_WELL (i.e. something was done, but with indications that not everything was perfect).
		/// </summary>
		[HNotNull]
		public readonly SqlParameter Status = new SqlParameter { ParameterName = "@Status", DbType = System.Data.DbType.Byte, Direction = System.Data.ParameterDirection.Output, Size = 1, SqlDbType = System.Data.SqlDbType.TinyInt };
	} // class HSPResultParameters
#endif

	///<summary>
	/// Describes how the call to the stored function/procedure ended:
	///	- 'Invalid' --- we don't know yet whether the procedure has been completed;
	///	- 'Available' --- the stored procedure has indeed terminated with the RetValue or OutMessage
	///		(and possibly Status).
	///</summary>
	[HDbOrmType]
	public enum HSPResultStateForm : int
	{
		/// <summary>
		/// Zero is the default of the enum, so a result that has not been set reads as Invalid
		/// until it is explicitly marked Available.
		/// </summary>
		Invalid = 0,
		/// <summary>
		/// Implicitly numbered one; inserting a member before it would renumber it.
		/// </summary>
		Available
	} // enum HSPResultStateForm
}
