/*
 * Defines result holders that add an optional output object and up to five typed lists to the
 * status carried by HSPCommandResult or HSPCommandResultRV. Each holder sets its data once, in a
 * constructor. It exposes that data two ways: a nullable property with a Has flag, and an NN
 * getter that throws when StatusIsError is set or the item is null. The NN getters take their
 * exceptions from HSPResultError, which builds a new instance on every read and gets part of its
 * texts from HSPResultErrorMsg. Every holder can also be built from its non-N counterpart by
 * copying that object's ResultParams and NotNull values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using DataHelpers.UTILITY;
using bratalio;

namespace DataHelpers.SQL;

/*
 * HSPCommandResult naming:
 * V -> ReturnValue output
 * O -> OutData is present
 * N -> can be null (hsp)
 */
#region CommandResultInfo - abstract
[h_db_orm_type]
internal static class HSPResultError
{
    /// <summary>
    /// Each property builds a new exception on every read instead of caching one, so each throw
    /// site gets its own instance and stack trace. Reading a property does not throw; the caller
    /// has to throw the result. Unavailable carries the ErrorMessageNotProvided text.
    /// </summary>
    public static InvalidOperationException Unavailable
    {
        get { return new InvalidOperationException(HSPResultErrorMsg.ErrorMessageNotProvided); }
    }

    /// <summary>
    /// Carries the NoError text from HSPResultErrorMsg.
    /// </summary>
    public static InvalidOperationException NotException
    {
        get { return new InvalidOperationException(HSPResultErrorMsg.NoError); }
    }

    /// <summary>
    /// This property and the ones below pass a null message, so .NET fills in its default
    /// InvalidOperationException text. Callers can tell them apart only by which property the
    /// throwing code chose.
    /// </summary>
    public static InvalidOperationException OutMessageUnavailable
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputDataUnavailable
    {
        get { return new InvalidOperationException(null); }
    }

    /// <summary>
    /// Thrown by the ListNN getters of the single-list holders. The numbered variants below are
    /// used by ListNN_1 through ListNN_5 according to list position; for example, ListNN_3 throws
    /// OutputListUnavailable_3.
    /// </summary>
    public static InvalidOperationException OutputListUnavailable
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputListUnavailable_1
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputListUnavailable_2
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputListUnavailable_3
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputListUnavailable_4
    {
        get { return new InvalidOperationException(null); }
    }
    public static InvalidOperationException OutputListUnavailable_5
    {
        get { return new InvalidOperationException(null); }
    }
}
#endregion

#region CommandResultErrorMessage
/// <summary>
/// Supplies the message texts that HSPResultError uses. Each getter returns a constant string
/// literal, so every read yields the same text.
/// </summary>
[h_db_orm_type]
internal static class HSPResultErrorMsg
{
    public static string ErrorMessageNotProvided
    {
        get { return "Error message not available"; }
    }
    public static string NoError
    {
        get { return "No error"; }
    }
}
#endregion

#region CommandResult - with or without List
/// <summary>
/// Adds one optional output object of reference type TOutData to an HSPCommandResult. Output is
/// get-only and is set only by the constructors, so an instance cannot gain or lose its output
/// after construction.
/// </summary>
[h_db_orm_type]
public class HSPCommandResultOutN<TOutData> : HSPCommandResult
    where TOutData : class
{
    /// <summary>
    /// True when Output is not null. Check it before reading OutputNN to avoid that getter's
    /// exception on a non-error result that carries no output.
    /// </summary>
    public bool HasOutput
    {
        get { return Output != null; }
    }

    /// <summary>
    /// Stays null when the parameterless constructor is used or when a constructor is given a null
    /// output.
    /// </summary>
    public TOutData? Output { get; }
    /// <summary>
    /// Checks StatusIsError first, so an error result throws with the base class's ErrorMessage
    /// even when Output is set. Only a non-error result with a null Output reaches
    /// OutputDataUnavailable. Whenever the getter returns, the value is non-null despite the
    /// nullable declared type.
    /// </summary>
    [strict_result]
    public TOutData? OutputNN
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (Output == null) throw HSPResultError.OutputDataUnavailable;
            return Output;
        }
    }

    public HSPCommandResultOutN()
        : base()
    { }
    public HSPCommandResultOutN(HSPResultParameters resultParams, TOutData? output)
        : base(resultParams)
    { Output = output; }
    /// <summary>
    /// Builds the base status from success, status and outMessage directly instead of from an
    /// HSPResultParameters object.
    /// </summary>
    public HSPCommandResultOutN(bool success, Guid status, string outMessage, TOutData? output)
        : base(success, status, outMessage)
    { Output = output; }

    /// <summary>
    /// Converts from HSPCommandResultOut by passing its ResultParams and its NotNullOutput value to
    /// the two-argument constructor.
    /// </summary>
    public HSPCommandResultOutN(HSPCommandResultOut<TOutData> result)
        : this(result.ResultParams, result.NotNullOutput)
    { }
}

