/*
 * Holds the results of a stored procedure that returns a typed output object plus four or five
 * lists of rows. Each class stores its lists in read-only fields that a constructor sets once. The
 * lists come either as arguments together with an HSPResultParameters, or from a matching result
 * object through its GetList_n methods. Each list is read in three ways: HasList_n only tests the
 * field for null, List_n calls the inherited VerifyAvailable before returning a list that may be
 * null, and ListNN_n also throws the numbered OutputListUnavailable_n when the list is null. The
 * three classes differ only in their base class and the number of lists.
 */
using System.Collections.Generic;

namespace CommonHelpers;

/// <summary>
/// This class adds four typed lists to what HSPCommandResultOutRVN provides for the output object.
/// TOutData must be a reference type, so a missing output can be passed as null.
/// </summary>
[HDbOrmType]
public class HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item>
    : HSPCommandResultOutRVN<TOutData> where TOutData : class
{
    // Fields:
    readonly List<TList1_Item> _List_1_;
    readonly List<TList2_Item> _List_2_;
    readonly List<TList3_Item> _List_3_;
    readonly List<TList4_Item> _List_4_;

    /// <summary>
    /// This check does not call VerifyAvailable, so it can be asked even in a state where reading
    /// List_1 itself would go through the availability check first.
    /// </summary>
    public bool HasList_1 => _List_1_ != null;
    public bool HasList_2 => _List_2_ != null;
    public bool HasList_3 => _List_3_ != null;
    public bool HasList_4 => _List_4_ != null;

    /// <summary>
    /// The value may be null, as the HOptionalValue marker indicates. Callers that need a list use
    /// ListNN_1 or test HasList_1.
    /// </summary>
    [HOptionalValue]
    public List<TList1_Item> List_1 => GetList(_List_1_);

    [HOptionalValue]
    public List<TList2_Item> List_2 => GetList(_List_2_);

    [HOptionalValue]
    public List<TList3_Item> List_3 => GetList(_List_3_);

    [HOptionalValue]
    public List<TList4_Item> List_4 => GetList(_List_4_);

    /// <summary>
    /// This getter goes through List_1, so VerifyAvailable runs first and any exception it raises
    /// comes before the null check. If VerifyAvailable passes and the field is null,
    /// OutputListUnavailable_1 is thrown. An empty list is not null and is returned as is.
    /// </summary>
    [HStrictResult]
    public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;

    [HStrictResult]
    public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;

    [HStrictResult]
    public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

    [HStrictResult]
    public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;


    // Methods:
    public HSPResultOutRVN_4()
    { }

    /// <summary>
    /// The lists are stored by reference exactly as passed, and any of them may be null. The output
    /// and the parameters go to the base constructor before the fields are assigned.
    /// </summary>
    public HSPResultOutRVN_4(HSPResultParameters resultParams,
                             [HOptional] TOutData output,
                             [HOptional] List<TList1_Item> list_1,
                             [HOptional] List<TList2_Item> list_2,
                             [HOptional] List<TList3_Item> list_3,
                             [HOptional] List<TList4_Item> list_4)
        : base(resultParams, output)
    {
        _List_1_ = list_1;
        _List_2_ = list_2;
        _List_3_ = list_3;
        _List_4_ = list_4;
    }

    /// <summary>
    /// This constructor converts a result of the matching RV type. The base constructor takes over
    /// the shared state, then the four lists are read through the source's GetList_n methods, which
    /// bypass the List_n accessors of this class.
    /// </summary>
    public HSPResultOutRVN_4(HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
        : base(result)
    {
        _List_1_ = result.GetList_1();
        _List_2_ = result.GetList_2();
        _List_3_ = result.GetList_3();
        _List_4_ = result.GetList_4();
    }

    /// <summary>
    /// A single generic helper serves every list type. The availability check always runs before
    /// the reference is returned, whether or not the list is null.
    /// </summary>
    List<TItem> GetList<TItem>(List<TItem> list)
    {
        VerifyAvailable();

        return list;
    }
}

/// <summary>
/// This class has the same layout as HSPResultOutRVN_4 but holds five lists and derives from
/// HSPCommandResultOutN instead.
/// </summary>
[HDbOrmType]
public class HSPResultOutN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>
    : HSPCommandResultOutN<TOutData> where TOutData : class
{
    // Fields:
    readonly List<TList1_Item> _List_1_;
    readonly List<TList2_Item> _List_2_;
    readonly List<TList3_Item> _List_3_;
    readonly List<TList4_Item> _List_4_;
    readonly List<TList5_Item> _List_5_;

    /// <summary>
    /// Like the four-list version, these checks read the fields directly and skip VerifyAvailable.
    /// </summary>
    public bool HasList_1 => _List_1_ != null;
    public bool HasList_2 => _List_2_ != null;
    public bool HasList_3 => _List_3_ != null;
    public bool HasList_4 => _List_4_ != null;
    public bool HasList_5 => _List_5_ != null;

    [HOptionalValue]
    public List<TList1_Item> List_1 => GetList(_List_1_);

    [HOptionalValue]
    public List<TList2_Item> List_2 => GetList(_List_2_);

    [HOptionalValue]
    public List<TList3_Item> List_3 => GetList(_List_3_);

    [HOptionalValue]
    public List<TList4_Item> List_4 => GetList(_List_4_);

    [HOptionalValue]
    public List<TList5_Item> List_5 => GetList(_List_5_);

    /// <summary>
    /// For example, when List_2 passes VerifyAvailable but its field is null, ListNN_2 throws
    /// OutputListUnavailable_2. ListNN_1 is not affected if list 1 is present.
    /// </summary>
    [HStrictResult]
    public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;

    [HStrictResult]
    public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;

    [HStrictResult]
    public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

    [HStrictResult]
    public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;

    [HStrictResult]
    public List<TList5_Item> ListNN_5 => List_5 ?? throw HSPResultError.OutputListUnavailable_5;


    // Methods:
    public HSPResultOutN_5()
    { }

    /// <summary>
    /// All five lists are optional and are stored without copying, so later changes made through
    /// the caller's list references are visible through List_n.
    /// </summary>
    public HSPResultOutN_5(HSPResultParameters resultParams,
                           [HOptional] TOutData output,
                           [HOptional] List<TList1_Item> list_1,
                           [HOptional] List<TList2_Item> list_2,
                           [HOptional] List<TList3_Item> list_3,
                           [HOptional] List<TList4_Item> list_4,
                           [HOptional] List<TList5_Item> list_5)
        : base(resultParams, output)
    {
        _List_1_ = list_1;
        _List_2_ = list_2;
        _List_3_ = list_3;
        _List_4_ = list_4;
        _List_5_ = list_5;
    }

    /// <summary>
    /// This constructor builds from an HSPResultOut_5 result. Each of the five lists is taken from
    /// the source through GetList_1 to GetList_5 after the base constructor has run.
    /// </summary>
    public HSPResultOutN_5(HSPResultOut_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
        : base(result)
    {
        _List_1_ = result.GetList_1();
        _List_2_ = result.GetList_2();
        _List_3_ = result.GetList_3();
        _List_4_ = result.GetList_4();
        _List_5_ = result.GetList_5();
    }

    /// <summary>
    /// The same generic check-then-return pattern is used for all five lists.
    /// </summary>
    List<TItem> GetList<TItem>(List<TItem> list)
    {
        VerifyAvailable();

        return list;
    }
}

/// <summary>
/// This is the five-list counterpart of HSPResultOutRVN_4, sharing its base class
/// HSPCommandResultOutRVN.
/// </summary>
[HDbOrmType]
public class HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>
    : HSPCommandResultOutRVN<TOutData> where TOutData : class
{
    // Fields:
    readonly List<TList1_Item> _List_1_;
    readonly List<TList2_Item> _List_2_;
    readonly List<TList3_Item> _List_3_;
    readonly List<TList4_Item> _List_4_;
    readonly List<TList5_Item> _List_5_;

    /// <summary>
    /// These checks are raw null tests on the fields and never run the availability check.
    /// </summary>
    public bool HasList_1 => _List_1_ != null;
    public bool HasList_2 => _List_2_ != null;
    public bool HasList_3 => _List_3_ != null;
    public bool HasList_4 => _List_4_ != null;
    public bool HasList_5 => _List_5_ != null;

    [HOptionalValue]
    public List<TList1_Item> List_1 => GetList(_List_1_);

    [HOptionalValue]
    public List<TList2_Item> List_2 => GetList(_List_2_);

    [HOptionalValue]
    public List<TList3_Item> List_3 => GetList(_List_3_);

    [HOptionalValue]
    public List<TList4_Item> List_4 => GetList(_List_4_);

    [HOptionalValue]
    public List<TList5_Item> List_5 => GetList(_List_5_);

    /// <summary>
    /// ListNN_n first runs VerifyAvailable through List_n and then throws its numbered exception
    /// only if the list is null.
    /// </summary>
    [HStrictResult]
    public List<TList1_Item> ListNN_1 => List_1 ?? throw HSPResultError.OutputListUnavailable_1;

    [HStrictResult]
    public List<TList2_Item> ListNN_2 => List_2 ?? throw HSPResultError.OutputListUnavailable_2;

    [HStrictResult]
    public List<TList3_Item> ListNN_3 => List_3 ?? throw HSPResultError.OutputListUnavailable_3;

    [HStrictResult]
    public List<TList4_Item> ListNN_4 => List_4 ?? throw HSPResultError.OutputListUnavailable_4;

    [HStrictResult]
    public List<TList5_Item> ListNN_5 => List_5 ?? throw HSPResultError.OutputListUnavailable_5;


    // Methods:
    public HSPResultOutRVN_5()
    { }

    /// <summary>
    /// Every list argument is optional; any of them passed as null makes the matching ListNN_n
    /// throw once VerifyAvailable passes.
    /// </summary>
    public HSPResultOutRVN_5(HSPResultParameters resultParams,
                             [HOptional] TOutData output,
                             [HOptional] List<TList1_Item> list_1,
                             [HOptional] List<TList2_Item> list_2,
                             [HOptional] List<TList3_Item> list_3,
                             [HOptional] List<TList4_Item> list_4,
                             [HOptional] List<TList5_Item> list_5)
        : base(resultParams, output)
    {
        _List_1_ = list_1;
        _List_2_ = list_2;
        _List_3_ = list_3;
        _List_4_ = list_4;
        _List_5_ = list_5;
    }

    /// <summary>
    /// This constructor builds from an HSPResultOutRV_5. The lists are taken from the source's
    /// GetList_n methods rather than its List_n accessors.
    /// </summary>
    public HSPResultOutRVN_5(HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
        : base(result)
    {
        _List_1_ = result.GetList_1();
        _List_2_ = result.GetList_2();
        _List_3_ = result.GetList_3();
        _List_4_ = result.GetList_4();
        _List_5_ = result.GetList_5();
    }

    /// <summary>
    /// VerifyAvailable runs on every list read, including reads that return null.
    /// </summary>
    List<TItem> GetList<TItem>(List<TItem> list)
    {
        VerifyAvailable();

        return list;
    }
}
