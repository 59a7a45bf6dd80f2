/*
 * Adds one nullable list to the RetValue-based base result. It is built from HSPResultParameters,
 * reading ret_value instead of success, or copied from an HSPResultRVN.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultRV<TListItem> : HSPCommandResultRV
    {
        public bool HasList => List != null;
        [strict_result]
        public List<TListItem> List { get; }

        public HSPResultRV() { }
        public HSPResultRV(HSPResultParameters resultParams, List<TListItem> list)
        {
            RetValue = resultParams.ret_value;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List = list;
        }
        /// <summary>
        /// Shares the source's list instance when HasList is true, otherwise leaves List null.
        /// </summary>
        public HSPResultRV(HSPResultRVN<TListItem> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List = result.HasList ? result.List : null;
        }

        /// <summary>
        /// Runs VerifyAvailable, then returns List, null included.
        /// </summary>
        public List<TListItem> GetList()
        {
            base.VerifyAvailable();
            return List;
        }
    }
}
