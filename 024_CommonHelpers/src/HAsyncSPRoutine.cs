/*
 * Parameterless asynchronous delegate shapes for stored-procedure calls that yield one to five row
 * lists, each returning a Task of the matching result type. The set is a grid with eight forms for
 * each list count: plain, with the Out, RV and N suffixes, and with their combinations, forty
 * delegates in all. Because none of them takes parameters, a delegate's inputs come only from
 * whatever its lambda captures.
 */
using System.Threading.Tasks;
using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// Single-list form, which has no _1 suffix. TListItem is unconstrained, so the list items may
	/// be value or reference types.
	/// </summary>
	public delegate Task<HSPResult<TListItem>> HAsyncSPRoutine<TListItem>();

	/// <summary>
	/// Every form with Out in its name adds TOutData as its first type parameter and restricts it
	/// to reference types, so passing a struct there fails at compile time. The list item types
	/// stay unconstrained.
	/// </summary>
	public delegate Task<HSPResultOut<TOutData,TListItem>> HAsyncSPRoutineOut<TOutData,TListItem>()
		where TOutData : class;

	/// <summary>
	/// The RV form has neither a TOutData parameter nor a constraint, and only its result type sets
	/// it apart from the plain form.
	/// </summary>
	public delegate Task<HSPResultRV<TListItem>> HAsyncSPRoutineRV<TListItem>();

	public delegate Task<HSPResultOutRV<TOutData,TListItem>> HAsyncSPRoutineOutRV<TOutData,TListItem>()
		where TOutData : class;

	/// <summary>
	/// N forms follow the same pattern, and here too the result type is the only difference.
	/// </summary>
	public delegate Task<HSPResultN<TListItem>> HAsyncSPRoutineN<TListItem>();

	public delegate Task<HSPResultOutN<TOutData,TListItem>> HAsyncSPRoutineOutN<TOutData,TListItem>()
		where TOutData : class;

	/// <summary>
	/// RVN combines the RV and N suffixes in both its name and its result type, still without
	/// TOutData.
	/// </summary>
	public delegate Task<HSPResultRVN<TListItem>> HAsyncSPRoutineRVN<TListItem>();

	/// <summary>
	/// OutRVN is the last of the eight single-list forms, and the same eight-name order repeats for
	/// each list count below.
	/// </summary>
	public delegate Task<HSPResultOutRVN<TOutData,TListItem>> HAsyncSPRoutineOutRVN<TOutData,TListItem>()
		where TOutData : class;
	/// <summary>
	/// From here on, the numeric suffix equals the number of list item type parameters. They appear
	/// in the result type in the same order, with TList1_Item first.
	/// </summary>
	public delegate Task<HSPResult_2<TList1_Item,TList2_Item>> HAsyncSPRoutine_2<TList1_Item, TList2_Item>();

	public delegate Task<HSPResultOut_2<TOutData,TList1_Item,TList2_Item>> HAsyncSPRoutineOut_2<TOutData,TList1_Item,TList2_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRV_2<TList1_Item,TList2_Item>> HAsyncSPRoutineRV_2<TList1_Item,TList2_Item>();

	public delegate Task<HSPResultOutRV_2<TOutData,TList1_Item,TList2_Item>> HAsyncSPRoutineOutRV_2<TOutData,TList1_Item,TList2_Item>()
		where TOutData : class;

	public delegate Task<HSPResultN_2<TList1_Item,TList2_Item>> HAsyncSPRoutineN_2<TList1_Item,TList2_Item>();

	public delegate Task<HSPResultOutN_2<TOutData,TList1_Item,TList2_Item>> HAsyncSPRoutineOutN_2<TOutData,TList1_Item,TList2_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRVN_2<TList1_Item,TList2_Item>> HAsyncSPRoutineRVN_2<TList1_Item,TList2_Item>();

	public delegate Task<HSPResultOutRVN_2<TOutData,TList1_Item,TList2_Item>> HAsyncSPRoutineOutRVN_2<TOutData,TList1_Item,TList2_Item>()
		where TOutData : class;

	/// <summary>
	/// Three-list block with the same eight forms, TList3_Item appended after the first two.
	/// </summary>
	public delegate Task<HSPResult_3<TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutine_3<TList1_Item, TList2_Item, TList3_Item>();

	public delegate Task<HSPResultOut_3<TOutData,TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineOut_3<TOutData,TList1_Item,TList2_Item,TList3_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRV_3<TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineRV_3<TList1_Item,TList2_Item,TList3_Item>();

	public delegate Task<HSPResultOutRV_3<TOutData,TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineOutRV_3<TOutData,TList1_Item,TList2_Item,TList3_Item>()
		where TOutData : class;

	public delegate Task<HSPResultN_3<TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineN_3<TList1_Item,TList2_Item,TList3_Item>();

	public delegate Task<HSPResultOutN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineOutN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRVN_3<TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineRVN_3<TList1_Item,TList2_Item,TList3_Item>();

	public delegate Task<HSPResultOutRVN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>> HAsyncSPRoutineOutRVN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>()
		where TOutData : class;

	/// <summary>
	/// Four-list block, in the same eight-form order, with TList4_Item last.
	/// </summary>
	public delegate Task<HSPResult_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutine_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item>();

	public delegate Task<HSPResultOut_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineOut_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRV_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineRV_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>();

	public delegate Task<HSPResultOutRV_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineOutRV_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>()
		where TOutData : class;

	public delegate Task<HSPResultN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>();

	public delegate Task<HSPResultOutN_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineOutN_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRVN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineRVN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>();

	public delegate Task<HSPResultOutRVN_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>> HAsyncSPRoutineOutRVN_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>()
		where TOutData : class;

	/// <summary>
	/// Five-list block, the largest shape here; adding a sixth list would take a further block of
	/// eight delegates and matching result types.
	/// </summary>
	public delegate Task<HSPResult_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutine_5<TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>();

	public delegate Task<HSPResultOut_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineOut_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRV_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineRV_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>();

	public delegate Task<HSPResultOutRV_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineOutRV_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>()
		where TOutData : class;

	public delegate Task<HSPResultN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>();

	public delegate Task<HSPResultOutN_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineOutN_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>()
		where TOutData : class;

	public delegate Task<HSPResultRVN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineRVN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>();

	/// <summary>
	/// Final delegate. Counting TOutData, it carries six type parameters, the most of any delegate
	/// in the file.
	/// </summary>
	public delegate Task<HSPResultOutRVN_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>> HAsyncSPRoutineOutRVN_5<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>()
		where TOutData : class;
} // namespace CommonHelpers
