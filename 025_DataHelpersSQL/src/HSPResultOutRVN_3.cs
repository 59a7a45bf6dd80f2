/*
 * Holds a RetValue-based outcome, an output object and three nullable lists over
 * HSPCommandResultOutRVN. Each ListNN_n property is a computed alias for List_n and carries the
 * [strict_result] attribute, while List_n itself is a plain get-only property. Instances are built
 * from HSPResultParameters or from an HSPResultOutRV_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutRVN<TOutData>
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

        public HSPResultOutRVN_3() { }
        /// <summary>
        /// Lists are stored as passed after the base constructor has run.
        /// </summary>
        public HSPResultOutRVN_3(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// A source list that is null stays null here; any other is the same instance, not a copy.
        /// </summary>
        public HSPResultOutRVN_3(HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
            List_3 = result.HasList_3 ? result.List_3 : null;
        }
    }
}
