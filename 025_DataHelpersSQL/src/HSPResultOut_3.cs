/*
 * Holds an output object and three nullable lists on the Success-based HSPCommandResultOut. Each
 * list has a HasList_n flag, and GetList_1 to GetList_3 return the lists only after
 * VerifyAvailable passes. Instances come from HSPResultParameters or from an HSPResultOutN_3.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOut_3<TOutData, TList1_Item, TList2_Item, TList3_Item> : HSPCommandResultOut<TOutData>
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

        public HSPResultOut_3() { }
        /// <summary>
        /// Lists are stored as passed once the base constructor has applied resultParams and
        /// output.
        /// </summary>
        public HSPResultOut_3(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
        }
        /// <summary>
        /// IsAvailable is get-only in HSPCommandResult, so this copy does not set it; output and
        /// list references come across unchanged.
        /// </summary>
        public HSPResultOut_3(HSPResultOutN_3<TOutData, TList1_Item, TList2_Item, TList3_Item> result)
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

        /// <summary>
        /// Reading List_1 directly skips this check; this getter throws when IsAvailable is false.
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
