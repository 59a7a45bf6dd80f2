/*
 * Holds two typed lists without an output object, on the plain HSPCommandResult base. It can be
 * built empty, through TryTransferCtorArgs, or from HSPResultN_2.
 */
using System;
using System.Collections.Generic;

namespace CommonHelpers
{
	#region HSPResult

	[HDbOrmType]
	public class HSPResult_2<TList1_Item, TList2_Item>: HSPCommandResult
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}

		public HSPResult_2()
		{
		}

		public HSPResult_2(HSPResultParameters resultParams,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v));
		}

		public HSPResult_2(HSPResultN_2<TList1_Item, TList2_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			// Both lists are shared by reference and copied only when present, so a missing source
			// list stays null here.
			if (result.HasList_1)
				List_1 = result.List_1;
			
			if (result.HasList_2)
				List_2 = result.List_2;
		}

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;
	}

	#endregion
}
