/*
 * Adds one reference-typed output object to the base result. It is filled either from an
 * HSPResultParameters record or by copying an HSPCommandResultOutN of the same TOutData, and
 * GetOutput returns it only after VerifyAvailable passes.
 */
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPCommandResultOut<TOutData> : HSPCommandResult
        where TOutData : class
    {
        public bool HasOutput => Output != null;
        [strict_result]
        public TOutData Output { get; internal set; }

        public HSPCommandResultOut() { }
        public HSPCommandResultOut(HSPResultParameters resultParams, TOutData output)
        {
            Success = resultParams.success;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            Output = output;
        }
        /// <summary>
        /// Output takes the source's reference when HasOutput is true and null otherwise, so both
        /// objects share one output instance.
        /// </summary>
        public HSPCommandResultOut(HSPCommandResultOutN<TOutData> result)
        {
            Success = result.Success;
            StateForm = result.StateForm;
            OutMessage = result.OutMessage;
            Status = result.Status;
            OutMessage = result.OutMessage;
            Output = result.HasOutput ? result.Output : null;

        }

        public TOutData GetOutput()
        {
            base.VerifyAvailable();
            return Output;
        }
    }
}
