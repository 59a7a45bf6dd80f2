/*
 * Defines the N-suffixed four-list result classes, plain and RV. Each list appears twice: as a
 * nullable property and as a ListNN property that throws a numbered InvalidOperationException when
 * the list is null. Construction mirrors the non-N classes. Each class can also be built from its
 * non-N counterpart, copying state fields and sharing the list references.
 */
using System;
using System.Collections.Generic;

namespace CommonHelpers
{
	#region HSPResultOut

	/// <summary>
	/// The counterpart of HSPResultOut_4, built on HSPCommandResultOutN, for callers that want a
	/// list or an exception instead of a null check.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutN<TOutData>
		where TOutData: class
	{
		/// <summary>
		/// Reads this class's own List_1, which hides any inherited member of the same name.
		/// </summary>
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;
		
		public bool HasList_3
			=> List_3 is not null;
		
		public bool HasList_4
			=> List_4 is not null;

		/// <summary>
		/// The new modifier hides any inherited member of the same name. Code that holds the object
		/// through a base-typed reference binds to the inherited member, not to this property.
		/// </summary>
		[HOptionalValue]
		public new List<TList1_Item>? List_1 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList2_Item>? List_2 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList3_Item>? List_3 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList4_Item>? List_4 {get; protected set;}

		/// <summary>
		/// Returns List_1, or throws a new InvalidOperationException when it is null. For example,
		/// with List_1 null, List_1 returns null while this property throws the list-1 error.
		/// </summary>
		[HStrictResult]
		public new List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		
		[HStrictResult]
		public new List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		
		[HStrictResult]
		public new List<TList3_Item> ListNN_3
			=> List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		
		[HStrictResult]
		public new List<TList4_Item> ListNN_4
			=> List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		
		public HSPResultOutN_4()
		{
		}

		public HSPResultOutN_4(
			HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v));
		}

		/// <summary>
		/// Copies from HSPResultOut_4, the reverse of that class's conversion constructor. Lists
		/// are shared by reference in both directions.
		/// </summary>
		public HSPResultOutN_4(HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
			
			if (result.HasList_1)
				List_1 = result.List_1;
			
			if (result.HasList_2)
				List_2 = result.List_2;
			
			if (result.HasList_3)
				List_3 = result.List_3;
			
			if (result.HasList_4)
				List_4 = result.List_4;
		}
	}

	#endregion

	#region HSPResultOutRV

	/// <summary>
	/// The RV form: the same four nullable and throwing list pairs, on top of a RetValue-carrying
	/// base.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutRVN<TOutData>
		where TOutData: class
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;
		
		public bool HasList_3
			=> List_3 is not null;
		
		public bool HasList_4
			=> List_4 is not null;

		[HOptionalValue]
		public new List<TList1_Item>? List_1 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList2_Item>? List_2 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList3_Item>? List_3 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList4_Item>? List_4 {get; protected set;}

		/// <summary>
		/// Throws the numbered error for list 1. Each list has its own error text, so the message
		/// identifies which list was missing.
		/// </summary>
		[HStrictResult]
		public new List<TList1_Item> ListNN_1
			=> List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		
		[HStrictResult]
		public new List<TList2_Item> ListNN_2
			=> List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		
		[HStrictResult]
		public new List<TList3_Item> ListNN_3
			=> List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		
		[HStrictResult]
		public new List<TList4_Item> ListNN_4
			=> List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		
		public HSPResultOutRVN_4()
		{
		}

		public HSPResultOutRVN_4(
			HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v));
		}

		public HSPResultOutRVN_4(HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// Copies RetValue from the RV source along with the state fields.
			RetValue = result.RetValue;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
			
			if (result.HasList_1)
				List_1 = result.List_1;
			
			if (result.HasList_2)
				List_2 = result.List_2;
			
			if (result.HasList_3)
				List_3 = result.List_3;
			
			if (result.HasList_4)
				List_4 = result.List_4;
		}
	}

	#endregion
}
