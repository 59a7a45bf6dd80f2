/*
 * Defines the N-suffixed five-list result classes, plain and RV. They follow the four-list
 * pattern: nullable list properties hiding inherited members, ListNN properties that throw when
 * their list is null, a value constructor using TryTransferCtorArgs, and a conversion constructor
 * from the non-N five-list class. A round trip through both conversion constructors keeps the same
 * list instances, because no list is copied.
 */
using System;
using System.Collections.Generic;

namespace CommonHelpers
{
	#region HSPResultOut

	/// <summary>
	/// The counterpart of HSPResultOut_5, with five nullable lists and five throwing accessors.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutN<TOutData>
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
		
		/// <summary>
		/// Tests this class's own List_5, so it agrees with ListNN_5: when it is false, reading
		/// ListNN_5 throws.
		/// </summary>
		public bool HasList_5
			=> List_5 is not null;

		[HOptionalValue]
		public new List<TList1_Item>? List_1 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList2_Item>? List_2 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList3_Item>? List_3 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList4_Item>? List_4 {get; protected set;}
		
		/// <summary>
		/// Hides any inherited List_5. Reads through a base-typed reference do not see this
		/// property.
		/// </summary>
		[HOptionalValue]
		public new List<TList5_Item>? List_5 {get; protected set;}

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
		
		/// <summary>
		/// Throws a new InvalidOperationException with the list-5 text when List_5 is null;
		/// otherwise returns the same list instance.
		/// </summary>
		[HStrictResult]
		public new List<TList5_Item> ListNN_5
			=> List_5 ?? throw HSPResultError.OutputListUnavailable_5;
		
		public HSPResultOutN_5()
		{
		}

		public HSPResultOutN_5(
			HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4,
			[HOptional] List<TList5_Item>? list_5)
		{
			// Passes the output and all five lists as destinations, in parameter order, with
			// lambdas that reach the protected setters.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v),
				new TransferDestination<List<TList5_Item>?>(list_5, v => List_5 = v));
		}

		/// <summary>
		/// Converts from HSPResultOut_5. A null argument fails with ArgumentNullException before
		/// any field is copied.
		/// </summary>
		public HSPResultOutN_5(HSPResultOut_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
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
			
			// The list is copied only when present. A source with List_5 null leaves List_5 null
			// here, so ListNN_5 throws.
			if (result.HasList_5)
				List_5 = result.List_5;
		}
	}

	#endregion

	#region HSPResultOutRV

	/// <summary>
	/// The RV form of the five-list N class, also carrying RetValue.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutRVN<TOutData>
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
		
		public bool HasList_5
			=> List_5 is not null;

		[HOptionalValue]
		public new List<TList1_Item>? List_1 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList2_Item>? List_2 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList3_Item>? List_3 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList4_Item>? List_4 {get; protected set;}
		
		[HOptionalValue]
		public new List<TList5_Item>? List_5 {get; protected set;}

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
		
		/// <summary>
		/// Returns List_5, or throws when no fifth list was transferred or copied.
		/// </summary>
		[HStrictResult]
		public new List<TList5_Item> ListNN_5
			=> List_5 ?? throw HSPResultError.OutputListUnavailable_5;
		
		public HSPResultOutRVN_5()
		{
		}

		public HSPResultOutRVN_5(
			HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4,
			[HOptional] List<TList5_Item>? list_5)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v),
				new TransferDestination<List<TList5_Item>?>(list_5, v => List_5 = v));
		}

		public HSPResultOutRVN_5(HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// RetValue is copied before status and message. The copies are independent, so their
			// order has no effect on the result.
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
			
			if (result.HasList_5)
				List_5 = result.List_5;
		}
	}

	#endregion
}
