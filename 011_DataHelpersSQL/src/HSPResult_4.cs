/*
 * Combines four typed lists with the state kept by HSPCommandResult. The lists are fixed at
 * construction, either from explicit arguments or from an HSPResultN_4 result. HasList_N checks
 * only the field, GetList_N calls the inherited VerifyAvailable before returning it, possibly
 * null, and List_N relies on GetList_N and throws HSPResultError.OutputListUnavailable_N instead
 * of returning null.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResult_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> : HSPCommandResult
    {
        /// <summary>
        /// A null entry marks a list that was not supplied; the parameterless constructor leaves
        /// all four null.
        /// </summary>
        private readonly List<TList1_Item> _list_1;
        private readonly List<TList2_Item> _list_2;
        private readonly List<TList3_Item> _list_3;
        private readonly List<TList4_Item> _list_4;

        public bool HasList_1 => _list_1 != null;
        public bool HasList_2 => _list_2 != null;
        public bool HasList_3 => _list_3 != null;
        public bool HasList_4 => _list_4 != null;

        [strict_result]
        public List<TList1_Item> List_1 => GetList_1() ?? throw HSPResultError.OutputListUnavailable_1;

        [strict_result]
        public List<TList2_Item> List_2 => GetList_2() ?? throw HSPResultError.OutputListUnavailable_2;

        [strict_result]
        public List<TList3_Item> List_3 => GetList_3() ?? throw HSPResultError.OutputListUnavailable_3;

        /// <summary>
        /// Since GetList_4 is called first, VerifyAvailable runs before OutputListUnavailable_4 can
        /// be thrown.
        /// </summary>
        [strict_result]
        public List<TList4_Item> List_4 => GetList_4() ?? throw HSPResultError.OutputListUnavailable_4;

        public HSPResult_4()
        {
        }

        /// <summary>
        /// Keeps each list reference as given; a null argument is accepted and makes the matching
        /// HasList_N false.
        /// </summary>
        public HSPResult_4(
            HSPResultParameters resultParams,
            List<TList1_Item> list_1,
            List<TList2_Item> list_2,
            List<TList3_Item> list_3,
            List<TList4_Item> list_4)
            : base(resultParams)
        {
            _list_1 = list_1;
            _list_2 = list_2;
            _list_3 = list_3;
            _list_4 = list_4;
        }

        /// <summary>
        /// Passes Success, Status and OutMessage to the base constructor, then copies each List_N
        /// reference.
        /// </summary>
        public HSPResult_4(HSPResultN_4<TList1_Item, TList2_Item, TList3_Item, TList4_Item> result)
            : base(result.Success, result.Status, result.OutMessage)
        {
            _list_1 = result.List_1;
            _list_2 = result.List_2;
            _list_3 = result.List_3;
            _list_4 = result.List_4;
        }


        public List<TList1_Item> GetList_1()
        {
            VerifyAvailable();
            return _list_1;
        }

        public List<TList2_Item> GetList_2()
        {
            VerifyAvailable();
            return _list_2;
        }

        public List<TList3_Item> GetList_3()
        {
            VerifyAvailable();
            return _list_3;
        }

        /// <summary>
        /// Yields null for a missing fourth list after VerifyAvailable has run.
        /// </summary>
        public List<TList4_Item> GetList_4()
        {
            VerifyAvailable();
            return _list_4;
        }
    }
}
