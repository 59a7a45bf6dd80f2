/*
 * Wraps a command result that carries up to three typed lists, any of which may be absent. The
 * lists are set once by a constructor, either passed in directly or copied from an HSPResult_3.
 * Readers use HasList_ to test for presence, List_ to read a list that may be null, and ListNN_
 * when a missing list should throw.
 */
using System.Collections.Generic;

using static CommonHelpers.VsspAttributes;

namespace CommonHelpers
{
	[HDbOrmType]
	public class HSPResultN_3<TList1_Item, TList2_Item, TList3_Item>
		: HSPCommandResult
	{
		private readonly List<TList1_Item>? _List_1_;
		private readonly List<TList2_Item>? _List_2_;
		private readonly List<TList3_Item>? _List_3_;

		/// <summary>
		/// These test the fields directly and skip VerifyAvailable, so presence can be checked
		/// without that call.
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
		/// Reads through List_1, so VerifyAvailable runs first; a null list then throws the
		/// matching HSPResultError instead of returning null.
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
		/// Leaves all three lists null, so every HasList_ is false.
		/// </summary>
		public HSPResultN_3()
			: base()
		{
		}

		public HSPResultN_3(HSPResultParameters resultParams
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
		/// Passes Success, Status and OutMessage to the base and fills the lists from the source's
		/// GetList_ methods.
		/// </summary>
		public HSPResultN_3(HSPResult_3<TList1_Item, TList2_Item, TList3_Item> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_List_1_ = result.GetList_1();
			_List_2_ = result.GetList_2();
			_List_3_ = result.GetList_3();
		}

		#region Helper Methodss

		/// <summary>
		/// Every List_ and ListNN_ read passes through here, so VerifyAvailable runs before the
		/// stored reference is returned.
		/// </summary>
		private List<TItem>? GetList<TItem>(List<TItem>? list)
		{
			VerifyAvailable();

			return list;
		}

		#endregion // Helper Methodss
	}
}
