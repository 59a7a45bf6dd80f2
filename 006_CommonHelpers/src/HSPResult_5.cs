/*
 * Holds up to five result-set lists read from a stored-procedure call, together with the call's
 * outcome. HSPResult_5 takes its outcome from HSPCommandResult and HSPResultRV_5 from
 * HSPCommandResultRV. Each can be built from result parameters plus lists, or copied from its N
 * counterpart. Each GetList_n calls VerifyAvailable and then returns its list, possibly null.
 * List_n turns null into the matching OutputListUnavailable error, while HasList_n only tests the
 * field and skips VerifyAvailable.
 */
namespace CommonHelpers;

using System.Collections.Generic;

[HDbOrmType]
public partial class HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResult
{
    /// <summary>
    /// Null means no list was supplied; only the constructors assign these fields.
    /// </summary>
    List<TList1_Item> _List_1_;
    List<TList2_Item> _List_2_;
    List<TList3_Item> _List_3_;
    List<TList4_Item> _List_4_;
    List<TList5_Item> _List_5_;

    public bool HasList_1 => _List_1_ != null;
    public bool HasList_2 => _List_2_ != null;
    public bool HasList_3 => _List_3_ != null;
    public bool HasList_4 => _List_4_ != null;
    public bool HasList_5 => _List_5_ != null;

    [HStrictResult]
    public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
    [HStrictResult]
    public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
    [HStrictResult]
    public List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
    [HStrictResult]
    public List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
    [HStrictResult]
    public List<TList5_Item> List_5 => GetList_5() ?? throw HSPResultError.OutputListUnavailable_5;

    /// <summary>
    /// Leaves all lists null, so every HasList_n is false and every List_n throws, unless
    /// VerifyAvailable throws first.
    /// </summary>
    public HSPResult_5()
    {
    }

    public HSPResult_5(
    HSPResultParameters resultParams,
    [HOptional] List<TList1_Item> list_1,
    [HOptional] List<TList2_Item> list_2,
    [HOptional] List<TList3_Item> list_3,
    [HOptional] List<TList4_Item> list_4,
    [HOptional] List<TList5_Item> list_5)
    : base(resultParams)
    {
        _List_1_ = list_1;
        _List_2_ = list_2;
        _List_3_ = list_3;
        _List_4_ = list_4;
        _List_5_ = list_5;
    }

    /// <summary>
    /// Copies Success, Status and OutMessage from the N result and takes its lists as that result's
    /// List_n properties return them. A null list stays null here and fails only when List_n is
    /// read.
    /// </summary>
    public HSPResult_5(
    HSPResultN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
    : base(result.Success, result.Status, result.OutMessage)
    {
        _List_1_ = result.List_1;
        _List_2_ = result.List_2;
        _List_3_ = result.List_3;
        _List_4_ = result.List_4;
        _List_5_ = result.List_5;
    }

    /// <summary>
    /// VerifyAvailable runs before the field is read, so an unavailable result throws even when a
    /// list is present.
    /// </summary>
    [HOptionalResult]
    public List<TList1_Item> GetList_1()
    {
        VerifyAvailable();
        return _List_1_;
    }

    [HOptionalResult]
    public List<TList2_Item> GetList_2()
    {
        VerifyAvailable();
        return _List_2_;
    }

    [HOptionalResult]
    public List<TList3_Item> GetList_3()
    {
        VerifyAvailable();
        return _List_3_;
    }

    [HOptionalResult]
    public List<TList4_Item> GetList_4()
    {
        VerifyAvailable();
        return _List_4_;
    }

    [HOptionalResult]
    public List<TList5_Item> GetList_5()
    {
        VerifyAvailable();
        return _List_5_;
    }
}

[HDbOrmType]
public class HSPResultRV_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultRV
{
    List<TList1_Item> _List_1_;
    List<TList2_Item> _List_2_;
    List<TList3_Item> _List_3_;
    List<TList4_Item> _List_4_;
    List<TList5_Item> _List_5_;

    public bool HasList_1 => _List_1_ != null;
    public bool HasList_2 => _List_2_ != null;
    public bool HasList_3 => _List_3_ != null;
    public bool HasList_4 => _List_4_ != null;
    public bool HasList_5 => _List_5_ != null;

    [HStrictResult]
    public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
    [HStrictResult]
    public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
    [HStrictResult]
    public List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
    [HStrictResult]
    public List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
    [HStrictResult]
    public List<TList5_Item> List_5 => GetList_5() ?? throw HSPResultError.OutputListUnavailable_5;

    public HSPResultRV_5()
    {
    }

    public HSPResultRV_5(
    HSPResultParameters resultParams,
    [HOptional] List<TList1_Item> list_1,
    [HOptional] List<TList2_Item> list_2,
    [HOptional] List<TList3_Item> list_3,
    [HOptional] List<TList4_Item> list_4,
    [HOptional] List<TList5_Item> list_5)
    : base(resultParams)
    {
        _List_1_ = list_1;
        _List_2_ = list_2;
        _List_3_ = list_3;
        _List_4_ = list_4;
        _List_5_ = list_5;
    }

    /// <summary>
    /// Unlike HSPResult_5, this form keeps the raw RetValue from the N result rather than a success
    /// flag.
    /// </summary>
    public HSPResultRV_5(
    HSPResultRVN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
    : base(result.RetValue, result.Status, result.OutMessage)
    {
        _List_1_ = result.List_1;
        _List_2_ = result.List_2;
        _List_3_ = result.List_3;
        _List_4_ = result.List_4;
        _List_5_ = result.List_5;
    }

    /// <summary>
    /// Same availability check as HSPResult_5; the list may come back null.
    /// </summary>
    [HOptionalResult]
    public List<TList1_Item> GetList_1()
    {
        VerifyAvailable();
        return _List_1_;
    }

    [HOptionalResult]
    public List<TList2_Item> GetList_2()
    {
        VerifyAvailable();
        return _List_2_;
    }

    [HOptionalResult]
    public List<TList3_Item> GetList_3()
    {
        VerifyAvailable();
        return _List_3_;
    }

    [HOptionalResult]
    public List<TList4_Item> GetList_4()
    {
        VerifyAvailable();
        return _List_4_;
    }

    [HOptionalResult]
    public List<TList5_Item> GetList_5()
    {
        VerifyAvailable();
        return _List_5_;
    }
}
