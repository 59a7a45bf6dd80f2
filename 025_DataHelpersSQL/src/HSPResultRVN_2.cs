/*
 * Holds a RetValue-based outcome with two nullable lists directly on HSPCommandResultRV. ListNN_1
 * and ListNN_2 are computed aliases that return List_1 and List_2 on each read, and the type
 * converts from HSPResultRV_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultRVN_2<TList1_Item, TList2_Item> : HSPCommandResultRV
    {
        public bool HasList_1 => List_1 != null;
        /// <summary>
        /// Null whenever HasList_1 is false.
        /// </summary>
        [strict_result]
        public List<TList1_Item> ListNN_1 => List_1;

        public List<TList1_Item> List_1 { get; }

        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> ListNN_2 => List_2;
        public List<TList2_Item> List_2 { get; }

        public HSPResultRVN_2() { }
        /// <summary>
        /// Reads ret_value, state_form, out_message and status from the parameters and stores the
        /// lists as given.
        /// </summary>
        public HSPResultRVN_2(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2)
        {
            RetValue = resultParams.ret_value;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// Shares the source's list instances; absent lists stay null.
        /// </summary>
        public HSPResultRVN_2(HSPResultRV_2<TList1_Item, TList2_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
        }
    }
}
