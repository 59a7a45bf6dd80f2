/*
 * Holds an output object plus two nullable lists over HSPCommandResultOutN. Each list is reachable
 * as List_n or through ListNN_n, a computed alias returning the same reference, and the type
 * converts from HSPResultOut_2 with matching type arguments.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutN<TOutData>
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

        public HSPResultOutN_2() { }
        /// <summary>
        /// Status fields and output go to the base constructor; this body stores only the two
        /// lists, as given.
        /// </summary>
        public HSPResultOutN_2(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// Sets inherited fields one by one after the parameterless base constructor runs.
        /// </summary>
        public HSPResultOutN_2(HSPResultOut_2<TOutData, TList1_Item, TList2_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;

        }
    }
}
