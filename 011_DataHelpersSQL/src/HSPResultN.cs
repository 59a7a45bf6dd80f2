using System.Collections.Generic;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	//NN_RESULT
	[h_db_orm_type]
	public class HSPResultN<TListItem> : HSPCommandResult
	{
		//Since the result can be None, the list can be a null list.
		private readonly List<TListItem>? _list;

		/// <summary>
		/// Checks presence only and does not call VerifyAvailable, so it never throws.
		/// </summary>
		public bool HasList
			=> _list != null;

		public List<TListItem>? List
		{
			get
			{
				// Throws when the call failed, so the list of a failed result is never handed out.
				VerifyAvailable();
				return _list;
			}
		}

		/// <summary>
		/// Throws when the call failed (through List) or when a successful call produced no list.
		/// </summary>
		[strict_result]
		public List<TListItem> ListNN
			=> List ?? throw HSPResultError.OutputListUnavailable;

		//No exceptions for empty results.
		public HSPResultN() { }

		public HSPResultN(HSPResultParameters resultParams, List<TListItem>? list)
			: base(resultParams)
				=> _list = list;

		/// <summary>
		/// GetList is used so the copy does not trip the availability check on the source result.
		/// </summary>
		public HSPResultN(HSPResult<TListItem> result)
			: base(result.Success, result.Status, result.OutMessage)
				=> _list = result.GetList();
	}
	//NN_RESULT_END

	//NN_RESULT
	[h_db_orm_type]
	public class HSPResultRVN<TListItem> : HSPCommandResultRV
	{
		//Since the result can be None, the list can be a null list.
		private readonly List<TListItem>? _list;

		public bool HasList
			=> _list != null;

		public List<TListItem>? List
		{
			get
			{
				VerifyAvailable();
				return _list;
			}
		}

		[strict_result]
		public List<TListItem> ListNN
			=> List ?? throw HSPResultError.OutputListUnavailable;

		//No exceptions for empty results.
		public HSPResultRVN() { }

		public HSPResultRVN(HSPResultParameters resultParams, List<TListItem>? list)
			: base(resultParams)
				=> _list = list;

		/// <summary>
		/// Copies return value, status and message so the RV base can rebuild the same success
		/// state.
		/// </summary>
		public HSPResultRVN(HSPResultRV<TListItem> result)
			: base(result.RetValue, result.Status, result.OutMessage)
				=> _list = result.GetList();
	}
	//NN_RESULT_END
}