/// <summary>
/// Same as HSPCommandResultOutN but built on HSPCommandResultRV, whose constructor takes an int
/// retValue where the non-RV variant takes a success flag.
/// </summary>
[h_db_orm_type]
public class HSPCommandResultOutRVN<TOutData> : HSPCommandResultRV
    where TOutData : class
{
    public bool HasOutput
    {
        get { return Output != null; }
    }

    public TOutData? Output { get; }
    [strict_result]
    public TOutData? OutputNN
    {
        get
        {
            // Same order as HSPCommandResultOutN.OutputNN: the error status is checked before the
            // null output.
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (Output == null) throw HSPResultError.OutputDataUnavailable;
            return Output;
        }
    }

    public HSPCommandResultOutRVN()
        : base()
    { }
    public HSPCommandResultOutRVN(HSPResultParameters resultParams, TOutData? output)
        : base(resultParams)
    { Output = output; }
    public HSPCommandResultOutRVN(int retValue, Guid status, string outMessage, TOutData? output)
        : base(retValue, status, outMessage)
    { Output = output; }

    /// <summary>
    /// Converts from HSPCommandResultOutRV through its ResultParams and NotNullOutput.
    /// </summary>
    public HSPCommandResultOutRVN(HSPCommandResultOutRV<TOutData> result)
        : this(result.ResultParams, result.NotNullOutput)
    { }
}
#endregion

#region CommandResultWithList - with or without List
/// <summary>
/// Holds one optional list of TListItem on top of HSPCommandResult. The list reference passed in is
/// stored as is, not copied, so later changes made to that List object show through List and
/// ListNN.
/// </summary>
[h_db_orm_type]
public class HSPResultN<TListItem> : HSPCommandResult
{
    /// <summary>
    /// False for a null list but true for an empty one, so an empty list and a missing list are
    /// distinct states.
    /// </summary>
    public bool HasList
    {
        get { return List != null; }
    }

    public List<TListItem>? List { get; }
    /// <summary>
    /// Throws on an error status before looking at List, then throws OutputListUnavailable if List
    /// is null. An empty list passes both checks and is returned.
    /// </summary>
    [strict_result]
    public List<TListItem>? ListNN
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List == null) throw HSPResultError.OutputListUnavailable;
            return List;
        }
    }

    /// <summary>
    /// Leaves List null, so HasList is false and ListNN throws. Which exception it throws depends
    /// on the base class's StatusIsError.
    /// </summary>
    public HSPResultN()
        : base()
    { }
    public HSPResultN(HSPResultParameters resultParams, List<TListItem>? list)
        : base(resultParams)
    { List = list; }

    /// <summary>
    /// Converts from HSPResult by passing its ResultParams and NotNullList to the two-argument
    /// constructor.
    /// </summary>
    public HSPResultN(HSPResult<TListItem> result)
        : this(result.ResultParams, result.NotNullList)
    { }
}

/// <summary>
/// RV counterpart of HSPResultN: identical list handling, with the status coming from
/// HSPCommandResultRV.
/// </summary>
[h_db_orm_type]
public class HSPResultRVN<TListItem> : HSPCommandResultRV
{
    public bool HasList
    {
        get { return List != null; }
    }

    public List<TListItem>? List { get; }
    [strict_result]
    public List<TListItem>? ListNN
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List == null) throw HSPResultError.OutputListUnavailable;
            return List;
        }
    }

    public HSPResultRVN()
        : base()
    { }
    public HSPResultRVN(HSPResultParameters resultParams, List<TListItem>? list)
        : base(resultParams)
    { List = list; }

    public HSPResultRVN(HSPResultRV<TListItem> result)
        : this(result.ResultParams, result.NotNullList)
    { }
}

