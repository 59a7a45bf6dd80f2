/*
 * Adds one nullable list of TListItem to the Success-based base result. It is built from
 * HSPResultParameters or copied from an HSPResultN, and HasList reports whether the list is set.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResult<TListItem> : HSPCommandResult
    {
        public bool HasList => List != null;
        /// <summary>
        /// The property is get-only, so only this class's constructors assign it.
        /// </summary>
        [strict_result]
        public List<TListItem> List { get; }

        public HSPResult() { }
        public HSPResult(HSPResultParameters resultParams, List<TListItem> list)
        {
            Success = resultParams.success;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            List = list;
        }
        public HSPResult(HSPResultN<TListItem> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            OutMessage = result.OutMessage;
            List = result.HasList ? result.List : null;

        }
        /// <summary>
        /// Throws through VerifyAvailable when IsAvailable is false; otherwise returns List, null
        /// included.
        /// </summary>
        public List<TListItem> GetList()
        {
            base.VerifyAvailable();
            return List;
        }
    }
}
