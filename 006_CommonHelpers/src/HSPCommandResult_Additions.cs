using System.Collections.Generic;

namespace CommonHelpers {
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>:
		HSPCommandResult
	{
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		private readonly List<TList4_Item> _List_4_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// HasList_N reads the field directly and never calls VerifyAvailable. It can therefore be
		/// asked before the result passes that check, unlike List_N and ListNN_N.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		public bool HasList_4 => _List_4_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// List_2 goes through GetList, so VerifyAvailable runs on every read, even when HasList_2
		/// is true. If that check passes and the list is null, null is returned rather than an
		/// error.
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
		/// <summary>
		/// This reads through List_2, so the availability check runs before the null test. Only a
		/// null list raises OutputListUnavailable_2, whose index tells the caller which list was
		/// missing. An empty list is returned normally.
		/// </summary>
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[HStrictResult] public List<TList4_Item> ListNN_4 =>
					List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		//--------------------------------------------------------------------------------
		public HSPResultN_4() {
		}
		/// <summary>
		/// Any of the four lists may be null and is stored as given. A null list reads as absent,
		/// while an empty list counts as present. The parameterless constructor leaves all four
		/// null, so every HasList_N is false.
		/// </summary>
		public HSPResultN_4(HSPResultParameters resultParams,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3,    //list_3(can be null)
				[HOptional] List<TList4_Item > list_4)    //list_4(can be null)
						: base(resultParams) {
			// Only the reference is stored, so later changes the caller makes to this list show
			// through List_1.
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
			_List_4_  =  list_4;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultN_4(HSPResult_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item> result)
							: base(result.Success, result.Status, result.OutMessage) {
			// The base part is built from Success, Status and OutMessage of the same result before
			// this body runs. Each list then comes from the GetList_N of the same index, so
			// positions follow the type-parameter order.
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
	
	
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultRVN_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item>:
		HSPCommandResultRV
	{
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		private readonly List<TList4_Item> _List_4_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This reads the field without the availability check.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		public bool HasList_4 => _List_4_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// The order is the same here: VerifyAvailable first, then the field, so a list that is set
		/// can still fail to be read.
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
		/// <summary>
		/// A null second list throws OutputListUnavailable_2, but only after the availability check
		/// has passed.
		/// </summary>
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[HStrictResult] public List<TList4_Item> ListNN_4 =>
					List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		//--------------------------------------------------------------------------------
		public HSPResultRVN_4() {
		}
		/// <summary>
		/// Lists are optional and stored by reference. A null list is absent and an empty one is
		/// present.
		/// </summary>
		public HSPResultRVN_4(HSPResultParameters resultParams,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3,    //list_3(can be null)
				[HOptional] List<TList4_Item > list_4)    //list_4(can be null)
						: base(resultParams) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
			_List_4_  =  list_4;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultRVN_4(HSPResultRV_4<TList1_Item,TList2_Item,TList3_Item,TList4_Item> result)
							: base(result.RetValue, result.Status, result.OutMessage) {
			// RetValue is passed where the non-RV form passes Success. Status and OutMessage come
			// over as in that form, and the lists follow in index order.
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
	
	
	// ***********************************************************************
	[HDbOrmType]
	public class HSPResultN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>:
		HSPCommandResult
	{
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		private readonly List<TList4_Item> _List_4_;   //List with the output
		private readonly List<TList5_Item> _List_5_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// No availability check runs here; this only says whether the field is non-null.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		public bool HasList_4 => _List_4_!=null;  //Indicates whether list is available or not
		public bool HasList_5 => _List_5_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// Each of the five getters runs VerifyAvailable before handing out its field.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList3_Item> List_3 =>	//Get the list
						this.GetList(_List_3_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList4_Item> List_4 =>	//Get the list
						this.GetList(_List_4_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList5_Item> List_5 =>	//Get the list
						this.GetList(_List_5_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[HStrictResult] public List<TList4_Item> ListNN_4 =>
					List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		/// <summary>
		/// The fifth list has its own error, OutputListUnavailable_5, so a strict read names which
		/// list was null.
		/// </summary>
		[HStrictResult] public List<TList5_Item> ListNN_5 =>
					List_5 ?? throw HSPResultError.OutputListUnavailable_5;
		//--------------------------------------------------------------------------------
		public HSPResultN_5() {
		}
		/// <summary>
		/// There are five optional lists, each stored by reference. Null means absent and empty
		/// means present.
		/// </summary>
		public HSPResultN_5(HSPResultParameters resultParams,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3,    //list_3(can be null)
				[HOptional] List<TList4_Item > list_4,    //list_4(can be null)
				[HOptional] List<TList5_Item > list_5)    //list_5(can be null)
						: base(resultParams) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
			_List_4_  =  list_4;           //Set the output List
			_List_5_  =  list_5;           //Set the output List
		}
		//----------
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultN_5(HSPResult_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item> result)
							: base(result.Success, result.Status, result.OutMessage) {
			// The base is built from Success, Status and OutMessage, then the lists are read by
			// matching index, one to five.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
			_List_3_ = result.GetList_3();    //Copy the output list from the result01
			_List_4_ = result.GetList_4();    //Copy the output list from the result01
			_List_5_ = result.GetList_5();    //Copy the output list from the result01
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
	public class HSPResultRVN_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item>:
		HSPCommandResultRV
	{
		//---------- List to return as part of the result
		//--- OUT parameters "should"(?) be nullable
		private readonly List<TList1_Item> _List_1_;   //List with the output
		private readonly List<TList2_Item> _List_2_;   //List with the output
		private readonly List<TList3_Item> _List_3_;   //List with the output
		private readonly List<TList4_Item> _List_4_;   //List with the output
		private readonly List<TList5_Item> _List_5_;   //List with the output
		//--- Property indicating whether list is set or not
		public bool HasList_1 => _List_1_!=null;  //Indicates whether list is available or not
		/// <summary>
		/// This is true for an empty list; only null makes it false.
		/// </summary>
		public bool HasList_2 => _List_2_!=null;  //Indicates whether list is available or not
		public bool HasList_3 => _List_3_!=null;  //Indicates whether list is available or not
		public bool HasList_4 => _List_4_!=null;  //Indicates whether list is available or not
		public bool HasList_5 => _List_5_!=null;  //Indicates whether list is available or not
		//--- Property to get the list value (can be null)
		[HOptionalValue] public List<TList1_Item> List_1 =>	//Get the list
						this.GetList(_List_1_);         //Get the list, only if it is "available"
		/// <summary>
		/// VerifyAvailable runs before the field is returned, as in every getter of this class.
		/// </summary>
		[HOptionalValue] public List<TList2_Item> List_2 =>	//Get the list
						this.GetList(_List_2_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList3_Item> List_3 =>	//Get the list
						this.GetList(_List_3_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList4_Item> List_4 =>	//Get the list
						this.GetList(_List_4_);         //Get the list, only if it is "available"
		[HOptionalValue] public List<TList5_Item> List_5 =>	//Get the list
						this.GetList(_List_5_);         //Get the list, only if it is "available"
		//--- Property to get the list value as non-null: Throws error if value(out-param) is null!!!
		[HStrictResult] public List<TList1_Item> ListNN_1 =>
					List_1 ?? throw HSPResultError.OutputListUnavailable_1;
		[HStrictResult] public List<TList2_Item> ListNN_2 =>
					List_2 ?? throw HSPResultError.OutputListUnavailable_2;
		[HStrictResult] public List<TList3_Item> ListNN_3 =>
					List_3 ?? throw HSPResultError.OutputListUnavailable_3;
		[HStrictResult] public List<TList4_Item> ListNN_4 =>
					List_4 ?? throw HSPResultError.OutputListUnavailable_4;
		/// <summary>
		/// This throws only for a null fifth list, after the availability check.
		/// </summary>
		[HStrictResult] public List<TList5_Item> ListNN_5 =>
					List_5 ?? throw HSPResultError.OutputListUnavailable_5;
		//--------------------------------------------------------------------------------
		public HSPResultRVN_5() {
		}
		/// <summary>
		/// All five lists may be null independently of the RetValue carried in resultParams.
		/// </summary>
		public HSPResultRVN_5(HSPResultParameters resultParams,
				[HOptional] List<TList1_Item > list_1,    //list_1(can be null)
				[HOptional] List<TList2_Item > list_2,    //list_2(can be null)
				[HOptional] List<TList3_Item > list_3,    //list_3(can be null)
				[HOptional] List<TList4_Item > list_4,    //list_4(can be null)
				[HOptional] List<TList5_Item > list_5)    //list_5(can be null)
						: base(resultParams) {
			_List_1_  =  list_1;           //Set the output List
			_List_2_  =  list_2;           //Set the output List
			_List_3_  =  list_3;           //Set the output List
			_List_4_  =  list_4;           //Set the output List
			_List_5_  =  list_5;           //Set the output List
		}
		//Create this class from the passed in one!
		//This is used when the base function is called directly (to have uniform lists in the derived classes)
		public HSPResultRVN_5(HSPResultRV_5<TList1_Item,TList2_Item,TList3_Item,TList4_Item,TList5_Item> result)
							: base(result.RetValue, result.Status, result.OutMessage) {
			// The base takes RetValue, Status and OutMessage first, then the lists are read in
			// index order.
			_List_1_ = result.GetList_1();    //Copy the output list from the result01
			_List_2_ = result.GetList_2();    //Copy the output list from the result01
			_List_3_ = result.GetList_3();    //Copy the output list from the result01
			_List_4_ = result.GetList_4();    //Copy the output list from the result01
			_List_5_ = result.GetList_5();    //Copy the output list from the result01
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
