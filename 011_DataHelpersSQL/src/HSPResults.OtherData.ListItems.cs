/*
 * Defines result types that add one or more typed lists to a command result, in success-flag and
 * return-value flavours, with or without an output object. In each class, the parameterless
 * constructor chains down to a base that marks the object Invalid. HasList tests the field without
 * checking availability, GetList methods call VerifyAvailable and return the possibly-null list,
 * and List properties throw a list-specific error when that list is null. A second constructor
 * fills the result from raw result parameters, and a third converts from the matching N variant.
 */
using bratalio;

namespace DataHelpers.SQL
{
	/// <summary>
	/// Success-flag result with a single list. Reads go through GetList, so an Invalid instance
	/// throws Unavailable before the null test in List.
	/// </summary>
	[h_db_orm_type]
	public class HSPResult<TListItem> : HSPCommandResult
	{
		private readonly List<TListItem>?  _list;
		
		public bool HasList => _list != null;

		/// <summary>
		/// Example: an available result built with a null list reports HasList false and throws
		/// OutputListUnavailable here, while GetList just returns null.
		/// </summary>
		[strict_result]
		public List<TListItem>  List => GetList() ?? throw HSPResultError.OutputListUnavailable;

		public HSPResult()
		{
		}

		/// <summary>
		/// The list reference is stored as given, and resultParams is decoded by the base
		/// constructor.
		/// </summary>
		public HSPResult(HSPResultParameters resultParams, List<TListItem>?  list) : base(resultParams) => _list = list;

		/// <summary>
		/// Conversion reads Success, Status, OutMessage and List from the N result and passes the
		/// first three to the explicit-values base constructor.
		/// </summary>
		public HSPResult(HSPResultN<TListItem> result) : base(result.Success, result.Status, result.OutMessage) => _list = result.List;


		public List<TListItem>?  GetList() { VerifyAvailable();  return _list; }
	}




	/// <summary>
	/// Return-value counterpart of HSPResult with the same list handling; its base keeps an integer
	/// RetValue instead of a success flag.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultRV<TListItem> : HSPCommandResultRV
	{
		private readonly List<TListItem>?  _list;

		public bool HasList => _list != null;

		[strict_result]
		public List<TListItem>  List => GetList() ?? throw HSPResultError.OutputListUnavailable;

		public HSPResultRV()
		{
		}

		public HSPResultRV(HSPResultParameters resultParams, List<TListItem>?  list) : base(resultParams) => _list = list;

		/// <summary>
		/// Rebuilds the base from the N result's RetValue, Status and OutMessage, then keeps its
		/// List reference.
		/// </summary>
		public HSPResultRV(HSPResultRVN<TListItem> result) : base(result.RetValue, result.Status, result.OutMessage) => _list = result.List;


		public List<TListItem>?  GetList() { VerifyAvailable();  return _list; }
	}






	/// <summary>
	/// Adds one list to a success-flag result that also carries an output object; availability and
	/// output checks come from HSPCommandResultOut.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOut<TOutData, TListItem> : HSPCommandResultOut<TOutData>
			where TOutData : class
	{
		private readonly List<TListItem>?  _list;

		public bool HasList => _list != null;

		[strict_result]
		public List<TListItem>  List => GetList() ?? throw HSPResultError.OutputListUnavailable;

		public HSPResultOut()
		{
		}

		public HSPResultOut(HSPResultParameters resultParams, TOutData?  output, List<TListItem>?  list) : base(resultParams, output)
				=> _list = list;

		/// <summary>
		/// The N result is handed whole to the base constructor, and its List value is stored as
		/// the list.
		/// </summary>
		public HSPResultOut(HSPResultOutN<TOutData, TListItem> result) : base(result)
				=> _list = result.List;


		public List<TListItem>?  GetList() { VerifyAvailable();  return _list; }
	}

	/// <summary>
	/// Return-value form of HSPResultOut, built on HSPCommandResultOutRV.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOutRV<TOutData, TListItem> : HSPCommandResultOutRV<TOutData>
			where TOutData : class
	{
		private readonly List<TListItem>?  _list;

		public bool HasList => _list != null;

		[strict_result]
		public List<TListItem>  List => GetList() ?? throw HSPResultError.OutputListUnavailable;

		public HSPResultOutRV()
		{
		}

		/// <summary>
		/// Stores the list reference after the base decodes resultParams and keeps the output.
		/// </summary>
		public HSPResultOutRV(HSPResultParameters resultParams, TOutData?  output, List<TListItem>?  list) : base(resultParams, output)
				=> _list = list;

		public HSPResultOutRV(HSPResultOutRVN<TOutData, TListItem> result) : base(result)
				=> _list = result.List;


		public List<TListItem>?  GetList() { VerifyAvailable();  return _list; }
	}





	/// <summary>
	/// Two-list variant where each list has its own Has, Get and throwing property. A missing list
	/// throws the error numbered for it: a null second list makes List_2 throw
	/// OutputListUnavailable_2 even when List_1 succeeds.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOut_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOut<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;

		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;


		[strict_result]
		public List<TList1_Item>  List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item>  List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;


		public HSPResultOut_2()
		{
		}

		/// <summary>
		/// Both list references are kept as passed, and either may be null independently of the
		/// output object.
		/// </summary>
		public HSPResultOut_2(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2
		) : base(resultParams, output)
		{
			_list_1 = list_1;
			_list_2 = list_2;
		}

		/// <summary>
		/// Stores the N result's List_1 and List_2 values directly.
		/// </summary>
		public HSPResultOut_2(HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> result) : base(result)
		{
			_list_1 = result.List_1;
			_list_2 = result.List_2;
		}