/// <summary>
/// Holds two independent optional lists. Each has its own Has flag and NN getter, so List_1 can be
/// set while List_2 is null, and then only ListNN_2 throws.
/// </summary>
[h_db_orm_type]
public class HSPResultN_2<TList1_Item, TList2_Item> : HSPCommandResult
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            // Every ListNN_k getter uses this order: the error status first, then a null check
            // that throws the OutputListUnavailable_k with the same index k.
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }

    public HSPResultN_2()
        : base()
    { }
    /// <summary>
    /// Arguments map by position, list_1 to List_1 and list_2 to List_2. When both item types are
    /// the same, swapping the arguments still compiles and exchanges the lists.
    /// </summary>
    public HSPResultN_2(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; }

    /// <summary>
    /// Converts from HSPResult_2 using its ResultParams, then NotNullList_1, then NotNullList_2.
    /// </summary>
    public HSPResultN_2(HSPResult_2<TList1_Item, TList2_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2)
    { }
}

/// <summary>
/// RV counterpart of HSPResultN_2, with the same two-list rules.
/// </summary>
[h_db_orm_type]
public class HSPResultRVN_2<TList1_Item, TList2_Item> : HSPCommandResultRV
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }

    public HSPResultRVN_2()
        : base()
    { }
    public HSPResultRVN_2(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; }

    public HSPResultRVN_2(HSPResultRV_2<TList1_Item, TList2_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2)
    { }
}

/// <summary>
/// Three-list holder in which each list is optional on its own. For example, a result built with
/// (params, rows, null, rows) has HasList_2 false while HasList_1 and HasList_3 are true.
/// </summary>
[h_db_orm_type]
public class HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }

    public HSPResultN_3()
        : base()
    { }
    /// <summary>
    /// Assigns list_1, list_2 and list_3 to List_1, List_2 and List_3 by position. The
    /// parameterless constructor leaves all three null.
    /// </summary>
    public HSPResultN_3(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; }

    public HSPResultN_3(HSPResult_3<TList1_Item, TList2_Item, TList3_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3)
    { }
}

/// <summary>
/// RV counterpart of HSPResultN_3, with the same per-list checks and positional constructor.
/// </summary>
[h_db_orm_type]
public class HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultRV
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }

    public HSPResultRVN_3()
        : base()
    { }
    public HSPResultRVN_3(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; }

    public HSPResultRVN_3(HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3)
    { }
}

/// <summary>
/// Four-list holder following the same per-list pattern. ListNN_4 is the getter that throws
/// OutputListUnavailable_4.
/// </summary>
[h_db_orm_type]
public class HSPResultN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResult
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }
    public bool HasList_4
    {
        get { return List_4 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }
    public List<TList4_Item>? List_4 { get; }
    [strict_result]
    public List<TList4_Item>? ListNN_4
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_4 == null) throw HSPResultError.OutputListUnavailable_4;

            return List_4;
        }
    }

    public HSPResultN_4()
        : base()
    { }
    /// <summary>
    /// Same positional mapping for four lists; when item types match, the compiler cannot catch a
    /// misordered argument.
    /// </summary>
    public HSPResultN_4(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3, List<TList4_Item>? list_4)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; List_4 = list_4; }

    public HSPResultN_4(HSPResult_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3, result.NotNullList_4)
    { }
}

/// <summary>
/// RV counterpart of HSPResultN_4.
/// </summary>
[h_db_orm_type]
public class HSPResultRVN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultRV
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }
    public bool HasList_4
    {
        get { return List_4 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }
    public List<TList4_Item>? List_4 { get; }
    [strict_result]
    public List<TList4_Item>? ListNN_4
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_4 == null) throw HSPResultError.OutputListUnavailable_4;

            return List_4;
        }
    }

    public HSPResultRVN_4()
        : base()
    { }
    public HSPResultRVN_4(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3, List<TList4_Item>? list_4)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; List_4 = list_4; }

    public HSPResultRVN_4(HSPResultRV_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3, result.NotNullList_4)
    { }
}

