/*
 * Adds four optional typed lists to a return-value result carrying output data. HasList_n checks
 * the stored field without any availability check. List_n route through GetList, which throws on
 * an unavailable result and otherwise returns the list or null. ListNN_n throw the matching
 * per-list error for null.
 */
using bratalio;

namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutRVN<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;
		private readonly List<TList3_Item>?  _list_3;
		private readonly List<TList4_Item>?  _list_4;

		#region *IsAvailable...


		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;
		public bool HasList_3 => _list_3 != null;
		public bool HasList_4 => _list_4 != null;


		public List<TList1_Item>?  List_1 => GetList<TList1_Item>(_list_1);
		public List<TList2_Item>?  List_2 => GetList<TList2_Item>(_list_2);
		public List<TList3_Item>?  List_3 => GetList<TList3_Item>(_list_3);
		public List<TList4_Item>?  List_4 => GetList<TList4_Item>(_list_4);


		[strict_result]
		public List<TList1_Item>   ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[strict_result]
		public List<TList2_Item>   ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[strict_result]
		public List<TList3_Item>   ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[strict_result]
		public List<TList4_Item>   ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;
        #endregion


        public HSPResultOutRVN_4()
		{
		}

		/// <summary>
		/// List references are stored as given, not copied, so later changes to the caller's lists
		/// show through this result.
		/// </summary>
		public HSPResultOutRVN_4(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2, 
			List<TList3_Item>?  list_3,
			List<TList4_Item>?  list_4
		) : base(
			resultParams,
			output
		)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
			_list_4 = list_4;
		}

		/// <summary>
		/// Copies each list from the given result through its GetList_n methods, and the same
		/// result is handed to the base constructor.
		/// </summary>
		public HSPResultOutRVN_4(HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
				: base(result)
		{
			_list_1 = result.GetList_1();
			_list_2 = result.GetList_2();
			_list_3 = result.GetList_3();
			_list_4 = result.GetList_4();
		}

		/// <summary>
		/// Runs VerifyAvailable before returning the list, so List_n never exposes data from an
		/// unavailable result.
		/// </summary>
		private List<TItem>?  GetList<TItem>(List<TItem>?  list)
		{
			VerifyAvailable();

			return list;
		}
    }
}
