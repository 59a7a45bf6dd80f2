/*
 * Generic result holders that attach two to five typed lists to a command result base. The class
 * name's suffix gives the list count, and the base is HSPCommandResult, HSPCommandResultRV,
 * HSPCommandResultOut or HSPCommandResultOutRV; the Out variants also carry a TOutData object that
 * is handed to the base. Lists come in either through the parameter constructor, where any of them
 * may be null, or by taking the references out of a matching N-suffixed result. The fields are
 * readonly, so they cannot change after construction. Reads go through GetList_n, which calls the
 * inherited VerifyAvailable before returning the field; List_n wraps that call and throws on null,
 * while HasList_n looks at the field alone.
 */
using System.Data.Common;

namespace CommonHelpers {
    /// <summary>
    /// Holds a TOutData plus three lists on the HSPCommandResultOutRV base. The class constraint on
    /// TOutData makes it a reference type, so the output argument can be null just like the lists.
    /// </summary>
    [HDbOrmType]
    public class HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutRV<TOutData>
      where TOutData : class
    {
        /// <summary>
        /// Slot 1 of 3. Being readonly, it is assigned only by whichever constructor runs, and it
        /// stays null after the parameterless one.
        /// </summary>
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;

        /// <summary>
        /// Reads the field directly and does not call VerifyAvailable, so it answers even when
        /// GetList_1 would throw. An empty list counts as present and gives true.
        /// </summary>
        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;

        /// <summary>
        /// Strict accessor. GetList_1 runs first, so any exception from VerifyAvailable comes out
        /// before the null test; only a null field produces OutputListUnavailable_1. Example: with
        /// list_1 set to a List holding zero items, this returns that empty list rather than
        /// throwing.
        /// </summary>
        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
      
        /// <summary>
        /// Leaves all three slots null, so every HasList_n is false and every List_n throws its
        /// OutputListUnavailable member, unless VerifyAvailable throws first.
        /// </summary>
        public HSPResultOutRV_3() : base() {}

        /// <summary>
        /// Stores the caller's List references as given, with no copy, so later changes the caller
        /// makes to those objects show through this result. resultParams and output go to the base
        /// constructor before the fields are assigned.
        /// </summary>
        public HSPResultOutRV_3(HSPResultParameters resultParams, [HOptional] TOutData output, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3) : base(resultParams, output) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
        }

