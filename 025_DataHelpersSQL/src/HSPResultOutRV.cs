/*
 * Pairs one output object with one nullable list on the RetValue-based path via
 * HSPCommandResultOutRV; GetList checks availability before returning the list.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOutRV<TOutData, TListItem> : HSPCommandResultOutRV<TOutData>
        where TOutData : class
    {
        public bool HasList => List != null;
        [strict_result]
        public List<TListItem> List { get; }

        public HSPResultOutRV() { }
        /// <summary>
        /// The base constructor copies RetValue, status fields and output from its arguments before
        /// the list is stored.
        /// </summary>
        public HSPResultOutRV(HSPResultParameters resultParams, TOutData output, List<TListItem> list)
            : base(resultParams, output)
        {
            List = list;
        }
        /// <summary>
        /// Converts from HSPResultOutRVN, sharing its output and list references.
        /// </summary>
        public HSPResultOutRV(HSPResultOutRVN<TOutData, TListItem> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;
            List = result.HasList ? result.List : null;
        }
        public List<TListItem> GetList()
        {
            base.VerifyAvailable();
            return List;
        }
    }
}
