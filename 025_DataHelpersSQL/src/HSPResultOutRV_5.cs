/*
 * Holds an output object and five independently typed lists on HSPCommandResultOutRV, the largest
 * RetValue-based output-plus-lists form. Each list is nullable and get-only, so only this class's
 * constructors set it, and each has a HasList_n flag. GetList_1 to GetList_5 run VerifyAvailable
 * before returning. Values come from HSPResultParameters or from an HSPResultOutRVN_5.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRV_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> : HSPCommandResultOutRV<TOutData>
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
        public bool HasList_5 => List_5 != null;
        [strict_result]
        public List<TList5_Item> List_5 { get; }

        public HSPResultOutRV_5() { }
        /// <summary>
        /// The base constructor takes resultParams and output first, setting RetValue and the
        /// status fields; the five lists follow in argument order.
        /// </summary>
        public HSPResultOutRV_5(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2, List<TList3_Item> list_3, List<TList4_Item> list_4, List<TList5_Item> list_5)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
            List_3 = list_3;
            List_4 = list_4;
            List_5 = list_5;
        }
        /// <summary>
        /// Shares the source's output and list instances; each list whose HasList_n is false there
        /// is null here, and IsAvailable is not copied because it has no setter.
        /// </summary>
        public HSPResultOutRV_5(HSPResultOutRVN_5<TOutData, TList1_Item, TList2_Item, TList3_Item, TList4_Item, TList5_Item> result)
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
            List_5 = result.HasList_5 ? result.List_5 : null;
        }

        /// <summary>
        /// Throws when IsAvailable is false; otherwise returns List_1, which may be null.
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
        public List<TList4_Item> GetList_4()
        {
            base.VerifyAvailable();
            return List_4;
        }
        /// <summary>
        /// Applies the same guard as the other getters, for the fifth list.
        /// </summary>
        public List<TList5_Item> GetList_5()
        {
            base.VerifyAvailable();
            return List_5;
        }
    }
}
