/*
 * Holds an output object and three nullable lists on the RetValue-based HSPCommandResultOutRV.
 * Each list has a HasList_n flag, and GetList_1 to GetList_3 return the lists only after
 * VerifyAvailable passes. Instances come from HSPResultParameters or from an HSPResultOutRVN_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRV_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOutRV<TOutData>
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

        public HSPResultOutRV_3() { }
        /// <summary>
        /// After the base constructor applies resultParams and output, the lists are stored as
        /// passed, null allowed.
        /// </summary>
        public HSPResultOutRV_3(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// IsAvailable is get-only in HSPCommandResultRV, so this copy does not set it; the output
        /// and list references come across unchanged.
        /// </summary>
        public HSPResultOutRV_3(HSPResultOutRVN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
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

        /// <summary>
        /// Uses the same check-then-return pattern as the other list getters.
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
    }
}
