/*
 * Pairs a reference-type output object, managed by the base classes, with one to four typed result
 * lists. The N classes derive from HSPCommandResultOutN and the RVN classes from
 * HSPCommandResultOutRVN. Each constructor hands resultParams and output, or the whole source
 * result, to its base and keeps only the lists. List reads run VerifyAvailable before returning,
 * and ListNN variants throw a numbered OutputListUnavailable error when a list is null.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL {
    /// <summary>
    /// Single-list result on HSPCommandResultOutN; the class constraint on TOutData makes the
    /// output a reference type, so it may be null.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutN<TOutData, TListItem>:HSPCommandResultOutN<TOutData> where TOutData:class {
	/// <summary>
	/// Null means no list was supplied; the reference cannot change after construction.
	/// </summary>
	readonly List<TListItem> _list;

	/// <summary>
	/// Checks the field directly, without running VerifyAvailable.
	/// </summary>
	public bool HasList => _list!=null;

	/// <summary>
	/// Written as a full getter instead of a GetList helper, but it does the same: VerifyAvailable
	/// first, then the stored list, which may be null.
	/// </summary>
	public List<TListItem> List {
	    get {
		VerifyAvailable();
		return _list;
	    }
	}

	/// <summary>
	/// With only one list, the error carries no number; it is thrown only after VerifyAvailable
	/// lets the read through.
	/// </summary>
	[strict_result]
	public List<TListItem> ListNN => List ?? throw HSPResultError.OutputListUnavailable;

	/// <summary>
	/// No list is set, so HasList is false and ListNN throws.
	/// </summary>
	public HSPResultOutN():base() {}
	/// <summary>
	/// Output and parameters go to the base; only the list reference is kept here, shared with the
	/// caller.
	/// </summary>
	public HSPResultOutN(HSPResultParameters resultParams,TOutData output,List<TListItem> list):base(resultParams,output) => _list=list;
	/// <summary>
	/// The whole source result is passed to the base constructor, and the list is taken separately
	/// through result.GetList().
	/// </summary>
	public HSPResultOutN(HSPResultOut<TOutData, TListItem> result):base(result) => _list=result.GetList();
    }
    /// <summary>
    /// Same as HSPResultOutN but built on HSPCommandResultOutRVN.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutRVN<TOutData, TListItem>:HSPCommandResultOutRVN<TOutData> where TOutData:class {
	readonly List<TListItem> _list;

	public bool HasList => _list!=null;

	public List<TListItem> List {
	    get {
		VerifyAvailable();
		return _list;
	    }
	}

	[strict_result]
	public List<TListItem> ListNN => List ?? throw HSPResultError.OutputListUnavailable;

	public HSPResultOutRVN():base() {}
	public HSPResultOutRVN(HSPResultParameters resultParams,TOutData output,List<TListItem> list):base(resultParams,output) => _list=list;
	public HSPResultOutRVN(HSPResultOutRV<TOutData, TListItem> result):base(result) => _list=result.GetList();
    }
    /// <summary>
    /// Two-list result on HSPCommandResultOutN.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutN_2<TOutData, TList1_Item,TList2_Item>:HSPCommandResultOutN<TOutData> where TOutData:class {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;

	/// <summary>
	/// Both getters go through GetList, so each read runs VerifyAvailable before a possibly null
	/// list is returned.
	/// </summary>
	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);

	/// <summary>
	/// Each ListNN_n throws its own numbered error, so the failing slot can be identified.
	/// </summary>
	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;

	/// <summary>
	/// Both lists stay null.
	/// </summary>
	public HSPResultOutN_2():base() {}
	public HSPResultOutN_2(HSPResultParameters resultParams,TOutData output,List<TList1_Item> list_1,List<TList2_Item> list_2):base(resultParams,output) {
		_list_1 = list_1;
		_list_2 = list_2;
	}
	/// <summary>
	/// The base receives the whole source result; the lists come from GetList_1 and GetList_2 in
	/// slot order.
	/// </summary>
	public HSPResultOutN_2(HSPResultOut_2<TOutData,TList1_Item,TList2_Item> result):base(result) {
		_list_1 = result.GetList_1();
		_list_2 = result.GetList_2();
	}
	/// <summary>
	/// One generic helper runs the availability check for both item types.
	/// </summary>
	List<TItem> GetList<TItem>(List<TItem> list) {
		VerifyAvailable();
		return list;
	}
    }
    /// <summary>
    /// Two-list variant on HSPCommandResultOutRVN, otherwise the same as HSPResultOutN_2.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutRVN_2<TOutData, TList1_Item,TList2_Item>:HSPCommandResultOutRVN<TOutData> where TOutData:class {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;

	public HSPResultOutRVN_2():base() {}
	public HSPResultOutRVN_2(HSPResultParameters resultParams,TOutData output,List<TList1_Item> list_1,List<TList2_Item> list_2):base(resultParams,output) {
		_list_1 = list_1;
		_list_2 = list_2;
	}
	/// <summary>
	/// The source result goes whole to the base, and both lists are taken by slot.
	/// </summary>
	public HSPResultOutRVN_2(HSPResultOutRV_2<TOutData,TList1_Item,TList2_Item> result):base(result) {
		_list_1 = result.GetList_1();
		_list_2 = result.GetList_2();
	}
	List<TItem> GetList<TItem>(List<TItem> list) {
		VerifyAvailable();
		return list;
	}
    }
    /// <summary>
    /// Three-list result on HSPCommandResultOutN.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutN_3<TOutData, TList1_Item,TList2_Item,TList3_Item>:HSPCommandResultOutN<TOutData> where TOutData:class {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

	public HSPResultOutN_3():base() {}
	public HSPResultOutN_3(HSPResultParameters resultParams,TOutData output,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3):base(resultParams,output) {
		_list_1 = list_1;
		_list_2 = list_2;
		_list_3 = list_3;
	}
	/// <summary>
	/// The source result goes to the base; the three lists are copied by reference in slot order.
	/// </summary>
	public HSPResultOutN_3(HSPResultOut_3<TOutData,TList1_Item,TList2_Item,TList3_Item> result):base(result) {
		_list_1 = result.GetList_1();
		_list_2 = result.GetList_2();
		_list_3 = result.GetList_3();
	}
	List<TItem> GetList<TItem>(List<TItem> list) {
		VerifyAvailable();
		return list;
	}
    }
    /// <summary>
    /// Three-list variant on HSPCommandResultOutRVN.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutRVN_3<TOutData, TList1_Item,TList2_Item,TList3_Item>:HSPCommandResultOutRVN<TOutData> where TOutData:class {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

	public HSPResultOutRVN_3():base() {}
	public HSPResultOutRVN_3(HSPResultParameters resultParams,TOutData output,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3):base(resultParams,output) {
		_list_1 = list_1;
		_list_2 = list_2;
		_list_3 = list_3;
	}
	public HSPResultOutRVN_3(HSPResultOutRV_3<TOutData,TList1_Item,TList2_Item,TList3_Item> result):base(result) {
		_list_1 = result.GetList_1();
		_list_2 = result.GetList_2();
		_list_3 = result.GetList_3();
	}
	List<TItem> GetList<TItem>(List<TItem> list) {
		VerifyAvailable();
		return list;
	}
    }
    /// <summary>
    /// Four-list result on HSPCommandResultOutN, the widest output variant here.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultOutN_4<TOutData, TList1_Item,TList2_Item,TList3_Item,TList4_Item>:HSPCommandResultOutN<TOutData> where TOutData:class {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;
	readonly List<TList4_Item> _list_4;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;
	public bool HasList_4 => _list_4 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);
	public List<TList4_Item> List_4 => GetList(_list_4);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;
	[strict_result]
	public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;

	public HSPResultOutN_4():base() {}
	public HSPResultOutN_4(HSPResultParameters resultParams,TOutData output,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3,List<TList4_Item> list_4):base(resultParams,output) {
		_list_1 = list_1;
		_list_2 = list_2;
		_list_3 = list_3;
		_list_4 = list_4;
	}
	/// <summary>
	/// The base takes the whole source result; the four lists come from GetList_1 through
	/// GetList_4.
	/// </summary>
	public HSPResultOutN_4(HSPResultOut_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item> result):base(result) {
		_list_1 = result.GetList_1();
		_list_2 = result.GetList_2();
		_list_3 = result.GetList_3();
		_list_4 = result.GetList_4();
	}
	/// <summary>
	/// Runs VerifyAvailable for every List_n read before returning the stored reference.
	/// </summary>
	List<TItem> GetList<TItem>(List<TItem> list) {
		VerifyAvailable();
		return list;
	}
    }
}
