/*
 * Result wrappers for stored-procedure calls that carry an output object, or one or two lists, any
 * of which may be null. Each class pairs a base result (HSPCommandResult with a success flag, or
 * HSPCommandResultRV with an int return value) with readonly fields set only in constructors. Has
 * properties test the field directly; Output and List properties run the base VerifyAvailable
 * check before returning the field; NN properties also throw an HSPResultError value when the
 * field is null. Each class can also be built from a counterpart result type, taking its status
 * values and its GetOutput or GetList results.
 */
using System.Collections.Generic;

namespace CommonHelpers
{
	[HDbOrmType]
	public class HSPCommandResultOutN<TOutData> : HSPCommandResult where TOutData : class
	{
		private readonly TOutData _Output_;
		/// <summary>
		/// Tests the field without the VerifyAvailable call that Output makes.
		/// </summary>
		public bool HasOutput => _Output_ != null;

		[HOptionalValue]
		public TOutData Output
		{
			get
			{
				// The check runs before the field is returned, so an exception from it stops the
				// output from being handed out even when one was stored.
				VerifyAvailable();

				return _Output_;
			}
		}

		[HStrictResult]
		public TOutData OutputNN
		{
			get
			{
				// Goes through Output, so the availability check still applies before the null
				// test; a null output then throws HSPResultError.OutputDataUnavailable.
				var output = this.Output;
				if (output == null)
				{
					throw HSPResultError.OutputDataUnavailable;
				}

				return output;
			}
		}

		/// <summary>
		/// Leaves the output null, so HasOutput is false and OutputNN throws.
		/// </summary>
		public HSPCommandResultOutN()
		{ }

		public HSPCommandResultOutN(HSPResultParameters resultParams, [HOptional] TOutData output)
			: base(resultParams)
		{
			_Output_ = output;
		}

		public HSPCommandResultOutN(bool success, System.Guid status, string outMessage, [HOptional] TOutData output)
			: base(success, status, outMessage)
		{
			_Output_ = output;
		}

		/// <summary>
		/// Rebuilds from the non-N result type, taking Success, Status and OutMessage from it and
		/// the output through GetOutput.
		/// </summary>
		public HSPCommandResultOutN(HSPCommandResultOut<TOutData> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_Output_ = result.GetOutput();
		}
	}

	[HDbOrmType]
	public class HSPCommandResultOutRVN<TOutData> : HSPCommandResultRV where TOutData : class
	{
		private readonly TOutData _Output_;
		public bool HasOutput => _Output_ != null;

		[HOptionalValue]
		public TOutData Output
		{
			get
			{
				VerifyAvailable();

				return _Output_;
			}
		}

		[HStrictResult]
		public TOutData OutputNN
		{
			get
			{
				var output = this.Output;
				if (output == null)
				{
					throw HSPResultError.OutputDataUnavailable;
				}

				return output;
			}
		}

		public HSPCommandResultOutRVN()
		{ }

		public HSPCommandResultOutRVN(HSPResultParameters resultParams, [HOptional] TOutData output)
			: base(resultParams)
		{
			_Output_ = output;
		}

		public HSPCommandResultOutRVN(int retValue, System.Guid status, string outMessage, [HOptional] TOutData output)
			: base(retValue, status, outMessage)
		{
			_Output_ = output;
		}

		/// <summary>
		/// Passes RetValue instead of Success to the base; otherwise it matches the
		/// HSPCommandResultOutN copy constructor.
		/// </summary>
		public HSPCommandResultOutRVN(HSPCommandResultOutRV<TOutData> result)
			: base(result.RetValue, result.Status, result.OutMessage)
		{
			_Output_ = result.GetOutput();
		}
	}


	[HDbOrmType]
	public class HSPResultN<TListItem> : HSPCommandResult
	{
		private readonly List<TListItem> _List_;
		public bool HasList => _List_ != null;

		[HOptionalValue]
		public List<TListItem> List
		{
			get
			{
				VerifyAvailable();

				return _List_;
			}
		}

		/// <summary>
		/// Null-coalescing throw: a null list from List raises
		/// HSPResultError.OutputListUnavailable.
		/// </summary>
		[HStrictResult]
		public List<TListItem> ListNN => this.List ?? throw HSPResultError.OutputListUnavailable;

		public HSPResultN()
		{ }

		public HSPResultN(HSPResultParameters resultParams, [HOptional] List<TListItem> list)
			: base(resultParams)
		{
			_List_ = list;
		}

