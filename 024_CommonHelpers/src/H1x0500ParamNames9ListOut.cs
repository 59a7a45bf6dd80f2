/*
 * Holds the result of a call that yields one output object plus four or five typed lists, in a
 * plain form and an RV form that also carries an integer RetValue. Each class can be built three
 * ways. The parameterless constructor leaves it unavailable. The value constructor routes the
 * output and lists through TryTransferCtorArgs. The conversion constructor copies from the
 * matching N-suffixed class. The N-suffixed classes convert back the same way, so a result can go
 * from one form to the other and back. Readers check the Has flags or call the Get methods, which
 * return null for a missing list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
	#region HSPResultOut_4

	/// <summary>
	/// Four lists sit beside the Output inherited from HSPCommandResultOut. TOutData is limited to
	/// classes so that TOutData? is a nullable reference, which lets HasOutput test Output for
	/// null.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item>: HSPCommandResultOut<TOutData>
		where TOutData: class
	{
		/// <summary>
		/// Worked out from List_1 on every read instead of being stored, so it cannot fall out of
		/// step with the list. The other three flags follow the same rule for their own lists.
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
		/// The setter is protected, so outside code can read the list and change its items but
		/// cannot replace it or set it to null. Only constructors and derived classes can do that.
		/// </summary>
		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}
		
		[HStrictResult]
		public List<TList4_Item>? List_4 {get; protected set;}

		/// <summary>
		/// This constructor sets nothing. StateForm keeps its NotAvailable default, so IsAvailable
		/// is false and VerifyAvailable throws, and every list stays null.
		/// </summary>
		public HSPResultOut_4()
		{
		}

		public HSPResultOut_4(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4)
		{
			// Each TransferDestination pairs an incoming value with a lambda that writes the
			// matching property. The lambdas are written inside this class, which is what gives
			// them access to the protected setters. This call is the only statement in the
			// constructor, so any property set here is set through those lambdas.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v));
		}

		public HSPResultOut_4(HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
		{
			// The argument is checked before any of its members are read, so a null argument fails
			// with ArgumentNullException naming result, not with a NullReferenceException.
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			// State, status and message are copied whether or not any data is present, so the
			// converted result has the same IsAvailable and error text as the source.
			StateForm = result.StateForm;
			Status = result.Status;
			OutMessage = result.OutMessage;

			if (result.HasOutput)
				Output = result.Output;
			
			// Lists are assigned by reference, so both objects share the same List instance and a
			// change made through one is seen through the other. A null source list is skipped and
			// the target keeps its default null. For example, a source with List_1 set and List_3
			// null gives HasList_1 true and HasList_3 false here as well.
			if (result.HasList_1)
				List_1 = result.List_1;
			
			if (result.HasList_2)
				List_2 = result.List_2;
			
			if (result.HasList_3)
				List_3 = result.List_3;
			
			if (result.HasList_4)
				List_4 = result.List_4;
		}

		/// <summary>
		/// Returns the same reference as List_1. It yields null when the list is absent and never
		/// throws, unlike the ListNN properties of the N-suffixed classes.
		/// </summary>
		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;

		[HOptionalResult]
		public List<TList3_Item>? GetList_3()
			=> List_3;

		[HOptionalResult]
		public List<TList4_Item>? GetList_4()
			=> List_4;
	}

	#endregion

	#region HSPResultOutRV_4

	/// <summary>
	/// The same four lists, built on HSPCommandResultOutRV, so the object also exposes the RetValue
	/// defined in HSPCommandResultRV.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item>: HSPCommandResultOutRV<TOutData>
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

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}
		
		[HStrictResult]
		public List<TList4_Item>? List_4 {get; protected set;}

		public HSPResultOutRV_4()
		{
		}

		public HSPResultOutRV_4(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4)
		{
			// The arguments match the plain variant exactly. Any RetValue comes only through
			// whatever TryTransferCtorArgs takes from resultParams, since this constructor assigns
			// RetValue nowhere itself.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v));
		}

		public HSPResultOutRV_4(HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// Only RV conversions copy RetValue. The plain classes have no such property, and a
			// parameterless RV instance keeps its default of 0.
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

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;

		[HOptionalResult]
		public List<TList3_Item>? GetList_3()
			=> List_3;

		[HOptionalResult]
		public List<TList4_Item>? GetList_4()
			=> List_4;
	}

	#endregion

	#region HSPResultOut_5

	/// <summary>
	/// Adds a fifth list, typed by TList5_Item, with its own flag, property and getter. It follows
	/// the same rules as the four-list class.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOut_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>: HSPCommandResultOut<TOutData>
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

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}
		
		[HStrictResult]
		public List<TList4_Item>? List_4 {get; protected set;}
		
		[HStrictResult]
		public List<TList5_Item>? List_5 {get; protected set;}

		public HSPResultOut_5()
		{
		}

		public HSPResultOut_5(HSPResultParameters resultParams,
			[HOptional] TOutData? output,
			[HOptional] List<TList1_Item>? list_1,
			[HOptional] List<TList2_Item>? list_2,
			[HOptional] List<TList3_Item>? list_3,
			[HOptional] List<TList4_Item>? list_4,
			[HOptional] List<TList5_Item>? list_5)
		{
			// Passes six destinations: the output first, then the lists in parameter order. Every
			// construction path in these files passes outMessageIsError as true.
			TryTransferCtorArgs(this, outMessageIsError: true, resultParams,
				new TransferDestination<TOutData?>(output, v => Output = v),
				new TransferDestination<List<TList1_Item>?>(list_1, v => List_1 = v),
				new TransferDestination<List<TList2_Item>?>(list_2, v => List_2 = v),
				new TransferDestination<List<TList3_Item>?>(list_3, v => List_3 = v),
				new TransferDestination<List<TList4_Item>?>(list_4, v => List_4 = v),
				new TransferDestination<List<TList5_Item>?>(list_5, v => List_5 = v));
		}

		/// <summary>
		/// Converts from HSPResultOutN_5. Because of the null guard, a missing source throws before
		/// any state is copied.
		/// </summary>
		public HSPResultOut_5(HSPResultOutN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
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
			
			// The fifth list is guarded like the others. If the source has List_5 null, HasList_5
			// is false on both objects after the copy.
			if (result.HasList_5)
				List_5 = result.List_5;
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

		[HOptionalResult]
		public List<TList4_Item>? GetList_4()
			=> List_4;

		[HOptionalResult]
		public List<TList5_Item>? GetList_5()
			=> List_5;
	}

	#endregion

	#region HSPResultOutRV_5

	/// <summary>
	/// The five-list RV form: the lists of HSPResultOut_5 on top of the RetValue-carrying base.
	/// </summary>
	[HDbOrmType]
	public class HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item>: HSPCommandResultOutRV<TOutData>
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

		[HStrictResult]
		public List<TList1_Item>? List_1 {get; protected set;}
		
		[HStrictResult]
		public List<TList2_Item>? List_2 {get; protected set;}
		
		[HStrictResult]
		public List<TList3_Item>? List_3 {get; protected set;}
		
		[HStrictResult]
		public List<TList4_Item>? List_4 {get; protected set;}
		
		[HStrictResult]
		public List<TList5_Item>? List_5 {get; protected set;}

		public HSPResultOutRV_5()
		{
		}

		public HSPResultOutRV_5(HSPResultParameters resultParams,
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

		public HSPResultOutRV_5(HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
		{
			if (result is null)
				throw new ArgumentNullException(nameof(result));

			StateForm = result.StateForm;
			// RetValue is copied next to the shared state fields, so the numeric code survives
			// conversion from the N-suffixed form.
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

		[HOptionalResult]
		public List<TList1_Item>? GetList_1()
			=> List_1;

		[HOptionalResult]
		public List<TList2_Item>? GetList_2()
			=> List_2;

		[HOptionalResult]
		public List<TList3_Item>? GetList_3()
			=> List_3;

		[HOptionalResult]
		public List<TList4_Item>? GetList_4()
			=> List_4;

		/// <summary>
		/// Returns the shared List_5 reference as it is. Callers must handle null themselves.
		/// </summary>
		[HOptionalResult]
		public List<TList5_Item>? GetList_5()
			=> List_5;
	}

	#endregion
}
