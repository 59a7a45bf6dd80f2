/*
 * Supplies the base result types and the variants with one output object and up to three lists.
 * HSPCommandResult keeps a state form, a status Guid and an optional message. HSPCommandResultRV
 * keeps the same plus an integer RetValue. Each generic class has the same three paths as the
 * wider variants: a parameterless constructor that leaves the result unavailable, a value
 * constructor that hands setter lambdas to TryTransferCtorArgs, and a conversion constructor that
 * copies from the N-suffixed counterpart. Callers can call VerifyAvailable, or test IsAvailable,
 * before reading data, and can use the Has flags to see which parts were filled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// Each property builds a new InvalidOperationException on every read. No instance is shared
	/// between throws, and each one gets its stack trace where it is actually thrown.
	/// </summary>
	[HDbOrmType]
	internal static class HSPResultError
	{
		/// <summary>
		/// Thrown by VerifyAvailable when the state form is not one of the three available states.
		/// </summary>
		public static InvalidOperationException Unavailable
			=> new InvalidOperationException("Result is unavailable");
		
		public static InvalidOperationException NotException
			=> new InvalidOperationException("Error message provided but exception id is null");

		public static InvalidOperationException OutMessageUnavailable
			=> new InvalidOperationException("Out message is unavailable");
		
		public static InvalidOperationException OutputDataUnavailable
			=> new InvalidOperationException("The procedure does not return the output result");

		public static InvalidOperationException OutputListUnavailable
			=> new InvalidOperationException("The procedure does not return the output list");

		/// <summary>
		/// The numbered list errors are thrown by the ListNN properties of the N-suffixed classes
		/// when the matching list is null.
		/// </summary>
		public static InvalidOperationException OutputListUnavailable_1
			=> new InvalidOperationException("The procedure does not return the output list 1");

		public static InvalidOperationException OutputListUnavailable_2
			=> new InvalidOperationException("The procedure does not return the output list 2");

		public static InvalidOperationException OutputListUnavailable_3
			=> new InvalidOperationException("The procedure does not return the output list 3");

		public static InvalidOperationException OutputListUnavailable_4
			=> new InvalidOperationException("The procedure does not return the output list 4");

		public static InvalidOperationException OutputListUnavailable_5
			=> new InvalidOperationException("The procedure does not return the output list 5");
	}

	/// <summary>
	/// Fixed message texts. ErrorMessageNotProvided is the fallback returned by ErrorMessage and
	/// OutMessageAsError when OutMessage is null.
	/// </summary>
	[HDbOrmType]
	internal static class HSPResultErrorMsg
	{
		public static string ErrorMessageNotProvided
			=> "error message not provided";

		public static string NoError
			=> "no error";
	}

	[HDbOrmType]
	public partial class HSPCommandResult
	{
		/// <summary>
		/// Starts as NotAvailable. An object from a parameterless constructor therefore counts as
		/// unavailable until a constructor or derived code assigns a state.
		/// </summary>
		public HSPResultStateForm StateForm {get; protected set;}= HSPResultStateForm.NotAvailable;

		/// <summary>
		/// Counts three states as available, and two of them are errors. A result in InnerError has
		/// IsAvailable true but Success false, so callers must check Success before treating the
		/// data as valid.
		/// </summary>
		public bool IsAvailable
			=> StateForm is HSPResultStateForm.Success or HSPResultStateForm.InnerError or HSPResultStateForm.HandlerError;

		public bool Success
			=> StateForm is HSPResultStateForm.Success;

		[HOptionalValue]
		public Guid Status {get; protected set;} = Guid.Empty;

		[HOptionalValue]
		public string? OutMessage {get; protected set;}
		
		/// <summary>
		/// Never null: it returns OutMessage when that is set, and otherwise the fixed not-provided
		/// text. Only a null OutMessage is replaced.
		/// </summary>
		[HNotNull]
		public string ErrorMessage
			=> OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;

		/// <summary>
		/// The raw, nullable message, without the fallback that ErrorMessage applies.
		/// </summary>
		[HStrictResult]
		public string? _OutMessage
			=> OutMessage;

		/// <summary>
		/// A guard to call before reading results. It throws a new InvalidOperationException for
		/// NotAvailable or for any state outside the three that IsAvailable accepts.
		/// </summary>
		public void VerifyAvailable()
		{
			if (!IsAvailable)
				throw HSPResultError.Unavailable;
		}
	}

	[HDbOrmType]
	public partial class HSPCommandResultRV
	{
		/// <summary>
		/// The same starting state and availability rule as HSPCommandResult, kept separately
		/// because this class does not derive from it.
		/// </summary>
		public HSPResultStateForm StateForm {get; protected set;}= HSPResultStateForm.NotAvailable;

		public bool IsAvailable
			=> StateForm is HSPResultStateForm.Success or HSPResultStateForm.InnerError or HSPResultStateForm.HandlerError;

		/// <summary>
		/// Defaults to 0. Only the RV conversion constructors copy it, and they copy it without any
		/// check.
		/// </summary>
		public int RetValue {get; protected set;} = 0;

		[HOptionalValue]
		public Guid Status {get; protected set;} = Guid.Empty;

		[HOptionalValue]
		public string? OutMessage {get; protected set;}
		
		/// <summary>
		/// The same null fallback as ErrorMessage in the plain class, under a different name.
		/// </summary>
		[HNotNull]
		public string OutMessageAsError
			=> OutMessage ?? HSPResultErrorMsg.ErrorMessageNotProvided;

		[HStrictResult]
		public string? _OutMessage
			=> OutMessage;

		public void VerifyAvailable()
		{
			if (!IsAvailable)
				throw HSPResultError.Unavailable;
		}
	}
	
	/// <summary>
	/// Adds one optional output object to the plain base. The Out-based list classes inherit
	/// Output, HasOutput and GetOutput from here.
	/// </summary>
	[HDbOrmType]
	public class HSPCommandResultOut<TOutData>: HSPCommandResult
		where TOutData: class
	{
		public bool HasOutput
			=> Output is not null;

		[HStrictResult]
		public TOutData? Output {get; protected set;}

		public HSPCommandResultOut()
		{
		}

		/// <summary>
		/// Hands the output and a setter lambda to TryTransferCtorArgs. The lambda lets the
		/// transfer write the protected Output setter.
		/// </summary>
		public HSPCommandResultOut(HSPResultParameters resultParams, [HOptional] TOutData? output)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v));
		}

		/// <summary>
		/// Copies the state fields, then copies Output only when the source has one. The output
		/// object is shared by reference, not cloned.
		/// </summary>
		public HSPCommandResultOut(HSPCommandResultOutN<TOutData> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
		}

		[HOptionalResult]
		public TOutData? GetOutput()
			=> Output;
	}

	/// <summary>
	/// The RV counterpart of HSPCommandResultOut, carrying RetValue as well as the output object.
	/// </summary>
	[HDbOrmType]
	public class HSPCommandResultOutRV<TOutData>: HSPCommandResultRV
		where TOutData: class
	{
		public bool HasOutput
			=> Output is not null;

		[HStrictResult]
		public TOutData? Output {get; protected set;}

		public HSPCommandResultOutRV()
		{
		}

		public HSPCommandResultOutRV(HSPResultParameters resultParams, [HOptional] TOutData? output)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v));
		}

		public HSPCommandResultOutRV(HSPCommandResultOutRVN<TOutData> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// The RV conversion copies RetValue as well; otherwise the steps match the plain
			// conversion.
			RetValue = result.RetValue;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
		}

		[HOptionalResult]
		public TOutData? GetOutput()
			=> Output;
	}

	#region HSPResult

	/// <summary>
	/// A single list without an output object. There is no class constraint because
	/// List&lt;TListItem&gt;? is a nullable reference for any item type.
	/// </summary>
	[HDbOrmType]
	public class HSPResult<TListItem>: HSPCommandResult
	{
		public bool HasList
			=> List is not null;

		[HStrictResult]
		public List<TListItem>? List {get; protected set;}

		public HSPResult()
		{
		}

		public HSPResult(HSPResultParameters resultParams, [HOptional] List<TListItem>? list)
		{
			// One destination only, since this class has no output object to transfer.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<List<TListItem>?>(list, v => List = v));
		}

		public HSPResult(HSPResultN<TListItem> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			// The list is shared by reference with the source. A null source list leaves HasList
			// false.
			if (result.HasList)
				List = result.List;
		}

		[HOptionalResult]
		public List<TListItem>? GetList()
			=> List;
	}

	/// <summary>
	/// A single list on the RV base, so RetValue comes with the list.
	/// </summary>
	[HDbOrmType]
	public class HSPResultRV<TListItem>: HSPCommandResultRV
	{
		public bool HasList
			=> List is not null;

		[HStrictResult]
		public List<TListItem>? List {get; protected set;}

		public HSPResultRV()
		{
		}

		public HSPResultRV(HSPResultParameters resultParams, [HOptional] List<TListItem>? list)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<List<TListItem>?>(list, v => List = v));
		}

		public HSPResultRV(HSPResultRVN<TListItem> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// RetValue is copied before the list, together with the other scalar state.
			RetValue = result.RetValue;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasList)
				List = result.List;
		}

		[HOptionalResult]
		public List<TListItem>? GetList()
			=> List;
	}

	#endregion

	#region HSPResultOut

	/// <summary>
	/// One output object plus one list. Output and its flag are inherited from HSPCommandResultOut,
	/// and only List is declared here.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOut<TOutData, TListItem>: HSPCommandResultOut<TOutData>
		where TOutData: class
	{
		public bool HasList
			=> List is not null;

		[HStrictResult]
		public List<TListItem>? List {get; protected set;}

		public HSPResultOut()
		{
		}

		public HSPResultOut(HSPResultParameters resultParams, [HOptional] TOutData? output, [HOptional] List<TListItem>? list)
		{
			// Two destinations, the output first and then the list, following the constructor's
			// parameter order.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TListItem>?>(list, v => List = v));
		}

		public HSPResultOut(HSPResultOutN<TOutData, TListItem> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			// Output and List are guarded on their own. A source with an output but no list gives
			// HasOutput true and HasList false.
			if (result.HasOutput)
				Output = result.Output;
			
			if (result.HasList)
				List = result.List;
		}

		[HOptionalResult]
		public List<TListItem>? GetList()
			=> List;
	}

	/// <summary>
	/// The RV form of HSPResultOut, adding RetValue to the output object and the list.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRV<TOutData, TListItem>: HSPCommandResultOutRV<TOutData>
		where TOutData: class
	{
		public bool HasList
			=> List is not null;

		[HStrictResult]
		public List<TListItem>? List {get; protected set;}

		public HSPResultOutRV()
		{
		}

		public HSPResultOutRV(HSPResultParameters resultParams, [HOptional] TOutData? output, [HOptional] List<TListItem>? list)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TListItem>?>(list, v => List = v));
		}

		public HSPResultOutRV(HSPResultOutRVN<TOutData, TListItem> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			RetValue = result.RetValue;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
			
			if (result.HasList)
				List = result.List;
		}

		[HOptionalResult]
		public List<TListItem>? GetList()
			=> List;
	}

	#endregion

	#region HSPResultOut_2

	/// <summary>
	/// Two lists beside the output. Each list has its own flag and getter, so either one can be
	/// missing on its own.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOut_2<TOutData, TList1_Item, TList2_Item>: HSPCommandResultOut<TOutData>
		where TOutData: class
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}

		public HSPResultOut_2()
		{
		}

		public HSPResultOut_2(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v));
		}

		/// <summary>
		/// Converts from HSPResultOutN_2. A null argument throws before anything is copied.
		/// </summary>
		public HSPResultOut_2(HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> result)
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
		}

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;
	}

	#endregion

	#region HSPResultOutRV_2

	/// <summary>
	/// The RV form of the two-list result.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item>: HSPCommandResultOutRV<TOutData>
		where TOutData: class
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}

		public HSPResultOutRV_2()
		{
		}

		public HSPResultOutRV_2(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v));
		}

		public HSPResultOutRV_2(HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// RetValue is carried across along with state, status and message.
			RetValue = result.RetValue;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
			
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

	#region HSPResultOut_3

	/// <summary>
	/// Three lists beside the output object, following the same construction and copy rules as the
	/// two-list class.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item>: HSPCommandResultOut<TOutData>
		where TOutData: class
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;
		
		public bool HasList_3
			=> List_3 is not null;

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}

		public HSPResultOut_3()
		{
		}

		public HSPResultOut_3(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v));
		}

		public HSPResultOut_3(HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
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
			
			// Each list is copied only when present. For example, a source with only List_3 set
			// gives HasList_3 true and the other two flags false.
			if (result.HasList_3)
				List_3 = result.List_3;
		}

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;

		[HOptionalResult]
		public List<TList3_Item>? GetList_3()
			=> List_3;
	}

	#endregion

	#region HSPResultOutRV_3

	/// <summary>
	/// The RV form of the three-list result.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item>: HSPCommandResultOutRV<TOutData>
		where TOutData: class
	{
		public bool HasList_1
			=> List_1 is not null;
		
		public bool HasList_2
			=> List_2 is not null;
		
		public bool HasList_3
			=> List_3 is not null;

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}

		public HSPResultOutRV_3()
		{
		}

		public HSPResultOutRV_3(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3)
		{
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v));
		}

		public HSPResultOutRV_3(HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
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
		}

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;

		/// <summary>
		/// Returns List_3 as stored, or null when absent. Unlike the ListNN properties of the
		/// N-suffixed classes, it does not throw.
		/// </summary>
		[HOptionalResult]
		public List<TList3_Item>? GetList_3()
			=> List_3;
	}

	#endregion
}
