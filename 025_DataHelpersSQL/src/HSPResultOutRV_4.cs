/*
 * Extends HSPCommandResultOutRV with four independently typed lists beside the output object. Each
 * list may be null, with HasList_n reporting it, and GetList_1 to GetList_4 call VerifyAvailable
 * before returning. The type is filled from HSPResultParameters through the base constructor, or
 * converted from an HSPResultOutRVN_4.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRV_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOutRV<TOutData>
        where TOutData : class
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
        public bool HasList_4 => List_4 != null;
        [strict_result]
        public List<TList4_Item> List_4 { get; }

        public HSPResultOutRV_4() { }
        /// <summary>
        /// Lists are stored as passed after the base constructor has set RetValue, the status
        /// fields and Output.
        /// </summary>
        public HSPResultOutRV_4(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
        }
        /// <summary>
        /// A source with lists 2 and 3 only ends up with HasList_2 and HasList_3 true here and
        /// lists 1 and 4 null.
        /// </summary>
        public HSPResultOutRV_4(HSPResultOutRVN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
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

        /// <summary>
        /// Unlike reading List_1 directly, this throws _ERROR_.D_FileDiscordant when IsAvailable is
        /// false.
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
        public List<TList3_Item> GetList_3()
        {
            base.VerifyAvailable();
            return List_3;
        }
        /// <summary>
        /// Returns List_4, possibly null, once the check passes.
        /// </summary>
        public List<TList4_Item> GetList_4()
        {
            base.VerifyAvailable();
            return List_4;
        }
    }
}
