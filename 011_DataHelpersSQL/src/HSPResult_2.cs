/*
 * Holds two typed lists on top of HSPCommandResult, with no separate output object. HasList_N
 * tests a field directly, GetList_N calls the inherited VerifyAvailable before returning the
 * possibly null field, and List_N throws OutputListUnavailable_N in place of null.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResult_2<TList1_Item, TList2_Item> : HSPCommandResult
    {
        private readonly List<TList1_Item> _list_1;
        private readonly List<TList2_Item> _list_2;

        public bool HasList_1 => _list_1 != null;
        public bool HasList_2 => _list_2 != null;

        [strict_result]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        [strict_result]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        public HSPResult_2()
        {
        }

        public HSPResult_2(
            HSPResultParameters resultParams,
            List<TList1_Item> list_1,
            List<TList2_Item> list_2)
            : base(resultParams)
        {
            _list_1 = list_1;
            _list_2 = list_2;
        }

        /// <summary>
        /// Rebuilds the base part from the result's Success, Status and OutMessage rather than
        /// passing the result itself.
        /// </summary>
        public HSPResult_2(HSPResultN_2<TList1_Item, TList2_Item> result)
            : base(result.Success, result.Status, result.OutMessage)
        {
            _list_1 = result.List_1;
            _list_2 = result.List_2;
        }


        public List<TList1_Item> GetList_1()
        {
            VerifyAvailable();
            return _list_1;
        }

        /// <summary>
        /// Null here means list 2 was never supplied.
        /// </summary>
        public List<TList2_Item> GetList_2()
        {
            VerifyAvailable();
            return _list_2;
        }
    }
}
