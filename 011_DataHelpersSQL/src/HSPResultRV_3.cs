/*
 * Holds three typed lists over HSPCommandResultRV, which owns the return value and status. A
 * constructor sets the lists once; HasList_N reads a field without any other call, GetList_N calls
 * the inherited VerifyAvailable and returns the field, null included, and List_N turns that null
 * into OutputListUnavailable_N.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultRV
    {
        /// <summary>
        /// Each stays null when the parameterless constructor is used.
        /// </summary>
        private readonly List<TList1_Item> _list_1;
        private readonly List<TList2_Item> _list_2;
        private readonly List<TList3_Item> _list_3;

        public bool HasList_1 => _list_1 != null;
        public bool HasList_2 => _list_2 != null;
        public bool HasList_3 => _list_3 != null;

        [strict_result]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        [strict_result]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        /// <summary>
        /// VerifyAvailable runs inside GetList_3 ahead of the null test.
        /// </summary>
        [strict_result]
        public List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;

        public HSPResultRV_3()
        {
        }

        /// <summary>
        /// Stores the caller's references as passed, so the lists are shared with the caller, not
        /// copied.
        /// </summary>
        public HSPResultRV_3(
            HSPResultParameters resultParams,
            List<TList1_Item> list_1,
            List<TList2_Item> list_2,
            List<TList3_Item> list_3)
            : base(resultParams)
        {
            _list_1 = list_1;
            _list_2 = list_2;
            _list_3 = list_3;
        }

        /// <summary>
        /// Feeds RetValue, Status and OutMessage from the result into the base constructor.
        /// </summary>
        public HSPResultRV_3(HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item> result)
            : base(result.RetValue, result.Status, result.OutMessage)
        {
            _list_1 = result.List_1;
            _list_2 = result.List_2;
            _list_3 = result.List_3;
        }


        public List<TList1_Item> GetList_1()
        {
            VerifyAvailable();
            return _list_1;
        }

        public List<TList2_Item> GetList_2()
        {
            VerifyAvailable();
            return _list_2;
        }

        /// <summary>
        /// Returns null when no third list was supplied.
        /// </summary>
        public List<TList3_Item> GetList_3()
        {
            VerifyAvailable();
            return _list_3;
        }
    }
}
