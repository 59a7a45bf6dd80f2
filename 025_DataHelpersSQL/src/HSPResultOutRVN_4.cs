/*
 * Extends HSPCommandResultOutRVN with four independently typed lists beside the output object.
 * Each list may be null, which HasList_n reports, and ListNN_n returns List_n on every read.
 * Values come from HSPResultParameters through the base constructor, or from an HSPResultOutRV_4
 * whose output and list references are reused.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutRVN<TOutData>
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
        
        public HSPResultOutRVN_4() { }
        /// <summary>
        /// The base handles the return value, status fields and output; the four list arguments are
        /// stored in order and may be null.
        /// </summary>
        public HSPResultOutRVN_4(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
        }
        /// <summary>
        /// Example: a source holding lists 1 and 4 only yields HasList_1 and HasList_4 true here,
        /// with lists 2 and 3 null.
        /// </summary>
        public HSPResultOutRVN_4(HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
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
        }
    }
}
