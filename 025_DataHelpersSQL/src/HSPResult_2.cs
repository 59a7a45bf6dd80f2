/*
 * Holds a Success-based outcome with two nullable lists directly on HSPCommandResult. The lists
 * can be read directly, while GetList_1 and GetList_2 first run VerifyAvailable. The type converts
 * from HSPResultN_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResult_2<TList1_Item, TList2_Item> : HSPCommandResult
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> List_1 { get; }
        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> List_2 { get; }

        public HSPResult_2() { }
        /// <summary>
        /// Reads success, state_form, out_message and status from the parameters; the two lists are
        /// stored as passed.
        /// </summary>
        public HSPResult_2(HSPResultParameters resultParams, List<TList1_Item> list_1, List<TList2_Item> list_2)
        {
            Success = resultParams.success;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// IsAvailable is get-only in HSPCommandResult, so this copy does not set it; list
        /// references are shared and absent ones become null.
        /// </summary>
        public HSPResult_2(HSPResultN_2<TList1_Item, TList2_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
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
