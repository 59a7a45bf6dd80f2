/*
 * Extends HSPCommandResultOut with four independently typed lists beside the output object. Each
 * list may be null, as HasList_n reports, and GetList_1 to GetList_4 call VerifyAvailable before
 * returning. The type is filled from HSPResultParameters through the base constructor, or
 * converted from an HSPResultOutN_4.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOut_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResultOut<TOutData>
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

        public HSPResultOut_4() { }
        /// <summary>
        /// After the base constructor sets Success, the status fields and Output, the four lists
        /// are stored without copying.
        /// </summary>
        public HSPResultOut_4(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
        }
        /// <summary>
        /// A source holding only lists 1 and 4 gives HasList_1 and HasList_4 true here, with lists
        /// 2 and 3 null.
        /// </summary>
        public HSPResultOut_4(HSPResultOutN_4<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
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

        /// <summary>
        /// Throws _ERROR_.D_FileDiscordant when IsAvailable is false; otherwise returns List_1.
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