        /// <summary>
        /// Conversion from the N-suffixed result. The whole source object goes to the base
        /// constructor, and each slot is filled from the source's List_n member, one independently
        /// of another.
        /// </summary>
        public HSPResultOutRV_3(HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result) : base(result) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
        }

        /// <summary>
        /// Optional accessor: returns null for a slot that was never supplied, so code that can
        /// handle absence calls this instead of List_1 and avoids the exception.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
    }
    
    /// <summary>
    /// Four-list variant on the HSPCommandResultOut base. Its members follow the same slot pattern
    /// as HSPResultOutRV_3 above, with a fourth slot added.
    /// </summary>
    [HDbOrmType]
    public class HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOut<TOutData>
      where TOutData : class
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        /// <summary>
        /// The fourth slot. It has its own HasList_4, List_4 and GetList_4, which follow the same
        /// null rules as the first three.
        /// </summary>
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
      
        /// <summary>
        /// All four slots stay null here, so this instance reports no lists at all.
        /// </summary>
        public HSPResultOut_4() : base() {}

        /// <summary>
        /// Example: the arguments (p, null, a, null, b, null) give HasList_1 true, HasList_2 false,
        /// HasList_3 true and HasList_4 false. GetList_2 then returns null, while List_2 throws
        /// OutputListUnavailable_2.
        /// </summary>
        public HSPResultOut_4(HSPResultParameters resultParams, [HOptional] TOutData output, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4) : base(resultParams, output) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
        }

        /// <summary>
        /// A slot that is null on the source stays null here and keeps its HasList_n false; nothing
        /// replaces it with an empty list.
        /// </summary>
        public HSPResultOut_4(HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : base(result) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        /// <summary>
        /// VerifyAvailable is called on every read rather than once, so its check is made at the
        /// moment of each call.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
    }
    
    /// <summary>
    /// Same four-slot layout as HSPResultOut_4 but built on HSPCommandResultOutRV, and its
    /// conversion constructor takes HSPResultOutRVN_4 instead of HSPResultOutN_4.
    /// </summary>
    [HDbOrmType]
    public class HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutRV<TOutData>
      where TOutData : class
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
      
        /// <summary>
        /// No lists and no output are set here; whatever the base's parameterless constructor does
        /// is the only state.
        /// </summary>
        public HSPResultOutRV_4() : base() {}

        /// <summary>
        /// Arguments are matched to slots by position. If two item types are the same, swapping
        /// those arguments still compiles and only changes which slot holds the data.
        /// </summary>
        public HSPResultOutRV_4(HSPResultParameters resultParams, [HOptional] TOutData output, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4) : base(resultParams, output) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
        }

        /// <summary>
        /// The source goes to the base whole, and the four lists are read from its List_1 to List_4
        /// members in slot order.
        /// </summary>
        public HSPResultOutRV_4(HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : base(result) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        /// <summary>
        /// Returns the raw field after the check, so a null result here means slot 4 was absent,
        /// not that the check failed; a failed check would have thrown.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
    }
    
    /// <summary>
    /// The widest Out variant: five lists on HSPCommandResultOut, each with its own item type
    /// parameter.
    /// </summary>
    [HDbOrmType]
    public class HSPResultOut_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOut<TOutData>
      where TOutData : class
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;
        private readonly System.Collections.Generic.List<TList5_Item> _List_5_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;
        public bool HasList_5 =>  _List_5_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
        /// <summary>
        /// The fifth strict accessor throws OutputListUnavailable_5. Each slot has its own error
        /// member, so the exception shows which list was missing.
        /// </summary>
        [HStrictResult]
        public System.Collections.Generic.List<TList5_Item> List_5 => GetList_5() ?? throw HSPResultError.OutputListUnavailable_5;
      
        public HSPResultOut_5() : base() {}

        /// <summary>
        /// Seven positional arguments: resultParams, output, then list_1 to list_5. Any list may be
        /// null, and only non-null ones make HasList_n true.
        /// </summary>
        public HSPResultOut_5(HSPResultParameters resultParams, [HOptional] TOutData output, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4, [HOptional] System.Collections.Generic.List<TList5_Item> list_5) : base(resultParams, output) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
            _List_5_ = list_5;
        }

        /// <summary>
        /// Copies five references from HSPResultOutN_5. The base receives the source object itself,
        /// not separate values.
        /// </summary>
        public HSPResultOut_5(HSPResultOutN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result) : base(result) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
            _List_5_ = result.List_5;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
        /// <summary>
        /// Same check-then-return order as the other getters; a read through GetList_5 never throws
        /// for a null slot, only List_5 does.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList5_Item> GetList_5() {
            VerifyAvailable();
            return _List_5_;
        }
    }
    
    /// <summary>
    /// Five-list variant on HSPCommandResultOutRV, paired with HSPResultOutRVN_5 for conversion.
    /// </summary>
    [HDbOrmType]
    public class HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutRV<TOutData>
      where TOutData : class
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;
        private readonly System.Collections.Generic.List<TList5_Item> _List_5_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;
        public bool HasList_5 =>  _List_5_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
        [HStrictResult]
        public System.Collections.Generic.List<TList5_Item> List_5 => GetList_5() ?? throw HSPResultError.OutputListUnavailable_5;
      
        /// <summary>
        /// Slots stay null, so all five List_n accessors throw when read.
        /// </summary>
        public HSPResultOutRV_5() : base() {}

        /// <summary>
        /// Only resultParams and output reach the base; the five lists are kept here and never
        /// passed upward.
        /// </summary>
        public HSPResultOutRV_5(HSPResultParameters resultParams, [HOptional] TOutData output, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4, [HOptional] System.Collections.Generic.List<TList5_Item> list_5) : base(resultParams, output) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
            _List_5_ = list_5;
        }

        /// <summary>
        /// Slot n is always filled from the source's List_n, in the same order as the parameter
        /// constructor, so the two construction paths agree.
        /// </summary>
        public HSPResultOutRV_5(HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result) : base(result) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
            _List_5_ = result.List_5;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
        /// <summary>
        /// Ends the getter set for this class. Adding a slot means adding a field, HasList, List
        /// and GetList together so that the three views stay consistent.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList5_Item> GetList_5() {
            VerifyAvailable();
            return _List_5_;
        }
    }
    
    /// <summary>
    /// No TOutData here. It derives from HSPCommandResult and carries only two lists next to
    /// whatever the base holds.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_2<TList1_Item, TList2_Item> : HSPCommandResult
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
      
        /// <summary>
        /// Both slots start null, so HasList_1 and HasList_2 are false.
        /// </summary>
        public HSPResult_2() : base() {}

        /// <summary>
        /// The base receives resultParams alone, since there is no output object in this family.
        /// </summary>
        public HSPResult_2(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
        }

        /// <summary>
        /// Unlike the Out variants, the source is not passed to the base. Success, Status and
        /// OutMessage are read from it and handed over as three separate values, and only those and
        /// the two lists are taken from the source.
        /// </summary>
        public HSPResult_2(HSPResultN_2<TList1_Item, TList2_Item> result) : base(result.Success, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        /// <summary>
        /// Returns null for a missing second list. Callers that need it present use List_2, which
        /// turns that null into OutputListUnavailable_2.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
    }
    
    /// <summary>
    /// Mirrors HSPResult_2 on the HSPCommandResultRV base.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_2<TList1_Item, TList2_Item> : HSPCommandResultRV
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
      
        public HSPResultRV_2() : base() {}

        public HSPResultRV_2(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
        }

        /// <summary>
        /// RetValue takes the first base argument, the position where HSPResult_2 passes Success,
        /// followed by Status and OutMessage from the source.
        /// </summary>
        public HSPResultRV_2(HSPResultRVN_2<TList1_Item, TList2_Item> result) : base(result.RetValue, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        /// <summary>
        /// The check runs before the field is read, so an instance that fails VerifyAvailable
        /// cannot hand out even a non-null list.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
    }
    
    /// <summary>
    /// Three-list form on HSPCommandResult, without an output object.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
      
        public HSPResult_3() : base() {}

        /// <summary>
        /// The three lists are independent: any subset may be null, and each HasList_n reflects
        /// only its own argument.
        /// </summary>
        public HSPResult_3(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
        }

        /// <summary>
        /// Builds the base from Success, Status and OutMessage of the N-suffixed source, then takes
        /// its three lists.
        /// </summary>
        public HSPResult_3(HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> result) : base(result.Success, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        /// <summary>
        /// The last getter for slot 3. A null here is a normal outcome for an omitted list, not an
        /// error.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
    }
    
    /// <summary>
    /// Three-list form on HSPCommandResultRV, converted from HSPResultRVN_3.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultRV
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
      
        public HSPResultRV_3() : base() {}

        /// <summary>
        /// Same positional slot mapping as HSPResult_3; only the base type differs.
        /// </summary>
        public HSPResultRV_3(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
        }

        /// <summary>
        /// RetValue, Status and OutMessage are passed to the base in that order, matching the base
        /// call in HSPResultRV_2.
        /// </summary>
        public HSPResultRV_3(HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item> result) : base(result.RetValue, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
    }
    
    /// <summary>
    /// Four-list form on HSPCommandResult. It is the largest of the non-Out classes that derive
    /// from HSPCommandResult.
    /// </summary>
    [HDbOrmType]
    public class HSPResult_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResult
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
      
        public HSPResult_4() : base() {}

        /// <summary>
        /// Example: passing lists a, b, c and null leaves HasList_4 false. List_4 then throws
        /// OutputListUnavailable_4, while List_1 to List_3 return a, b and c.
        /// </summary>
        public HSPResult_4(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
        }

        /// <summary>
        /// Success, Status and OutMessage go to the base, and the four lists are read from the
        /// source one by one.
        /// </summary>
        public HSPResult_4(HSPResultN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : base(result.Success, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
    }
    
    /// <summary>
    /// Four-list form on HSPCommandResultRV, converted from HSPResultRVN_4.
    /// </summary>
    [HDbOrmType]
    public class HSPResultRV_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultRV
    {
        private readonly System.Collections.Generic.List<TList1_Item> _List_1_;
        private readonly System.Collections.Generic.List<TList2_Item> _List_2_;
        private readonly System.Collections.Generic.List<TList3_Item> _List_3_;
        private readonly System.Collections.Generic.List<TList4_Item> _List_4_;

        public bool HasList_1 =>  _List_1_ != null;
        public bool HasList_2 =>  _List_2_ != null;
        public bool HasList_3 =>  _List_3_ != null;
        public bool HasList_4 =>  _List_4_ != null;

        [HStrictResult]
        public System.Collections.Generic.List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;
        [HStrictResult]
        public System.Collections.Generic.List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;
        [HStrictResult]
        public System.Collections.Generic.List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;
        [HStrictResult]
        public System.Collections.Generic.List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;
      
        /// <summary>
        /// Parameterless path: no lists, so each strict accessor throws its OutputListUnavailable
        /// member.
        /// </summary>
        public HSPResultRV_4() : base() {}

        public HSPResultRV_4(HSPResultParameters resultParams, [HOptional] System.Collections.Generic.List<TList1_Item> list_1, [HOptional] System.Collections.Generic.List<TList2_Item> list_2, [HOptional] System.Collections.Generic.List<TList3_Item> list_3, [HOptional] System.Collections.Generic.List<TList4_Item> list_4) : base(resultParams) {
            _List_1_ = list_1;
            _List_2_ = list_2;
            _List_3_ = list_3;
            _List_4_ = list_4;
        }

        /// <summary>
        /// RetValue takes the place of Success in the base call, the same pattern as the other RV
        /// classes.
        /// </summary>
        public HSPResultRV_4(HSPResultRVN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : base(result.RetValue, result.Status, result.OutMessage) {
            _List_1_ = result.List_1;
            _List_2_ = result.List_2;
            _List_3_ = result.List_3;
            _List_4_ = result.List_4;
        }

        [HOptionalResult]
        public System.Collections.Generic.List<TList1_Item> GetList_1() {
            VerifyAvailable();
            return _List_1_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList2_Item> GetList_2() {
            VerifyAvailable();
            return _List_2_;
        }
        [HOptionalResult]
        public System.Collections.Generic.List<TList3_Item> GetList_3() {
            VerifyAvailable();
            return _List_3_;
        }
        /// <summary>
        /// Returns slot 4 after VerifyAvailable; null means it was not supplied, and List_4 is the
        /// throwing form of this call.
        /// </summary>
        [HOptionalResult]
        public System.Collections.Generic.List<TList4_Item> GetList_4() {
            VerifyAvailable();
            return _List_4_;
        }
    }
}