		/// <summary>
		/// Each getter checks availability on every call and returns null for an absent list,
		/// unlike the throwing List_n properties.
		/// </summary>
		public List<TList1_Item>?  GetList_1() { VerifyAvailable();  return _list_1; }
		public List<TList2_Item>?  GetList_2() { VerifyAvailable();  return _list_2; }
	}




	/// <summary>
	/// Return-value twin of HSPResultOut_2 with identical list rules.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutRV<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;

		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;


		[strict_result]
		public List<TList1_Item>  List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item>  List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;


		public HSPResultOutRV_2()
		{
		}

		public HSPResultOutRV_2(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2
		) : base(resultParams, output)
		{
			_list_1 = list_1;
			_list_2 = list_2;
		}

		public HSPResultOutRV_2(HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> result) : base(result)
		{
			_list_1 = result.List_1;
			_list_2 = result.List_2;
		}


		public List<TList1_Item>?  GetList_1() { VerifyAvailable();  return _list_1; }
		public List<TList2_Item>?  GetList_2() { VerifyAvailable();  return _list_2; }
	}



	/// <summary>
	/// Three-list variant following the same per-list pattern as the two-list class.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOut<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;
		private readonly List<TList3_Item>?  _list_3;

		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;
		public bool HasList_3 => _list_3 != null;


		[strict_result]
		public List<TList1_Item>  List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item>  List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

		[strict_result]
		public List<TList3_Item>  List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;


		public HSPResultOut_3()
		{
		}

		public HSPResultOut_3(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2, 
			List<TList3_Item>?  list_3
		) : base(resultParams, output)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
		}

		/// <summary>
		/// Conversion copies all three lists from the N result after the base takes the result
		/// itself.
		/// </summary>
		public HSPResultOut_3(HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result) : base(result)
		{
			_list_1 = result.List_1;
			_list_2 = result.List_2;
			_list_3 = result.List_3;
		}


		public List<TList1_Item>?  GetList_1() { VerifyAvailable();  return _list_1; }
		public List<TList2_Item>?  GetList_2() { VerifyAvailable();  return _list_2; }
		public List<TList3_Item>?  GetList_3() { VerifyAvailable();  return _list_3; }
	}

	/// <summary>
	/// Return-value twin of HSPResultOut_3.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutRV<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;
		private readonly List<TList3_Item>?  _list_3;

		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;
		public bool HasList_3 => _list_3 != null;


		[strict_result]
		public List<TList1_Item>  List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item>  List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

		[strict_result]
		public List<TList3_Item>  List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;


		public HSPResultOutRV_3()
		{
		}

		public HSPResultOutRV_3(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2, 
			List<TList3_Item>?  list_3
		) : base(resultParams, output)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
		}

		/// <summary>
		/// Passes the N result to the base and copies its three lists.
		/// </summary>
		public HSPResultOutRV_3(HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result) : base(result)
		{
			_list_1 = result.List_1;
			_list_2 = result.List_2;
			_list_3 = result.List_3;
		}


		public List<TList1_Item>?  GetList_1() { VerifyAvailable();  return _list_1; }
		public List<TList2_Item>?  GetList_2() { VerifyAvailable();  return _list_2; }
		public List<TList3_Item>?  GetList_3() { VerifyAvailable();  return _list_3; }
	}






	/// <summary>
	/// Four-list success-flag variant with the same per-list Has, Get and throwing property
	/// pattern.
	/// </summary>
	[h_db_orm_type]
	public class HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOut<TOutData>
			where TOutData : class
	{
		private readonly List<TList1_Item>?  _list_1;
		private readonly List<TList2_Item>?  _list_2;
		private readonly List<TList3_Item>?  _list_3;
		private readonly List<TList4_Item>?  _list_4;

		public bool HasList_1 => _list_1 != null;
		public bool HasList_2 => _list_2 != null;
		public bool HasList_3 => _list_3 != null;
		public bool HasList_4 => _list_4 != null;


		[strict_result]
		public List<TList1_Item>  List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

		[strict_result]
		public List<TList2_Item>  List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

		[strict_result]
		public List<TList3_Item>  List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;

		[strict_result]
		public List<TList4_Item>  List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;


		public HSPResultOut_4()
		{
		}

		/// <summary>
		/// Arguments map in order to lists 1 to 4. Swapping two lists of the same item type would
		/// still compile and store them under the wrong numbers.
		/// </summary>
		public HSPResultOut_4(
			HSPResultParameters  resultParams, 

			TOutData?  output, 
			List<TList1_Item>?  list_1, 
			List<TList2_Item>?  list_2, 
			List<TList3_Item>?  list_3,
			List<TList4_Item>?  list_4
		) : base(resultParams, output)
		{
			_list_1 = list_1;
			_list_2 = list_2;
			_list_3 = list_3;
			_list_4 = list_4;
		}

		public HSPResultOut_4(HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : base(result)
		{
			_list_1 = result.List_1;
			_list_2 = result.List_2;
			_list_3 = result.List_3;
			_list_4 = result.List_4;
		}


		/// <summary>
		/// Four availability-checked getters. Lists are returned by reference, so callers share the
		/// stored instances.
		/// </summary>
		public List<TList1_Item>?  GetList_1() { VerifyAvailable();  return _list_1; }
		public List<TList2_Item>?  GetList_2() { VerifyAvailable();  return _list_2; }
		public List<TList3_Item>?  GetList_3() { VerifyAvailable();  return _list_3; }
		public List<TList4_Item>?  GetList_4() { VerifyAvailable();  return _list_4; }
	}
}
