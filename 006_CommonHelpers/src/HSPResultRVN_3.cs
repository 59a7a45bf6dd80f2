/*
 * Carries up to three optional typed lists alongside a command result that has a return value. The
 * lists are fixed at construction, either passed in directly or copied from an HSPResultRV_3.
 * HasList_ tests for a list, List_ returns it or null, and ListNN_ throws when it is missing.
 */
using System.Collections.Generic;

using static CommonHelpers.VsspAttributes;

namespace CommonHelpers
{
	[HDbOrmType]
	public class HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item>
		: HSPCommandResultRV
	{
		private readonly List<TList1_Item>? _List_1_;
		private readonly List<TList2_Item>? _List_2_;
		private readonly List<TList3_Item>? _List_3_;

		/// <summary>
		/// Reads the fields without calling VerifyAvailable, unlike List_ and ListNN_.
		/// </summary>
		public bool HasList_1 => _List_1_ is not null;
		public bool HasList_2 => _List_2_ is not null;
		public bool HasList_3 => _List_3_ is not null;

		[HOptionalValue]
		public List<TList1_Item>? List_1 => GetList(_List_1_);
		[HOptionalValue]
		public List<TList2_Item>? List_2 => GetList(_List_2_);
		[HOptionalValue]
		public List<TList3_Item>? List_3 => GetList(_List_3_);

		/// <summary>
		/// A null List_1 becomes an HSPResultError throw, so callers get a non-null list or an
		/// exception.
		/// </summary>
		[HStrictResult]
		public List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult]
		public List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult]
		public List<TList3_Item> ListNN_3
			=> List_3 ?? throw HSPResultError.OutputListUnavailable_3;

		/// <summary>
		/// With no arguments, all three lists stay null.
		/// </summary>
		public HSPResultRVN_3()
			: base()
		{
		}

		public HSPResultRVN_3(HSPResultParameters resultParams
				, [HOptional] List<TList1_Item>? list_1
				, [HOptional] List<TList2_Item>? list_2
				, [HOptional] List<TList3_Item>? list_3)
			: base(resultParams)
		{
			_List_1_ = list_1;
			_List_2_ = list_2;
			_List_3_ = list_3;
		}

		/// <summary>
		/// Passes RetValue, Status and OutMessage to the base and takes the lists from the source's
		/// GetList_ methods.
		/// </summary>
		public HSPResultRVN_3(HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> result)
			: base(result.RetValue, result.Status, result.OutMessage)
		{
			_List_1_ = result.GetList_1();
			_List_2_ = result.GetList_2();
			_List_3_ = result.GetList_3();
		}

		#region Helper Methodss

		/// <summary>
		/// VerifyAvailable runs on every guarded list read before the list itself is returned.
		/// </summary>
		private List<TItem>? GetList<TItem>(List<TItem>? list)
		{
			VerifyAvailable();

			return list;
		}

		#endregion // Helper Methodss
	}
}
