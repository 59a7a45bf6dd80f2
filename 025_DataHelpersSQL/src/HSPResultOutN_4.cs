/*
 * Extends HSPCommandResultOutN with four independently typed lists next to the output object. Each
 * list can be null, which HasList_n reports, and ListNN_n is a computed alias of List_n that
 * carries the [strict_result] attribute in place of the list itself. Conversion from
 * HSPResultOut_4 keeps the source's list and output references.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutN<TOutData>
        where TOutData : class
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

        public bool HasList_4 => List_4 != null;
        [strict_result]
        public List<TList4_Item> ListNN_4 => List_4;
        public List<TList4_Item> List_4 { get; }

        public HSPResultOutN_4() { }
        /// <summary>
        /// Lists are stored as passed, so later changes made through the caller's references show
        /// up here.
        /// </summary>
        public HSPResultOutN_4(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
        }
        /// <summary>
        /// Copies Success, StateForm, OutMessage and Status, then each list that the source has;
        /// missing lists and a missing output become null.
        /// </summary>
        public HSPResultOutN_4(HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
            List_4 = result.HasList_4 ? result.List_4 : null;
        }
    }
}
