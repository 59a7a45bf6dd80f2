/*
 * Holds an output object and five independently typed lists on HSPCommandResultOutRVN, the largest
 * of the RetValue-based output-plus-lists forms. Each list has a HasList_n flag and a computed
 * ListNN_n alias returning the same reference, so the alias is null when the flag is false.
 * Instances come from HSPResultParameters with output and five lists, or from an HSPResultOutRV_5
 * with matching type arguments.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutRVN<TOutData>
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

        public bool HasList_5 => List_5 != null;
        [strict_result]
        public List<TList5_Item> ListNN_5 => List_5;
        /// <summary>
        /// List_5 is get-only, so only constructors of this class can set it.
        /// </summary>
        public List<TList5_Item> List_5 { get; }

        public HSPResultOutRVN_5() { }
        /// <summary>
        /// The base constructor applies resultParams and output; the five lists are then stored
        /// without copying.
        /// </summary>
        public HSPResultOutRVN_5(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4, List<TList5_Item> list_5)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
            List_5 = list_5;
        }
        /// <summary>
        /// Copies RetValue, StateForm, Status and OutMessage, then Output and each list from the
        /// source; absent ones become null while present ones are shared instances.
        /// </summary>
        public HSPResultOutRVN_5(HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
            List_4 = result.HasList_4 ? result.List_4 : null;
            List_5 = result.HasList_5 ? result.List_5 : null;
        }
    }
}
