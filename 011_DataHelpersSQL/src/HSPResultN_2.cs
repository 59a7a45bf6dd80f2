/*
 * Holds two result lists from a stored procedure call alongside the base result state.
 * HSPResultN_2 builds on HSPCommandResult with a success flag, and HSPResultRVN_2 builds on
 * HSPCommandResultRV with a return value. Each list may be null on its own. List_1 and List_2 read
 * through GetList, which runs VerifyAvailable before handing back the list. The ListNN properties
 * add a numbered error when their list is null.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	//NN_RESULT
	[h_db_orm_type]
	public class HSPResultN_2<TList1_Item, TList2_Item> : HSPCommandResult
	{
		//Since the result can be None, the list can be a null list.
		private readonly List<TList1_Item>? _list_1;
		private readonly List<TList2_Item>? _list_2;

		/// <summary>
		/// HasList_1 and HasList_2 read the fields directly, so they work without passing the
		/// availability check.
		/// </summary>
		public bool HasList_1
			=> _list_1 != null;

		public bool HasList_2
			=> _list_2 != null;

		public List<TList1_Item>? List_1
			=> GetList(_list_1);

		public List<TList2_Item>? List_2
			=> GetList(_list_2);

		/// <summary>
		/// If only the second list is null, ListNN_1 returns its list and ListNN_2 throws
		/// OutputListUnavailable_2, so the message tells which list was missing.
		/// </summary>
		[strict_result]
		public List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;

		//No exceptions for empty results.
		public HSPResultN_2() { }

		public HSPResultN_2(HSPResultParameters resultParams, List<TList1_Item>? list_1, List<TList2_Item>? list_2)
			: base(resultParams)
		{
			_list_1 = list_1;
			_list_2 = list_2;
		}

		/// <summary>
		/// Takes both lists from the non-N two-list result through GetList_1 and GetList_2.
		/// </summary>
		public HSPResultN_2(HSPResult_2<TList1_Item, TList2_Item> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_list_1 = result.GetList_1();
			_list_2 = result.GetList_2();
		}

		/// <summary>
		/// Generic so one helper serves both list fields despite their different item types.
		/// </summary>
		private List<TItem>? GetList<TItem>(List<TItem>? list)
		{
			VerifyAvailable();
			return list;
		}
	}
	//NN_RESULT_END

	//NN_RESULT
	[h_db_orm_type]
	public class HSPResultRVN_2<TList1_Item, TList2_Item> : HSPCommandResultRV
	{
		//Since the result can be None, the list can be a null list.
		private readonly List<TList1_Item>? _list_1;
		private readonly List<TList2_Item>? _list_2;

		public bool HasList_1
			=> _list_1 != null;

		public bool HasList_2
			=> _list_2 != null;

		public List<TList1_Item>? List_1
			=> GetList(_list_1);

		public List<TList2_Item>? List_2
			=> GetList(_list_2);

		[strict_result]
		public List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;

		//No exceptions for empty results.
		public HSPResultRVN_2() { }

		public HSPResultRVN_2(HSPResultParameters resultParams, List<TList1_Item>? list_1, List<TList2_Item>? list_2)
			: base(resultParams)
		{
			_list_1 = list_1;
			_list_2 = list_2;
		}

		/// <summary>
		/// Return-value form: takes RetValue, Status and OutMessage plus both lists from the non-N
		/// result.
		/// </summary>
		public HSPResultRVN_2(HSPResultRV_2<TList1_Item, TList2_Item> result)
			: base(result.RetValue, result.Status, result.OutMessage)
		{
			_list_1 = result.GetList_1();
			_list_2 = result.GetList_2();
		}

		private List<TItem>? GetList<TItem>(List<TItem>? list)
		{
			VerifyAvailable();
			return list;
		}
	}
	//NN_RESULT_END
}
