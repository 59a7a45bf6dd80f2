/*
 * Holds a RetValue-based outcome and three independently typed lists on HSPCommandResultRV. Each
 * list may be null, which HasList_n reports, and ListNN_n returns the same reference on every
 * read. Instances come from HSPResultParameters or from an HSPResultRV_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultRVN_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultRV
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> ListNN_1 => List_1;
        public List<TList1_Item> List_1 { get; }

        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> ListNN_2 => List_2;
        public List<TList2_Item> List_2 { get; }

        public bool HasList_3 => List_3 != null;
        [strict_result]
        public List<TList3_Item> ListNN_3 => List_3;
        public List<TList3_Item> List_3 { get; }

        public HSPResultRVN_3() { }
        /// <summary>
        /// Sets RetValue and the status fields from the parameters, then stores the three lists
        /// without copying.
        /// </summary>
        public HSPResultRVN_3(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
        {
            RetValue = resultParams.ret_value;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// Example: a source with List_3 null gives HasList_3 false and List_3 null here, while
        /// lists 1 and 2 are shared.
        /// </summary>
        public HSPResultRVN_3(HSPResultRV_3<TList1_Item, TList2_Item, TList3_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
        }
    }
}
