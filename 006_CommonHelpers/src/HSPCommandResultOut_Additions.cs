using System.Collections.Generic;

namespace CommonHelpers {
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutN<TOutData,TListItem>:
				HSPCommandResultOutN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		[HOptionalValue] private List<TListItem> _List_;        //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList => _List_!=null;	//Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TListItem> List {			//Get the list
			get {
				// This runs before the field is read, so HasList can be true while this getter
				// still stops at the availability check.
				VerifyAvailable();     //First verify that it is available!
				// A null list comes back as null here. Only ListNN turns it into
				// OutputListUnavailable, which carries no index because there is a single list.
				return _List_;      //Get the list, only if it is "available"
			}
		}
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TListItem> ListNN =>
					List ?? throw HSPResultError.OutputListUnavailable;
		//--------------------------------------------------------------------------------
		public HSPResultOutN() { }

		/// <summary>
		/// The output object and the list are independent: either may be null without the other.
		/// The base takes resultParams and output first, then the list reference is stored without
		/// a copy.
		/// </summary>
		public HSPResultOutN(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				//is NULL for error, or if not avaialble
				[HOptional] List<TListItem> list) : base(resultParams, output) => _List_ = list;
		//Create this class from the passed in one!
		public HSPResultOutN(HSPResultOut<TOutData,TListItem> result):
					base(result) => _List_ = result.GetList();
	}

	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutRVN<TOutData,TListItem>:
				HSPCommandResultOutRVN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		[HOptionalValue] private List<TListItem> _List_;        //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList => _List_!=null;	//Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TListItem> List {			//Get the list
			get {
				// The check comes first here too, so HasList alone does not make List readable.
				VerifyAvailable();     //First verify that it is available!
				// Null passes through unchanged; ListNN is the strict read.
				return _List_;      //Get the list, only if it is "available"
			}
		}
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TListItem> ListNN =>
					List ?? throw HSPResultError.OutputListUnavailable;
		//--------------------------------------------------------------------------------
		public HSPResultOutRVN() { }

		/// <summary>
		/// The output and the list are optional separately. The list is stored by reference after
		/// the base has taken resultParams and output.
		/// </summary>
		public HSPResultOutRVN(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				//is NULL for error, or if not avaialble
				[HOptional] List<TListItem> list) : base(resultParams, output) => _List_ = list;
		//Create this class from the passed in one!
		public HSPResultOutRVN(HSPResultOutRV<TOutData,TListItem> result):
					base(result) => _List_ = result.GetList();
	}

	
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutN_2<TOutData,TList1_Item,TList2_Item>:
				HSPCommandResultOutN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This reads the field directly, with no availability check.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// VerifyAvailable runs before the field is returned, so a set list can still be
		/// unreadable.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		/// <summary>
		/// The availability check runs first. After that, only a null second list raises
		/// OutputListUnavailable_2, and an empty one is returned.
		/// </summary>
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		//--------------------------------------------------------------------------------
		public HSPResultOutN_2() {
		}
		/// <summary>
		/// The output and each list may be null independently of one another. Lists are stored by
		/// reference, and an empty list counts as present.
		/// </summary>
		public HSPResultOutN_2(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2)    //list_2(can be null)
						: base(resultParams, output) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultOutN_2(HSPResultOut_2<TOutData,TList1_Item,TList2_Item> result)
							: base(result) {
			// The base receives the whole result, so the output object and status come from it.
			// Only the lists are read here, each from the GetList_N of the same index.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
		}

		//Return the list, throw error if not available
		private List<TItem> GetList<TItem>(List<TItem> list) {
			//** First verify that it is available!
			VerifyAvailable();
			//** Return the value...
			return list;
		}
	}





	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutRVN_2<TOutData,TList1_Item,TList2_Item>:
				HSPCommandResultOutRVN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// No availability check runs here; this only reports whether the field is non-null.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// The availability check precedes the field read, as in the non-RV form.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		/// <summary>
		/// This throws only for a null second list, once the availability check has passed.
		/// </summary>
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		//--------------------------------------------------------------------------------
		public HSPResultOutRVN_2() {
		}
		/// <summary>
		/// A null output does not force the lists to be null, and the reverse also holds.
		/// </summary>
		public HSPResultOutRVN_2(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2)    //list_2(can be null)
						: base(resultParams, output) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultOutRVN_2(HSPResultOutRV_2<TOutData,TList1_Item,TList2_Item> result)
							: base(result) {
			// The base copies its state from the whole result, and the lists follow in index
			// order.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
		}

		//Return the list, throw error if not available
		private List<TItem> GetList<TItem>(List<TItem> list) {
			//** First verify that it is available!
			VerifyAvailable();
			//** Return the value...
			return list;
		}
	}

	
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>:
				HSPCommandResultOutN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This reads the field alone, without calling VerifyAvailable.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// VerifyAvailable runs on every read, whatever HasList_2 says.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList3_Item> List_3 =>	//Get the list
						this.GetList(_List_3_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		/// <summary>
		/// The indexed error tells which of the three lists was null. An empty list is returned.
		/// </summary>
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		//--------------------------------------------------------------------------------
		public HSPResultOutN_3() {
		}
		/// <summary>
		/// Three optional lists are stored by reference next to an optional output object.
		/// </summary>
		public HSPResultOutN_3(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3)    //list_3(can be null)
						: base(resultParams, output) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultOutN_3(HSPResultOut_3<TOutData,TList1_Item,TList2_Item,TList3_Item> result)
							: base(result) {
			// The base takes the whole result, then each list is read from the accessor of the
			// same index.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
			_List_3_ = result.GetList_3();    //Copy the output list from the result01
		}

		//Return the list, throw error if not available
		private List<TItem> GetList<TItem>(List<TItem> list) {
			//** First verify that it is available!
			VerifyAvailable();
			//** Return the value...
			return list;
		}
	}





	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutRVN_3<TOutData,TList1_Item,TList2_Item,TList3_Item>:
				HSPCommandResultOutRVN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This gives no view of availability, only whether the field is non-null.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// The check comes before the field, so a stored list can still be blocked.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList3_Item> List_3 =>	//Get the list
						this.GetList(_List_3_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		/// <summary>
		/// This throws OutputListUnavailable_3 for null, after the availability check.
		/// </summary>
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		//--------------------------------------------------------------------------------
		public HSPResultOutRVN_3() {
		}
		/// <summary>
		/// The output and the three lists may each be null on their own.
		/// </summary>
		public HSPResultOutRVN_3(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3)    //list_3(can be null)
						: base(resultParams, output) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultOutRVN_3(HSPResultOutRV_3<TOutData,TList1_Item,TList2_Item,TList3_Item> result)
							: base(result) {
			// The lists are read in index order after the base has taken the whole result.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
			_List_3_ = result.GetList_3();    //Copy the output list from the result01
		}

		//Return the list, throw error if not available
		private List<TItem> GetList<TItem>(List<TItem> list) {
			//** First verify that it is available!
			VerifyAvailable();
			//** Return the value...
			return list;
		}
	}
	
	
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultOutN_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item>:
				HSPCommandResultOutN<TOutData>
						where TOutData:class {
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		private readonly List<TList4_Item> _List_4_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This reads the field directly and skips the availability check.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		public bool HasList_4 => _List_4_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// VerifyAvailable runs before the field is returned, even when HasList_2 is true.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList3_Item> List_3 =>	//Get the list
						this.GetList(_List_3_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList4_Item> List_4 =>	//Get the list
						this.GetList(_List_4_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		/// <summary>
		/// A null fourth list raises OutputListUnavailable_4 after the availability check; an empty
		/// list does not.
		/// </summary>
		[HStrictResult] public List<TList4_Item> ListNN_4 =>
					List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		//--------------------------------------------------------------------------------
		public HSPResultOutN_4() {
		}
		/// <summary>
		/// Four optional lists sit beside an optional output. Each is stored by reference, and null
		/// means absent.
		/// </summary>
		public HSPResultOutN_4(HSPResultParameters resultParams,
				//is NULL for error, or if not avaialble
				[HOptional] TOutData output,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3,    //list_3(can be null)
				[HOptional] List<TList4_Item > list_4)    //list_4(can be null)
						: base(resultParams, output) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
			_List_4_  =  list_4;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultOutN_4(HSPResultOut_4<TOutData,TList1_Item,TList2_Item,TList3_Item,TList4_Item> result)
							: base(result) {
			// The base takes the whole result, then lists one to four are read from the accessors
			// of matching index.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
			_List_3_ = result.GetList_3();    //Copy the output list from the result01
			_List_4_ = result.GetList_4();    //Copy the output list from the result01
		}

		//Return the list, throw error if not available
		private List<TItem> GetList<TItem>(List<TItem> list) {
			//** First verify that it is available!
			VerifyAvailable();
			//** Return the value...
			return list;
		}
	}
}//eof:namespace
