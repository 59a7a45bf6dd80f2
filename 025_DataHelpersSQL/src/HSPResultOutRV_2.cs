/*
 * Holds a RetValue-based outcome with one output object and two nullable lists on
 * HSPCommandResultOutRV. List_1 and List_2 can be read directly, while GetList_1 and GetList_2
 * first run VerifyAvailable. The type converts from HSPResultOutRVN_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRV_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOutRV<TOutData>
        where TOutData : class
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> List_1 { get; }
        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> List_2 { get; }

        public HSPResultOutRV_2() { }
        /// <summary>
        /// The base constructor sets RetValue, StateForm, OutMessage, Status and Output from its
        /// arguments before the lists are stored.
        /// </summary>
        public HSPResultOutRV_2(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
        }
        public HSPResultOutRV_2(HSPResultOutRVN_2<TOutData, TList1_Item, TList2_Item> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;

            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;
        }

        /// <summary>
        /// Throws when IsAvailable is false, even if List_1 is populated; otherwise returns List_1,
        /// possibly null.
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
    }
}
