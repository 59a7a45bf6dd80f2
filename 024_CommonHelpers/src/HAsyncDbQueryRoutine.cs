using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// Parameterless routines: arguments, connection and command must be captured by the closure,
	/// and all five variants are awaited by HDbQueryPerformerN.Do_A.
	/// </summary>
	public delegate Task<List<TListItem>> HAsyncDbQueryRoutine<TListItem> ();

	/// <summary>
	/// Tuple element order matches the generic parameter order, so list one receives TList1_Item
	/// rows.
	/// </summary>
	public delegate Task<(List<TList1_Item>,List<TList2_Item>)> HAsyncDbQueryRoutine_2<TList1_Item, TList2_Item>();

	public delegate Task<(List<TList1_Item>,List<TList2_Item>,List<TList3_Item>)> HAsyncDbQueryRoutine_3<TList1_Item, TList2_Item, TList3_Item>();

	public delegate Task<(List<TList1_Item>,List<TList2_Item>,List<TList3_Item>,List<TList4_Item>)> HAsyncDbQueryRoutine_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item>();

	public delegate Task<(List<TList1_Item>,List<TList2_Item>,List<TList3_Item>,List<TList4_Item>,List<TList5_Item>)> HAsyncDbQueryRoutine_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>();

	// Callback function that provides the default connection string
	// Used for global understanding throughout all the functions within the component
	[HDbOrmType]
	public delegate String HConnectionStringAccessorCallback();
} // namespace CommonHelpers
