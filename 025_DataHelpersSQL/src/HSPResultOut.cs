/*
 * Combines one output object and one nullable list over HSPCommandResultOut; HasList and GetList
 * cover the list while the base covers the output.
 */
using System.Collections.Generic;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPResultOut<TOutData, TListItem> : HSPCommandResultOut<TOutData>
        where TOutData : class
    {
        public bool HasList => List != null;
        [strict_result]
        public List<TListItem> List { get; }

        public HSPResultOut() { }
        /// <summary>
        /// The base constructor sets the status fields and Output from resultParams and output
        /// before the list is stored.
        /// </summary>
        public HSPResultOut(HSPResultParameters resultParams, TOutData output, List<TListItem> list) 
            : base(resultParams, output)
        {
            List = list;
        }
        /// <summary>
        /// Fills the inherited fields directly and shares the source's output and list references.
        /// </summary>
        public HSPResultOut(HSPResultOutN<TOutData, TListItem> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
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
