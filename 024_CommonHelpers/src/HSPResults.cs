/*
 * Holds the outcome of a procedure that returns two to five result sets, one class per count. Each
 * count is paired with a base: HSPCommandResult for the plain classes, HSPCommandResultRV for the
 * RV classes, and only the RV class is present for two sets. Every class keeps its lists in
 * nullable fields and exposes them three ways. HasList_k tests for null, GetList_k returns the raw
 * field, and List_k passes the field and its position k to HSP.VerifyRSet, so a missing set is
 * reported with its number. A second constructor accepts the matching N-suffixed result and
 * forwards its ResultParams and lists to the main constructor.
 */
using System.Collections.Generic;

namespace CommonHelpers
{
    /// <summary>
    /// Two result sets, with the result parameters kept by the HSPCommandResultRV base.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_2<TList1_Item, TList2_Item> : HSPCommandResultRV
    {
        /// <summary>
        /// Either list may stay null, for example when the object is made with the parameterless
        /// constructor.
        /// </summary>
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;

        /// <summary>
        /// These checks never call VerifyRSet, so they are the way to test for a set without
        /// reaching VerifyFailed.
        /// </summary>
        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;

        /// <summary>
        /// Evaluated on every access, calling HSP.VerifyRSet each time. A stored list is returned
        /// as the same reference, and a null one goes to VerifyRSet with set number 1, or 2 for
        /// List_2.
        /// </summary>
        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);

        /// <summary>
        /// Leaves both lists null, so HasList_1 and HasList_2 are false and List_1 or List_2 would
        /// report a null set.
        /// </summary>
        public HSPResultRV_2()
        {
        }

        /// <summary>
        /// The result parameters go to the base constructor. The lists are kept as the given
        /// references and are not copied, so later changes the caller makes to them show through
        /// this object.
        /// </summary>
        public HSPResultRV_2(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
        }

        /// <summary>
        /// Reads ResultParams, List_1 and List_2 from the N-suffixed result and passes them to the
        /// constructor above.
        /// </summary>
        public HSPResultRV_2(HSPResultRVN_2<TList1_Item, TList2_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2)
        {
        }

