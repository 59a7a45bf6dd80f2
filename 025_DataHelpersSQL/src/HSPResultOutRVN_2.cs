/*
 * Holds a RetValue-based outcome with one output object and two nullable lists over
 * HSPCommandResultOutRVN. ListNN_1 and ListNN_2 read through to List_1 and List_2, and the type
 * converts from HSPResultOutRV_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutRVN<TOutData>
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

        public HSPResultOutRVN_2() { }
        /// <summary>
        /// Status, RetValue and output go through the base constructor; only the lists are set
        /// here.
        /// </summary>
        public HSPResultOutRVN_2(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// Copies RetValue rather than a success flag, then shares the output and both lists when
        /// present.
        /// </summary>
        public HSPResultOutRVN_2(HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
        }
    }
}
