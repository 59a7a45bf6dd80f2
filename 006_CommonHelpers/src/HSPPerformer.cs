/*
 * Runs a body of asynchronous database work inside a query context and checks that every expected
 * result set came back. HDbAccessPerformer opens either a plain HDbQuery or an HSP built with a
 * procedure name, awaits HDbQuery.Connect_A, then runs the body. The context is disposed when the
 * body finishes or throws. HDbQueryPerformer builds on it: each overload runs a routine returning
 * one to five lists inside that wrapper and turns any null list into an exception giving its
 * position.
 */
namespace CommonHelpers;

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using static HArgChecking;

[HDbOrmType]
public static class HDbAccessPerformer
{
    public static async Task Do_A(Func<Task> bodyA)
    {
        VerifyNotNull(bodyA);
        // The context is created before connecting, so Connect_A and the body both run while it is
        // open. The using block also disposes it when the connect fails.
        using (new HDbQuery())
        {
            await HDbQuery.Connect_A().ConfigureAwait(false);
            await bodyA().ConfigureAwait(false);
        }
    }

    public static async Task<R> Do_A<R>(Func<Task<R>> bodyA)
    {
        VerifyNotNull(bodyA);
        using (new HDbQuery())
        {
            await HDbQuery.Connect_A().ConfigureAwait(false);
            return await bodyA().ConfigureAwait(false);
        }
    }

    public static async Task Do_A(string procedureName, Func<Task> bodyA)
    {
        VerifyNotNulls(procedureName, bodyA);
        // Same sequence, but the context is an HSP constructed with procedureName instead of an
        // HDbQuery.
        using (new HSP(procedureName))
        {
            await HDbQuery.Connect_A().ConfigureAwait(false);
            await bodyA().ConfigureAwait(false);
        }
    }

    public static async Task<R> Do_A<R>(string procedureName, Func<Task<R>> bodyA)
    {
        VerifyNotNulls(procedureName, bodyA);
        using (new HSP(procedureName))
        {
            await HDbQuery.Connect_A().ConfigureAwait(false);
            return await bodyA().ConfigureAwait(false);
        }
    }
}

[HDbOrmType]
public static class HDbQueryPerformer
{
    public static async Task<List<TListItem>> Do_A<TListItem>(
    HAsyncDbQueryRoutine<TListItem> bodyA)
    {
        // The routine runs inside the access wrapper, so the connection is opened before bodyA is
        // invoked. A single list is checked through HDbQuery.VerifyRSet without a set number.
        return await HDbAccessPerformer.Do_A(async () =>
        {
            var list = await NN(bodyA)().ConfigureAwait(false);
            return HDbQuery.VerifyRSet(list);
        }).ConfigureAwait(false);
    }

    public static async Task<(List<TList1_Item> list_1, List<TList2_Item> list_2)> Do_A<TList1_Item, TList2_Item>(
    HAsyncDbQueryRoutine_2<TList1_Item, TList2_Item> bodyA)
    {
        // Lists are checked left to right, so when sets 1 and 2 are both null the error names set
        // #1.
        return await HDbAccessPerformer.Do_A(async () =>
        {
            var list = await NN(bodyA)().ConfigureAwait(false);
            return (
                VerifyRSet_1(list.Item1),
                VerifyRSet_2(list.Item2));
        }).ConfigureAwait(false);
    }

    public static async Task<(List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)> Do_A<TList1_Item, TList2_Item, TList3_Item>(
    HAsyncDbQueryRoutine_3<TList1_Item, TList2_Item, TList3_Item> bodyA)
    {
        return await HDbAccessPerformer.Do_A(async () =>
        {
            var list = await NN(bodyA)().ConfigureAwait(false);
            return (
                VerifyRSet_1(list.Item1),
                VerifyRSet_2(list.Item2),
                VerifyRSet_3(list.Item3));
        }).ConfigureAwait(false);
    }

    public static async Task<(List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)> Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item>(
    HAsyncDbQueryRoutine_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> bodyA)
    {
        return await HDbAccessPerformer.Do_A(async () =>
        {
            var list = await NN(bodyA)().ConfigureAwait(false);
            return (
                VerifyRSet_1(list.Item1),
                VerifyRSet_2(list.Item2),
                VerifyRSet_3(list.Item3),
                VerifyRSet_4(list.Item4));
        }).ConfigureAwait(false);
    }

    public static async Task<(List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4, List<TList5_Item> list_5)> Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>(
    HAsyncDbQueryRoutine_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> bodyA)
    {
        return await HDbAccessPerformer.Do_A(async () =>
        {
            var list = await NN(bodyA)().ConfigureAwait(false);
            return (
                VerifyRSet_1(list.Item1),
                VerifyRSet_2(list.Item2),
                VerifyRSet_3(list.Item3),
                VerifyRSet_4(list.Item4),
                VerifyRSet_5(list.Item5));
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Shared by the numbered helpers below; the number only appears in the error text.
    /// </summary>
    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet<RSet_Item>(List<RSet_Item> list, int resultSetNo)
    {
        return HDbQuery.VerifyRSet(list, resultSetNo);
    }

    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet_1<RSet_Item>(List<RSet_Item> list)
    {
        return VerifyRSet(list, 1);
    }

    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet_2<RSet_Item>(List<RSet_Item> list)
    {
        return VerifyRSet(list, 2);
    }

    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet_3<RSet_Item>(List<RSet_Item> list)
    {
        return VerifyRSet(list, 3);
    }

    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet_4<RSet_Item>(List<RSet_Item> list)
    {
        return VerifyRSet(list, 4);
    }

    [HAsyncStatic]
    static List<RSet_Item> VerifyRSet_5<RSet_Item>(List<RSet_Item> list)
    {
        return VerifyRSet(list, 5);
    }
}