/// <summary>
/// Five-list holder, the widest list-only result here. Its list indices 1 to 5 line up with
/// OutputListUnavailable_1 to OutputListUnavailable_5.
/// </summary>
[h_db_orm_type]
public class HSPResultN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResult
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }
    public bool HasList_4
    {
        get { return List_4 != null; }
    }
    public bool HasList_5
    {
        get { return List_5 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }
    public List<TList4_Item>? List_4 { get; }
    [strict_result]
    public List<TList4_Item>? ListNN_4
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_4 == null) throw HSPResultError.OutputListUnavailable_4;

            return List_4;
        }
    }
    public List<TList5_Item>? List_5 { get; }
    [strict_result]
    public List<TList5_Item>? ListNN_5
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_5 == null) throw HSPResultError.OutputListUnavailable_5;

            return List_5;
        }
    }

    public HSPResultN_5()
        : base()
    { }
    public HSPResultN_5(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3, List<TList4_Item>? list_4, List<TList5_Item>? list_5)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; List_4 = list_4; List_5 = list_5; }

    /// <summary>
    /// Converts from HSPResult_5 by copying ResultParams and the five NotNullList values in index
    /// order.
    /// </summary>
    public HSPResultN_5(HSPResult_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3, result.NotNullList_4, result.NotNullList_5)
    { }
}

/// <summary>
/// RV counterpart of HSPResultN_5, built on HSPCommandResultRV.
/// </summary>
[h_db_orm_type]
public class HSPResultRVN_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultRV
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }
    public bool HasList_4
    {
        get { return List_4 != null; }
    }
    public bool HasList_5
    {
        get { return List_5 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;

            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;

            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;

            return List_3;
        }
    }
    public List<TList4_Item>? List_4 { get; }
    [strict_result]
    public List<TList4_Item>? ListNN_4
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_4 == null) throw HSPResultError.OutputListUnavailable_4;

            return List_4;
        }
    }
    public List<TList5_Item>? List_5 { get; }
    [strict_result]
    public List<TList5_Item>? ListNN_5
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_5 == null) throw HSPResultError.OutputListUnavailable_5;

            return List_5;
        }
    }

    public HSPResultRVN_5()
        : base()
    { }
    public HSPResultRVN_5(HSPResultParameters resultParams
        , List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3, List<TList4_Item>? list_4, List<TList5_Item>? list_5)
        : base(resultParams)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; List_4 = list_4; List_5 = list_5; }

    public HSPResultRVN_5(HSPResultRV_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
        : this(result.ResultParams, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3, result.NotNullList_4, result.NotNullList_5)
    { }
}
#endregion

#region CommandResultWithList AND Output - with or without List
/// <summary>
/// Combines an output object and one list. Output, HasOutput and OutputNN come from
/// HSPCommandResultOutN, and only the list members are added here.
/// </summary>
[h_db_orm_type]
public class HSPResultOutN<TOutData, TListItem> : HSPCommandResultOutN<TOutData>
    where TOutData : class
{
    public bool HasList
    {
        get { return List != null; }
    }

    public List<TListItem>? List { get; }
    /// <summary>
    /// Like OutputNN, checks the error status before the list, so on an error result both getters
    /// throw with the same ErrorMessage text.
    /// </summary>
    [strict_result]
    public List<TListItem>? ListNN
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List == null) throw HSPResultError.OutputListUnavailable;
            return List;
        }
    }

    public HSPResultOutN()
        : base()
    { }
    /// <summary>
    /// Hands resultParams and output to the base constructor, which stores Output, and then stores
    /// the list.
    /// </summary>
    public HSPResultOutN(HSPResultParameters resultParams, TOutData? output, List<TListItem>? list)
        : base(resultParams, output)
    { List = list; }

    /// <summary>
    /// Converts from HSPResultOut via its ResultParams, NotNullOutput and NotNullList.
    /// </summary>
    public HSPResultOutN(HSPResultOut<TOutData, TListItem> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList)
    { }
}

/// <summary>
/// RV counterpart of HSPResultOutN, built on HSPCommandResultOutRVN so that Output and OutputNN
/// come from there.
/// </summary>
[h_db_orm_type]
public class HSPResultOutRVN<TOutData, TListItem> : HSPCommandResultOutRVN<TOutData>
    where TOutData : class
{
    public bool HasList
    {
        get { return List != null; }
    }

    public List<TListItem>? List { get; }
    [strict_result]
    public List<TListItem>? ListNN
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List == null) throw HSPResultError.OutputListUnavailable;
            return List;
        }
    }

    public HSPResultOutRVN()
        : base()
    { }
    public HSPResultOutRVN(HSPResultParameters resultParams, TOutData? output, List<TListItem>? list)
        : base(resultParams, output)
    { List = list; }

    public HSPResultOutRVN(HSPResultOutRV<TOutData, TListItem> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList)
    { }
}

