/*
 * Holds an output object and three nullable lists over HSPCommandResultOutN. ListNN_1 to ListNN_3
 * return List_1 to List_3 on each read, and HasList_n tells whether each list is set. Instances
 * come from HSPResultParameters with output and lists, or from an HSPResultOut_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutN<TOutData>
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

        public HSPResultOutN_3() { }
        /// <summary>
        /// The base constructor takes resultParams and output first; the lists are then stored
        /// without copying.
        /// </summary>
        public HSPResultOutN_3(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// Example: a source whose List_2 is null gives HasList_2 false and List_2 null here, while
        /// its List_1 instance is shared as is.
        /// </summary>
        public HSPResultOutN_3(HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
        }
    }
}