		public HSPResultN(HSPResult<TListItem> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_List_ = result.GetList();
		}
	}

	[HDbOrmType]
	public class HSPResultRVN<TListItem> : HSPCommandResultRV
	{
		private readonly List<TListItem> _List_;
		public bool HasList => _List_ != null;

		[HOptionalValue]
		public List<TListItem> List
		{
			get
			{
				VerifyAvailable();

				return _List_;
			}
		}

		[HStrictResult]
		public List<TListItem> ListNN => this.List ?? throw HSPResultError.OutputListUnavailable;

		public HSPResultRVN()
		{ }

		public HSPResultRVN(HSPResultParameters resultParams, [HOptional] List<TListItem> list)
			: base(resultParams)
		{
			_List_ = list;
		}

		public HSPResultRVN(HSPResultRV<TListItem> result)
			: base(result.RetValue, result.Status, result.OutMessage)
		{
			_List_ = result.GetList();
		}
	}

	/// <summary>
	/// Two-list form; each list has its own Has, List and NN properties and its own error value, so
	/// the two can be present or absent independently.
	/// </summary>
	[HDbOrmType]
	public class HSPResultN_2<TList1_Item, TList2_Item> : HSPCommandResult
	{
		private readonly List<TList1_Item> _List_1_;
		private readonly List<TList2_Item> _List_2_;

		public bool HasList_1 => _List_1_ != null;
		public bool HasList_2 => _List_2_ != null;

		[HOptionalValue]
		public List<TList1_Item> List_1 => this.GetList(_List_1_);

		[HOptionalValue]
		public List<TList2_Item> List_2 => this.GetList(_List_2_);


		[HStrictResult]
		public List<TList1_Item> ListNN_1 => this.List_1 ?? throw HSPResultError.OutputListUnavailable_1;

		[HStrictResult]
		public List<TList2_Item> ListNN_2 => this.List_2 ?? throw HSPResultError.OutputListUnavailable_2;


		public HSPResultN_2()
		{ }

		public HSPResultN_2(HSPResultParameters resultParams, [HOptional] List<TList1_Item> list_1, [HOptional] List<TList2_Item> list_2)
			: base(resultParams)
		{
			_List_1_ = list_1;
			_List_2_ = list_2;
		}

		public HSPResultN_2(HSPResult_2<TList1_Item, TList2_Item> result)
			: base(result.Success, result.Status, result.OutMessage)
		{
			_List_1_ = result.GetList_1();
			_List_2_ = result.GetList_2();
		}

		/// <summary>
		/// Shared getter for both lists: it runs VerifyAvailable and returns whichever field was
		/// passed, so List_1 and List_2 go through one check.
		/// </summary>
		private List<TItem> GetList<TItem>(List<TItem> list)
		{
			this.VerifyAvailable();

			return list;
		}
	}

	[HDbOrmType]
	public class HSPResultRVN_2<TList1_Item, TList2_Item> : HSPCommandResultRV
	{
		private readonly List<TList1_Item> _List_1_;
		private readonly List<TList2_Item> _List_2_;

		public bool HasList_1 => _List_1_ != null;
		public bool HasList_2 => _List_2_ != null;

		[HOptionalValue]
		public List<TList1_Item> List_1 => this.GetList(_List_1_);

		[HOptionalValue]
		public List<TList2_Item> List_2 => this.GetList(_List_2_);


		[HStrictResult]
		public List<TList1_Item> ListNN_1 => this.List_1 ?? throw HSPResultError.OutputListUnavailable_1;

		[HStrictResult]
		public List<TList2_Item> ListNN_2 => this.List_2 ?? throw HSPResultError.OutputListUnavailable_2;


		public HSPResultRVN_2()
		{ }

		public HSPResultRVN_2(HSPResultParameters resultParams, [HOptional] List<TList1_Item> list_1, [HOptional] List<TList2_Item> list_2)
			: base(resultParams)
		{
			_List_1_ = list_1;
			_List_2_ = list_2;
		}

		public HSPResultRVN_2(HSPResultRV_2<TList1_Item, TList2_Item> result)
			: base(result.RetValue, result.Status, result.OutMessage)
		{
			_List_1_ = result.GetList_1();
			_List_2_ = result.GetList_2();
		}

		/// <summary>
		/// Same getter as in HSPResultN_2, for the return-value variant.
		/// </summary>
		private List<TItem> GetList<TItem>(List<TItem> list)
		{
			this.VerifyAvailable();

			return list;
		}
	}
}