/// <summary>
/// Output object plus two independent lists. HasOutput, HasList_1 and HasList_2 are each checked
/// separately.
/// </summary>
[h_db_orm_type]
public class HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutN<TOutData>
    where TOutData : class
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;
            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;
            return List_2;
        }
    }

    public HSPResultOutN_2()
        : base()
    { }
    /// <summary>
    /// Parameter order is output, then list_1, then list_2, the same order the conversion
    /// constructor below passes them in.
    /// </summary>
    public HSPResultOutN_2(HSPResultParameters resultParams, TOutData? output, List<TList1_Item>? list_1, List<TList2_Item>? list_2)
        : base(resultParams, output)
    { List_1 = list_1; List_2 = list_2; }

    public HSPResultOutN_2(HSPResultOut_2<TOutData, TList1_Item, TList2_Item> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList_1, result.NotNullList_2)
    { }
}

/// <summary>
/// RV counterpart of HSPResultOutN_2.
/// </summary>
[h_db_orm_type]
public class HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutRVN<TOutData>
    where TOutData : class
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;
            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;
            return List_2;
        }
    }

    public HSPResultOutRVN_2()
        : base()
    { }
    public HSPResultOutRVN_2(HSPResultParameters resultParams, TOutData? output, List<TList1_Item>? list_1, List<TList2_Item>? list_2)
        : base(resultParams, output)
    { List_1 = list_1; List_2 = list_2; }

    public HSPResultOutRVN_2(HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList_1, result.NotNullList_2)
    { }
}

/// <summary>
/// Output object plus three lists, the largest output-and-list holder here. Its list members behave
/// as in HSPResultN_3.
/// </summary>
[h_db_orm_type]
public class HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutN<TOutData>
    where TOutData : class
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;
            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;
            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;
            return List_3;
        }
    }

    public HSPResultOutN_3()
        : base()
    { }
    /// <summary>
    /// Passes output to HSPCommandResultOutN's constructor and keeps the three list references as
    /// given.
    /// </summary>
    public HSPResultOutN_3(HSPResultParameters resultParams, TOutData? output, List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3)
        : base(resultParams, output)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; }

    public HSPResultOutN_3(HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3)
    { }
}

/// <summary>
/// RV counterpart of HSPResultOutN_3, built on HSPCommandResultOutRVN.
/// </summary>
[h_db_orm_type]
public class HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutRVN<TOutData>
    where TOutData : class
{
    public bool HasList_1
    {
        get { return List_1 != null; }
    }
    public bool HasList_2
    {
        get { return List_2 != null; }
    }
    public bool HasList_3
    {
        get { return List_3 != null; }
    }

    public List<TList1_Item>? List_1 { get; }
    [strict_result]
    public List<TList1_Item>? ListNN_1
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_1 == null) throw HSPResultError.OutputListUnavailable_1;
            return List_1;
        }
    }
    public List<TList2_Item>? List_2 { get; }
    [strict_result]
    public List<TList2_Item>? ListNN_2
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_2 == null) throw HSPResultError.OutputListUnavailable_2;
            return List_2;
        }
    }
    public List<TList3_Item>? List_3 { get; }
    [strict_result]
    public List<TList3_Item>? ListNN_3
    {
        get
        {
            if (StatusIsError) throw new InvalidOperationException(ErrorMessage);
            if (List_3 == null) throw HSPResultError.OutputListUnavailable_3;
            return List_3;
        }
    }

    public HSPResultOutRVN_3()
        : base()
    { }
    public HSPResultOutRVN_3(HSPResultParameters resultParams, TOutData? output, List<TList1_Item>? list_1, List<TList2_Item>? list_2, List<TList3_Item>? list_3)
        : base(resultParams, output)
    { List_1 = list_1; List_2 = list_2; List_3 = list_3; }

    /// <summary>
    /// Converts from HSPResultOutRV_3 using its ResultParams, NotNullOutput and its three
    /// NotNullList values in index order.
    /// </summary>
    public HSPResultOutRVN_3(HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
        : this(result.ResultParams, result.NotNullOutput, result.NotNullList_1, result.NotNullList_2, result.NotNullList_3)
    { }
}
#endregion
