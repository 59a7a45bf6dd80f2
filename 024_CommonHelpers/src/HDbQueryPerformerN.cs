/*
 * Runs caller-supplied asynchronous query delegates that return one to five lists, starting each
 * one on the thread pool through Task.Run, and hands back whatever the delegate produces. The five
 * Do_A overloads differ only in list count and are chosen by the delegate type passed in.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Runtime;

namespace CommonHelpers
{
	[HDbOrmType]
	public static class HDbQueryPerformerN
	{
		public static async Task<System.Collections.Generic.List<TListItem>> Do_A<TListItem>(HAsyncDbQueryRoutine<TListItem> bodyA)
		{
			// Task.Run unwraps the async lambda's Task, so this await yields the list itself. Any
			// exception from bodyA, including the one from invoking a null bodyA, surfaces at this
			// await.
			return await Task.Run(async () => await bodyA());
		}

		public static async Task<ValueTuple<List<TList1_Item>,List<TList2_Item>>> Do_A<TList1_Item, TList2_Item>(HAsyncDbQueryRoutine_2<TList1_Item,TList2_Item> bodyA)
		{
			return await Task.Run(async () => await bodyA());
		}

		public static async Task<ValueTuple<List<TList1_Item>,List<TList2_Item>,List<TList3_Item>>> Do_A<TList1_Item, TList2_Item, TList3_Item>(HAsyncDbQueryRoutine_3<TList1_Item,TList2_Item,TList3_Item> bodyA)
		{
			return await Task.Run(async () => await bodyA());
		}

		public static async Task<ValueTuple<List<TList1_Item>,List<TList2_Item>,List<TList3_Item>,List<TList4_Item>>> Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item>(HAsyncDbQueryRoutine_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item> bodyA)
		{
			return await Task.Run(async () => await bodyA());
		}

		public static async Task<ValueTuple<List<TList1_Item>,List<TList2_Item>,List<TList3_Item>,List<TList4_Item>,List<TList5_Item>>> Do_A<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>(HAsyncDbQueryRoutine_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item> bodyA)
		{
			return await Task.Run(async () => await bodyA());
		}
	} // class HDbQueryPerformerN
}
