/*
 * Extends the two-list result pattern to three lists on top of HSPCommandResult's success state,
 * and each list can be null independently. List_1 through List_3 pass through GetList, which calls
 * VerifyAvailable first. ListNN_1 through ListNN_3 throw OutputListUnavailable_1 to _3 when the
 * matching list is null.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	//NN_RESULT
	[h_db_orm_type]
	public class HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
	{
		//Since the result can be None, the list can be a null list.
		private readonly List<TList1_Item>? _list_1;
		private readonly List<TList2_Item>? _list_2;
		private readonly List<TList3_Item>? _list_3;

		public bool HasList_1
			=> _list_1 != null;

		public bool HasList_2
			=> _list_2 != null;

		/// <summary>
		/// HasList_3 reads the field directly and skips the availability check.
		/// </summary>
		public bool HasList_3
			=> _list_3 != null;

		public List<TList1_Item>? List_1
			=> GetList(_list_1);

		public List<TList2_Item>? List_2
			=> GetList(_list_2);

		public List<TList3_Item>? List_3
			=> GetList(_list_3);

		[strict_result]
		public List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;

		[strict_result]
		public List<TList3_Item> ListNN_3
			=> List_3 ?? throw HSPResultError.OutputListUnavailable_3;

		//No exceptions for empty results.
		public HSPResultN_3() { }

		public HSPResultN_3(HSPResultParameters resultParams, List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3)
			: base(resultParams)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
		}

		/// <summary>
		/// Takes the three lists from HSPResult_3 using its GetList_1 to GetList_3 methods.
		/// </summary>
		public HSPResultN_3(HSPResult_3<TList1_Item, TList2_Item, TList3_Item> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_list_1 = result.GetList_1();
			_list_2 = result.GetList_2();
			_list_3 = result.GetList_3();
		}

		/// <summary>
		/// Single check point for all three list getters.
		/// </summary>
		private List<TItem>? GetList<TItem>(List<TItem>? list)
		{
			VerifyAvailable();
			return list;
		}
	}
	//NN_RESULT_END
}
