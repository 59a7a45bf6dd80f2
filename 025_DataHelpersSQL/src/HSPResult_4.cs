/*
 * Holds four typed lists next to the base command result parameters, in two parallel classes that
 * differ only in their base class. Each list is set once in a constructor, either directly or by
 * taking the Result and RSet_1 to RSet_4 values of a matching N-shaped result in order. The lists
 * are then read through the List properties, the GetList methods or the HasList checks.
 */
using bratalio;
using System.Collections.Generic;

namespace DataHelpers.SQL {
    [h_db_orm_type]
    public class HSPResult_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResult {

        /// <summary>
        /// True only for a non-null list with at least one item, so a list with zero items and a
        /// null list both give false, while a list with one item gives true; the other HasList
        /// checks follow the same rule.
        /// </summary>
        public bool HasList_1 { get {
            return (List_1 != null && List_1.Count > 0);
        } }

        public bool HasList_2 { get {
            return (List_2 != null && List_2.Count > 0);
        } }

        public bool HasList_3 { get {
            return (List_3 != null && List_3.Count > 0);
        } }

        public bool HasList_4 { get {
            return (List_4 != null && List_4.Count > 0);
        } }

        // --- Data
        public HSPResult_4()
        { }

        /// <summary>
        /// Stores the given list references as they are, with no copy and no null check, so later
        /// changes made through a caller's list show through List_N and GetList_N.
        /// </summary>
        public HSPResult_4(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams) {
            this.List_1 = list_1;
            this.List_2 = list_2;
            this.List_3 = list_3;
            this.List_4 = list_4;
        }

        /// <summary>
        /// Maps RSet_1 to RSet_4 onto List_1 to List_4 in order; a null result throws
        /// NullReferenceException while the chained arguments are evaluated.
        /// </summary>
        public HSPResult_4(HSPResultN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : this(result.Result, result.RSet_1, result.RSet_2, result.RSet_3, result.RSet_4)
        { }

        /// <summary>
        /// Get-only, so it can be set only in a constructor; it stays null after the parameterless
        /// constructor, which makes HasList_1 false.
        /// </summary>
        [strict_result]
        public List<TList1_Item> List_1 { get; }

        [strict_result]
        public List<TList2_Item> List_2 { get; }

        [strict_result]
        public List<TList3_Item> List_3 { get; }

        [strict_result]
        public List<TList4_Item> List_4 { get; }

        public List<TList1_Item> GetList_1() {
            return List_1;
        }

        public List<TList2_Item> GetList_2() {
            return List_2;
        }

        public List<TList3_Item> GetList_3() {
            return List_3;
        }

        public List<TList4_Item> GetList_4() {
            return List_4;
        }
    }

    [h_db_orm_type]
    public class HSPResultRV_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultRV {

        public bool HasList_1 { get {
            return (List_1 != null && List_1.Count > 0);
        } }

        public bool HasList_2 { get {
            return (List_2 != null && List_2.Count > 0);
        } }

        public bool HasList_3 { get {
            return (List_3 != null && List_3.Count > 0);
        } }

        public bool HasList_4 { get {
            return (List_4 != null && List_4.Count > 0);
        } }

        // --- Data
        public HSPResultRV_4()
        { }

        public HSPResultRV_4(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams) {
            this.List_1 = list_1;
            this.List_2 = list_2;
            this.List_3 = list_3;
            this.List_4 = list_4;
        }

        /// <summary>
        /// Takes the four RSet references from an HSPResultRVN_4 into List_1 to List_4 in that
        /// order.
        /// </summary>
        public HSPResultRV_4(HSPResultRVN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result) : this(result.Result, result.RSet_1, result.RSet_2, result.RSet_3, result.RSet_4)
        { }

        [strict_result]
        public List<TList1_Item> List_1 { get; }

        [strict_result]
        public List<TList2_Item> List_2 { get; }

        [strict_result]
        public List<TList3_Item> List_3 { get; }

        [strict_result]
        public List<TList4_Item> List_4 { get; }

        public List<TList1_Item> GetList_1() {
            return List_1;
        }

        public List<TList2_Item> GetList_2() {
            return List_2;
        }

        public List<TList3_Item> GetList_3() {
            return List_3;
        }

        public List<TList4_Item> GetList_4() {
            return List_4;
        }
    }
}
