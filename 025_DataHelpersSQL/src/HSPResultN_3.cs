/*
 * Holds a Success-based outcome with three independently typed lists, any of which may be null.
 * Each list has a HasList_n flag and a ListNN_n alias; the alias is computed on every read and
 * returns the same reference as List_n. Instances come from HSPResultParameters plus three lists,
 * or by copying an HSPResult_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
    {
        public bool HasList_1 => List_1 != null;
        /// <summary>
        /// ListNN_1 returns List_1 unchanged, so it is null exactly when HasList_1 is false.
        /// </summary>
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

        public HSPResultN_3() { }
        public HSPResultN_3(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
        {
            Success = resultParams.success;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// Reuses the source's list instances; lists absent there are null here.
        /// </summary>
        public HSPResultN_3(HSPResult_3<TList1_Item, TList2_Item, TList3_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
        }
    }
}
