/*
 * Two stateless static classes expose matching Do_A overloads that each call a caller-supplied
 * asynchronous query delegate, await it, and return its result unchanged. The overloads differ
 * only in how many typed lists the delegate yields, from one to five, returned as a single list or
 * as a tuple in the delegate's order. Neither class opens a connection or catches exceptions, so
 * any fault from the delegate surfaces from the awaited Do_A call.
 */
#pragma warning disable CS1591

namespace DataHelpers.SQL;

using System.Data.SqlClient;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

using static DataHelpers.SQL.HDbQueryPerformer;

using static DataHelpers.SQL.HDbQueryPerformerN;

[h_db_orm_type]
public static class HDbQueryPerformer
{
    /// <summary>
    /// The delegate takes no arguments, so any connection, command or parameters must be captured
    /// by the lambda the caller passes in.
    /// </summary>
    public static async Task<List<TListItem>> Do_A<TListItem>(
        HAsyncDbQueryRoutine<TListItem> bodyA
    )
    {
        // A null bodyA, or a delegate that returns a null task, raises NullReferenceException
        // here; because the method is async, that exception is stored in the returned task and
        // appears when the caller awaits it.
        return
        await
        bodyA();
    }

    /// <summary>
    /// In the two-list form the tuple is passed through as it is, so Item1 holds the TList1_Item
    /// values and Item2 the TList2_Item values.
    /// </summary>
    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item
    >(
        HAsyncDbQueryRoutine_2<
        TList1_Item,
        TList2_Item
        > bodyA
    )
    {
        return 
        await
            bodyA();
    }

    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item
    >(
        HAsyncDbQueryRoutine_3<
        TList1_Item,
        TList2_Item,
        TList3_Item
        > bodyA
    )
    {
        return 
        await
            bodyA();
    }


    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>,
        List<TList4_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
    >(
        HAsyncDbQueryRoutine_4<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
        > bodyA
    )
    {
        return
        await
            bodyA();
    }

    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>,
        List<TList4_Item>,
        List<TList5_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
    >(
        HAsyncDbQueryRoutine_5<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
        > bodyA
    )
    {
        return
        await
            bodyA();
    }


}// public static class HDbQueryPerformer

/// <summary>
/// This class mirrors HDbQueryPerformer overload for overload with identical bodies, so a change to
/// one class has to be repeated in the other to keep callers of either getting the same behaviour.
/// </summary>
[h_db_orm_type]
public static class HDbQueryPerformerN
{

    public static async Task<List<TListItem>> Do_A<TListItem>(
        HAsyncDbQueryRoutine<TListItem> bodyA
    )
    {

        return
        await
        bodyA();
    }

    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item
    >(
        HAsyncDbQueryRoutine_2<
        TList1_Item,
        TList2_Item
        > bodyA
    )
    {
        return 
        await
            bodyA();
    }

    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item
    >(
        HAsyncDbQueryRoutine_3<
        TList1_Item,
        TList2_Item,
        TList3_Item
        > bodyA
    )
    {
        return 
        await
            bodyA();
    }


    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>,
        List<TList4_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
    >(
        HAsyncDbQueryRoutine_4<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item
        > bodyA
    )
    {
        return
        await
            bodyA();
    }

    /// <summary>
    /// Five lists is the largest arity either class offers; a routine that yields more lists needs
    /// a different return shape.
    /// </summary>
    public static async Task<(
        List<TList1_Item>,
        List<TList2_Item>,
        List<TList3_Item>,
        List<TList4_Item>,
        List<TList5_Item>
    )> 
    Do_A<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
    >(
        HAsyncDbQueryRoutine_5<
        TList1_Item,
        TList2_Item,
        TList3_Item,
        TList4_Item,
        TList5_Item
        > bodyA
    )
    {
        return
        await
            bodyA();
    }


}// public static class HDbQueryPerformerN
