/*
 * Holds an output object and five independently typed lists over HSPCommandResultOutN, the largest
 * of the output-plus-lists forms. Every list pairs a HasList_n flag with a ListNN_n alias that
 * returns List_n on each read, so the alias is null whenever the flag is false. Instances come
 * from HSPResultParameters with output and five lists, or from an HSPResultOut_5 with the same
 * type arguments.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutN<TOutData>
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
        public List<TList5_Item> List_5 { get; }

        public HSPResultOutN_5() { }
        /// <summary>
        /// The base constructor handles status and output; the five lists follow in order and need
        /// not be non-null.
        /// </summary>
        public HSPResultOutN_5(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4, List<TList5_Item> list_5)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
            List_5 = list_5;
        }
        /// <summary>
        /// For a source with HasList_3 and HasList_5 true and the rest false, List_3 and List_5
        /// share its instances and the other three are null.
        /// </summary>
        public HSPResultOutN_5(HSPResultOut_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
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
            List_5 = result.HasList_5 ? result.List_5 : null;
        }
    }
}
