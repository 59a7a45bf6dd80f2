/*
 * Holds the outcome of a database command together with three, four or five typed result lists.
 * There are two families: classes built on HSPCommandResultRV take a return value from their
 * source result, and those built on HSPCommandResult take a success flag. Each instance is filled
 * once by a constructor, either from HSPResultParameters plus loose lists or from a matching
 * source result through its GetList_n methods. Reads go through a private GetList helper that runs
 * the base VerifyAvailable before handing out a list. HasList_n looks at the stored field without
 * that check, and ListNN_n adds a numbered error when the list is absent.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL {
    /// <summary>
    /// Result with three lists on HSPCommandResultRV; the classes below repeat this pattern member
    /// for member with more lists, so a change to one usually has to be mirrored in the others.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultRVN_3<TList1_Item,TList2_Item,TList3_Item>:HSPCommandResultRV {
	/// <summary>
	/// Null marks a result set that was not supplied; readonly fixes the reference after
	/// construction, but the list contents stay mutable through the getters.
	/// </summary>
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;

	/// <summary>
	/// Reads the field directly without calling VerifyAvailable, so this answer does not depend on
	/// the base check that List_1 runs.
	/// </summary>
	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;

	/// <summary>
	/// Each read runs VerifyAvailable first; a missing list then comes back as null, not as an
	/// error.
	/// </summary>
	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);

	/// <summary>
	/// Chains through List_1, so VerifyAvailable still runs first; OutputListUnavailable_1 is
	/// thrown only when that check lets the call through and the list is null, for example on an
	/// instance made by the parameterless constructor.
	/// </summary>
	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

	/// <summary>
	/// Leaves every list null, so each HasList_n is false and each ListNN_n throws once past
	/// VerifyAvailable.
	/// </summary>
	public HSPResultRVN_3():base() {}
	/// <summary>
	/// Stores the references exactly as passed, nulls included; the list objects are shared with
	/// the caller and not copied here.
	/// </summary>
	public HSPResultRVN_3(HSPResultParameters resultParams,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3):base(resultParams) {
	    _list_1=list_1;
	    _list_2=list_2;
	    _list_3=list_3;
	}
	/// <summary>
	/// Feeds the source's RetValue, Status and OutMessage to the base and pulls each list from the
	/// matching GetList_n, which fixes which source list lands in which slot.
	/// </summary>
	public HSPResultRVN_3(HSPResultRV_3<TList1_Item,TList2_Item,TList3_Item> result):base(result.RetValue,result.Status,result.OutMessage) {
	    _list_1=result.GetList_1();
	    _list_2=result.GetList_2();
	    _list_3=result.GetList_3();
	}
	/// <summary>
	/// Shared by every List_n getter so the availability check lives in one place; being generic,
	/// one method serves each list's item type.
	/// </summary>
	List<TItem> GetList<TItem>(List<TItem> list) {
	    VerifyAvailable();
	    return list;
	}
    }
    /// <summary>
    /// Four lists on HSPCommandResult instead of HSPCommandResultRV; otherwise the members match
    /// the class above.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>:HSPCommandResult {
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
	/// <summary>
	/// The numbered error lets a caller tell which of the four lists was missing.
	/// </summary>
	[strict_result]
	public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;

	/// <summary>
	/// All four lists stay null, so every ListNN_n throws after VerifyAvailable passes.
	/// </summary>
	public HSPResultN_4():base() {}
	public HSPResultN_4(HSPResultParameters resultParams,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3,List<TList4_Item> list_4):base(resultParams) {
	    _list_1=list_1;
	    _list_2=list_2;
	    _list_3=list_3;
	    _list_4=list_4;
	}
	/// <summary>
	/// Passes result.Success where the RV classes pass RetValue, then copies the four list
	/// references in slot order.
	/// </summary>
	public HSPResultN_4(HSPResult_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item> result):base(result.Success,result.Status,result.OutMessage) {
	    _list_1=result.GetList_1();
	    _list_2=result.GetList_2();
	    _list_3=result.GetList_3();
	    _list_4=result.GetList_4();
	}
	/// <summary>
	/// Single check point for all four List_n getters.
	/// </summary>
	List<TItem> GetList<TItem>(List<TItem> list) {
	    VerifyAvailable();
	    return list;
	}
    }
    /// <summary>
    /// Four-list variant on HSPCommandResultRV; it differs from HSPResultN_4 only in its base and
    /// in passing RetValue on copy.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultRVN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>:HSPCommandResultRV {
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

	public HSPResultRVN_4():base() {}
	public HSPResultRVN_4(HSPResultParameters resultParams,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3,List<TList4_Item> list_4):base(resultParams) {
	    _list_1=list_1;
	    _list_2=list_2;
	    _list_3=list_3;
	    _list_4=list_4;
	}
	/// <summary>
	/// Base gets RetValue, Status and OutMessage; each list comes from the source's GetList_n in
	/// slot order.
	/// </summary>
	public HSPResultRVN_4(HSPResultRV_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item> result):base(result.RetValue,result.Status,result.OutMessage) {
	    _list_1=result.GetList_1();
	    _list_2=result.GetList_2();
	    _list_3=result.GetList_3();
	    _list_4=result.GetList_4();
	}
	List<TItem> GetList<TItem>(List<TItem> list) {
	    VerifyAvailable();
	    return list;
	}
    }
    /// <summary>
    /// Five lists on HSPCommandResult, the widest success-flag variant here.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>:HSPCommandResult {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;
	readonly List<TList4_Item> _list_4;
	readonly List<TList5_Item> _list_5;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;
	public bool HasList_4 => _list_4 != null;
	public bool HasList_5 => _list_5 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);
	public List<TList4_Item> List_4 => GetList(_list_4);
	public List<TList5_Item> List_5 => GetList(_list_5);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;
	[strict_result]
	public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;
	/// <summary>
	/// Chains through List_5, so the availability check runs before a null list is turned into
	/// OutputListUnavailable_5.
	/// </summary>
	[strict_result]
	public List<TList5_Item> ListNN_5 => List_5 ?? throw HSPResultError.OutputListUnavailable_5;

	public HSPResultN_5():base() {}
	public HSPResultN_5(HSPResultParameters resultParams,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3,List<TList4_Item> list_4,List<TList5_Item> list_5):base(resultParams) {
	    _list_1=list_1;
	    _list_2=list_2;
	    _list_3=list_3;
	    _list_4=list_4;
	    _list_5=list_5;
	}
	/// <summary>
	/// Base gets result.Success, Status and OutMessage, and the five lists are taken in slot order.
	/// </summary>
	public HSPResultN_5(HSPResult_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item> result):base(result.Success,result.Status,result.OutMessage) {
	    _list_1=result.GetList_1();
	    _list_2=result.GetList_2();
	    _list_3=result.GetList_3();
	    _list_4=result.GetList_4();
	    _list_5=result.GetList_5();
	}
	List<TItem> GetList<TItem>(List<TItem> list) {
	    VerifyAvailable();
	    return list;
	}
    }
    /// <summary>
    /// Five lists on HSPCommandResultRV, the widest return-value variant here.
    /// </summary>
    [h_db_orm_type]
    public class HSPResultRVN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>:HSPCommandResultRV {
	readonly List<TList1_Item> _list_1;
	readonly List<TList2_Item> _list_2;
	readonly List<TList3_Item> _list_3;
	readonly List<TList4_Item> _list_4;
	readonly List<TList5_Item> _list_5;

	public bool HasList_1 => _list_1 != null;
	public bool HasList_2 => _list_2 != null;
	public bool HasList_3 => _list_3 != null;
	public bool HasList_4 => _list_4 != null;
	public bool HasList_5 => _list_5 != null;

	public List<TList1_Item> List_1 => GetList(_list_1);
	public List<TList2_Item> List_2 => GetList(_list_2);
	public List<TList3_Item> List_3 => GetList(_list_3);
	public List<TList4_Item> List_4 => GetList(_list_4);
	public List<TList5_Item> List_5 => GetList(_list_5);

	[strict_result]
	public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;
	[strict_result]
	public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;
	[strict_result]
	public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;
	[strict_result]
	public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;
	[strict_result]
	public List<TList5_Item> ListNN_5 => List_5 ?? throw HSPResultError.OutputListUnavailable_5;

	public HSPResultRVN_5():base() {}
	public HSPResultRVN_5(HSPResultParameters resultParams,List<TList1_Item> list_1,List<TList2_Item> list_2,List<TList3_Item> list_3,List<TList4_Item> list_4,List<TList5_Item> list_5):base(resultParams) {
	    _list_1=list_1;
	    _list_2=list_2;
	    _list_3=list_3;
	    _list_4=list_4;
	    _list_5=list_5;
	}
	/// <summary>
	/// Base gets RetValue, Status and OutMessage; all five lists are fetched from the source in
	/// slot order.
	/// </summary>
	public HSPResultRVN_5(HSPResultRV_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item> result):base(result.RetValue,result.Status,result.OutMessage) {
	    _list_1=result.GetList_1();
	    _list_2=result.GetList_2();
	    _list_3=result.GetList_3();
	    _list_4=result.GetList_4();
	    _list_5=result.GetList_5();
	}
	/// <summary>
	/// Runs VerifyAvailable for each of the five List_n getters before handing back the stored
	/// reference, which may be null.
	/// </summary>
	List<TItem> GetList<TItem>(List<TItem> list) {
	    VerifyAvailable();
	    return list;
	}
    }
}
