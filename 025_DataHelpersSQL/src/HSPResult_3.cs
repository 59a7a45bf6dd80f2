/*
 * Holds a Success-based outcome and three nullable lists on HSPCommandResult. Each list has a
 * HasList_n flag, and GetList_1 to GetList_3 return the lists only after VerifyAvailable passes.
 * Instances come from HSPResultParameters or from an HSPResultN_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResult_3<TList1_Item, TList2_Item, TList3_Item> : HSPCommandResult
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> List_1 { get; }
        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> List_2 { get; }
        public bool HasList_3 => List_3 != null;
        [strict_result]
        public List<TList3_Item> List_3 { get; }

        public HSPResult_3() { }
        /// <summary>
        /// Copies success, state_form, out_message and status from the parameters, then stores each
        /// list as given, null allowed.
        /// </summary>
        public HSPResult_3(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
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
        /// A source holding only List_1 and List_3 yields HasList_2 false and List_2 null here,
        /// with the other two lists shared.
        /// </summary>
        public HSPResult_3(HSPResultN_3<TList1_Item, TList2_Item, TList3_Item> result)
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
        /// <summary>
        /// Returns List_3, possibly null, after the availability check; reading List_3 directly
        /// skips that check.
        /// </summary>
        public List<TList3_Item> GetList_3()
        {
            base.VerifyAvailable();
            return List_3;
        }
    }
}
