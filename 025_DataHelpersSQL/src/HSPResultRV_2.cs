/*
 * Holds a RetValue-based outcome with two nullable lists on HSPCommandResultRV. The lists can be
 * read directly, while GetList_1 and GetList_2 first run VerifyAvailable. The type converts from
 * HSPResultRVN_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultRV_2<TList1_Item, TList2_Item> : HSPCommandResultRV
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> List_1 { get; }
        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> List_2 { get; }

        public HSPResultRV_2() { }
        /// <summary>
        /// Reads ret_value, state_form, out_message and status from the parameters; the two lists
        /// are stored as passed.
        /// </summary>
        public HSPResultRV_2(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2)
        {
            RetValue = resultParams.ret_value;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// IsAvailable is get-only in HSPCommandResultRV, so this copy does not set it; list
        /// references are shared.
        /// </summary>
        public HSPResultRV_2(HSPResultRVN_2<TList1_Item, TList2_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
        }

        /// <summary>
        /// Throws when IsAvailable is false, otherwise returns List_1.
        /// </summary>
        public List<TList1_Item> GetList_1()
        {
            base.VerifyAvailable();
            return List_1;
        }
        public List<TList2_Item> GetList_2()
        {
            base.VerifyAvailable();
            return List_2;
        }
    }
}
