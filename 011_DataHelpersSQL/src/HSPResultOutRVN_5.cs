/*
 * Return-value result with output data and five optional typed lists. List_n properties first call
 * GetList, which throws through VerifyAvailable when the instance is not available, and otherwise
 * return the stored list or null. HasList_n skip that check and only test for null, and ListNN_n
 * throw OutputListUnavailable_n for a null list. A constructor either takes result parameters,
 * output and lists directly or converts the matching HSPResultOutRV_5.
 */
using bratalio;

namespace DataHelpers.SQL
{
	[h_db_orm_type]
	public class HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutRVN<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;
		private readonly List<TList3_Item>?  _list_3;
		private readonly List<TList4_Item>?  _list_4;
		private readonly List<TList5_Item>?  _list_5;

		#region *IsAvailable...


		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;
		public bool HasList_3 => _list_3 != null;
		public bool HasList_4 => _list_4 != null;
		public bool HasList_5 => _list_5 != null;


		public List<TList1_Item>?  List_1 => GetList<TList1_Item>(_list_1);
		public List<TList2_Item>?  List_2 => GetList<TList2_Item>(_list_2);
		public List<TList3_Item>?  List_3 => GetList<TList3_Item>(_list_3);
		public List<TList4_Item>?  List_4 => GetList<TList4_Item>(_list_4);
		public List<TList5_Item>?  List_5 => GetList<TList5_Item>(_list_5);


		/// <summary>
		/// Example: built with list_1 null and list_2 set, ListNN_2 returns the list while ListNN_1
		/// throws OutputListUnavailable_1.
		/// </summary>
		[strict_result]
		public List<TList1_Item>   ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[strict_result]
		public List<TList2_Item>   ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[strict_result]
		public List<TList3_Item>   ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[strict_result]
		public List<TList4_Item>   ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		[strict_result]
		public List<TList5_Item>   ListNN_5 => List_5 ?? throw HSPResultError.OutputListUnavailable_5;
        #endregion


        public HSPResultOutRVN_5()
		{
		}

		/// <summary>
		/// All five list references are kept as given, and passing null marks that list absent.
		/// </summary>
		public HSPResultOutRVN_5(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2, 
			List<TList3_Item>?  list_3,
			List<TList4_Item>?  list_4,
			List<TList5_Item>?  list_5
		) : base(
			resultParams,
			output
		)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
			_list_4 = list_4;
			_list_5 = list_5;
		}

		/// <summary>
		/// Each list comes from the source's GetList_n method, and the source itself goes to the
		/// base constructor.
		/// </summary>
		public HSPResultOutRVN_5(HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
				: base(result)
		{
			_list_1 = result.GetList_1();
			_list_2 = result.GetList_2();
			_list_3 = result.GetList_3();
			_list_4 = result.GetList_4();
			_list_5 = result.GetList_5();
		}

		/// <summary>
		/// Availability guard shared by the five List_n properties.
		/// </summary>
		private List<TItem>?  GetList<TItem>(List<TItem>?  list)
		{
			VerifyAvailable();

			return list;
		}
	}
}
