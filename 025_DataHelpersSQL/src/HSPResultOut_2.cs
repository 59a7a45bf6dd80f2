/*
 * Holds a Success-based outcome with one output object and two nullable lists on
 * HSPCommandResultOut. GetList_1 and GetList_2 check availability before returning, and the type
 * converts from HSPResultOutN_2.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOut_2<TOutData, TList1_Item, TList2_Item> : HSPCommandResultOut<TOutData>
        where TOutData : class
    {
        public bool HasList_1 => List_1 != null;
        [strict_result]
        public List<TList1_Item> List_1 { get; }
        public bool HasList_2 => List_2 != null;
        [strict_result]
        public List<TList2_Item> List_2 { get; }

        public HSPResultOut_2() { }
        /// <summary>
        /// The base constructor sets Success, StateForm, OutMessage, Status and Output before the
        /// lists are stored.
        /// </summary>
        public HSPResultOut_2(HSPResultParameters resultParams, TOutData output, List<TList1_Item> list_1, List<TList2_Item> list_2)
            : base(resultParams, output)
        {
            List_1 = list_1;
            List_2 = list_2;
        }
        /// <summary>
        /// Fills inherited fields directly and shares the source's output and list references;
        /// absent ones become null.
        /// </summary>
        public HSPResultOut_2(HSPResultOutN_2<TOutData, TList1_Item, TList2_Item> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            Output = result.HasOutput ? result.Output : null;
            List_1 = result.HasList_1 ? result.List_1 : null;
            List_2 = result.HasList_2 ? result.List_2 : null;

        }

        /// <summary>
        /// Throws when IsAvailable is false, otherwise returns List_1, null included.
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