        /// <summary>
        /// Returns the stored list or null without verification, for callers that treat a missing
        /// set as normal.
        /// </summary>
        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
    }

    /// <summary>
    /// Three result sets on the HSPCommandResult base. The members follow the same pattern as
    /// HSPResultRV_2, with a third list.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
    {
        /// <summary>
        /// Each field holds one result set in order, and any of them may be null.
        /// </summary>
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;

        /// <summary>
        /// Position numbers 1 to 3 are passed to VerifyRSet so a failure names the set that is
        /// missing.
        /// </summary>
        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);

        /// <summary>
        /// All three lists start out null.
        /// </summary>
        public HSPResult_3()
        {
        }

        /// <summary>
        /// Example: passing null for list_2 leaves HasList_2 false and GetList_2 returning null,
        /// while List_2 calls VerifyRSet(null, 2).
        /// </summary>
        public HSPResult_3(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
        }

        /// <summary>
        /// Copies the parameters and the three list references from the N-suffixed result.
        /// </summary>
        public HSPResult_3(HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3)
        {
        }

        /// <summary>
        /// The Get methods skip verification and may return null.
        /// </summary>
        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
    }

    /// <summary>
    /// Three result sets on the HSPCommandResultRV base; apart from the base, the members match
    /// HSPResult_3.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultRV
    {
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;

        /// <summary>
        /// Verified access with positions 1 to 3.
        /// </summary>
        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);

        public HSPResultRV_3()
        {
        }

        /// <summary>
        /// Stores the three lists by reference after handing the result parameters to the base.
        /// </summary>
        public HSPResultRV_3(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
        }

        /// <summary>
        /// Converts from HSPResultRVN_3 by reading its ResultParams and lists.
        /// </summary>
        public HSPResultRV_3(HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3)
        {
        }

        /// <summary>
        /// Unverified access that returns the field as stored.
        /// </summary>
        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
    }

    /// <summary>
    /// Four result sets on the HSPCommandResult base.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResult
    {
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;
        List<TList4_Item>? mList_4;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;
        public bool HasList_4 => mList_4 != null;

        /// <summary>
        /// Each getter passes its own position, 1 to 4, to VerifyRSet, so swapping the numbers
        /// would mislabel which set was reported missing.
        /// </summary>
        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);
        [HStrictResult]
        public List<TList4_Item> List_4 => HSP.VerifyRSet(mList_4, 4);

        public HSPResult_4()
        {
        }

        /// <summary>
        /// Any of the four lists may be null; only the List_k getter for a null list reaches
        /// VerifyFailed.
        /// </summary>
        public HSPResult_4(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3, [HOptional] List<TList4_Item>? list_4)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
            mList_4 = list_4;
        }

        /// <summary>
        /// Built from HSPResultN_4 by forwarding its ResultParams and four lists.
        /// </summary>
        public HSPResult_4(HSPResultN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3, result.List_4)
        {
        }

        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
        [HOptionalResult]
        public List<TList4_Item>? GetList_4() => mList_4;
    }

    /// <summary>
    /// Four result sets on the HSPCommandResultRV base.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultRV
    {
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;
        List<TList4_Item>? mList_4;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;
        public bool HasList_4 => mList_4 != null;

        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);
        /// <summary>
        /// The fourth set is verified with position 4.
        /// </summary>
        [HStrictResult]
        public List<TList4_Item> List_4 => HSP.VerifyRSet(mList_4, 4);

        public HSPResultRV_4()
        {
        }

        public HSPResultRV_4(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3, [HOptional] List<TList4_Item>? list_4)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
            mList_4 = list_4;
        }

        /// <summary>
        /// Converts from HSPResultRVN_4 through the main constructor.
        /// </summary>
        public HSPResultRV_4(HSPResultRVN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3, result.List_4)
        {
        }

        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
        [HOptionalResult]
        public List<TList4_Item>? GetList_4() => mList_4;
    }

    /// <summary>
    /// Five result sets on the HSPCommandResult base, the largest count here.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResult
    {
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;
        List<TList4_Item>? mList_4;
        List<TList5_Item>? mList_5;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;
        public bool HasList_4 => mList_4 != null;
        public bool HasList_5 => mList_5 != null;

        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);
        [HStrictResult]
        public List<TList4_Item> List_4 => HSP.VerifyRSet(mList_4, 4);
        /// <summary>
        /// The fifth set is verified with position 5.
        /// </summary>
        [HStrictResult]
        public List<TList5_Item> List_5 => HSP.VerifyRSet(mList_5, 5);

        public HSPResult_5()
        {
        }

        /// <summary>
        /// Example: passing lists for positions 1 to 4 and null for list_5 makes HasList_5 false,
        /// while the first four getters return their lists unchanged.
        /// </summary>
        public HSPResult_5(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3, [HOptional] List<TList4_Item>? list_4, [HOptional] List<TList5_Item>? list_5)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
            mList_4 = list_4;
            mList_5 = list_5;
        }

        /// <summary>
        /// Converts from HSPResultN_5 by forwarding its ResultParams and five lists.
        /// </summary>
        public HSPResult_5(HSPResultN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3, result.List_4, result.List_5)
        {
        }

        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
        [HOptionalResult]
        public List<TList4_Item>? GetList_4() => mList_4;
        [HOptionalResult]
        public List<TList5_Item>? GetList_5() => mList_5;
    }

    /// <summary>
    /// Five result sets on the HSPCommandResultRV base.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultRV
    {
        List<TList1_Item>? mList_1;
        List<TList2_Item>? mList_2;
        List<TList3_Item>? mList_3;
        List<TList4_Item>? mList_4;
        List<TList5_Item>? mList_5;

        public bool HasList_1 => mList_1 != null;
        public bool HasList_2 => mList_2 != null;
        public bool HasList_3 => mList_3 != null;
        public bool HasList_4 => mList_4 != null;
        public bool HasList_5 => mList_5 != null;

        [HStrictResult]
        public List<TList1_Item> List_1 => HSP.VerifyRSet(mList_1, 1);
        [HStrictResult]
        public List<TList2_Item> List_2 => HSP.VerifyRSet(mList_2, 2);
        [HStrictResult]
        public List<TList3_Item> List_3 => HSP.VerifyRSet(mList_3, 3);
        [HStrictResult]
        public List<TList4_Item> List_4 => HSP.VerifyRSet(mList_4, 4);
        /// <summary>
        /// Verified access to the last set with position 5.
        /// </summary>
        [HStrictResult]
        public List<TList5_Item> List_5 => HSP.VerifyRSet(mList_5, 5);

        public HSPResultRV_5()
        {
        }

        /// <summary>
        /// Hands the result parameters to the base and keeps all five list references as given.
        /// </summary>
        public HSPResultRV_5(HSPResultParameters resultParams, [HOptional] List<TList1_Item>? list_1, [HOptional] List<TList2_Item>? list_2, [HOptional] List<TList3_Item>? list_3, [HOptional] List<TList4_Item>? list_4, [HOptional] List<TList5_Item>? list_5)
            : base(resultParams)
        {
            mList_1 = list_1;
            mList_2 = list_2;
            mList_3 = list_3;
            mList_4 = list_4;
            mList_5 = list_5;
        }

        /// <summary>
        /// Converts from HSPResultRVN_5 through the main constructor.
        /// </summary>
        public HSPResultRV_5(HSPResultRVN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
            : this(result.ResultParams, result.List_1, result.List_2, result.List_3, result.List_4, result.List_5)
        {
        }

        [HOptionalResult]
        public List<TList1_Item>? GetList_1() => mList_1;
        [HOptionalResult]
        public List<TList2_Item>? GetList_2() => mList_2;
        [HOptionalResult]
        public List<TList3_Item>? GetList_3() => mList_3;
        [HOptionalResult]
        public List<TList4_Item>? GetList_4() => mList_4;
        /// <summary>
        /// Returns the fifth list or null, with no call to VerifyRSet.
        /// </summary>
        [HOptionalResult]
        public List<TList5_Item>? GetList_5() => mList_5;
    }
}
