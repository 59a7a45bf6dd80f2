/*
 * Holds a single output object on HSPCommandResultRV, so it records an integer RetValue where the
 * Success-based variant records a flag. Constructors fill it from HSPResultParameters or copy an
 * HSPCommandResultOutRVN, and GetOutput checks availability first.
 */
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPCommandResultOutRV<TOutData> : HSPCommandResultRV
        where TOutData : class
    {
        public bool HasOutput => Output != null;
        [strict_result]
        public TOutData Output { get; internal set; }

        public HSPCommandResultOutRV() { }
        /// <summary>
        /// Reads ret_value, state_form, out_message and status from the parameters, then stores the
        /// output as passed.
        /// </summary>
        public HSPCommandResultOutRV(HSPResultParameters resultParams, TOutData output)
        {
            RetValue = resultParams.ret_value;
            StateForm = resultParams.state_form;
            OutMessage = resultParams.out_message;
            Status = resultParams.status;
            Output = output;
        }
        /// <summary>
        /// Shares the source's Output reference when it has one; otherwise Output stays null.
        /// </summary>
        public HSPCommandResultOutRV(HSPCommandResultOutRVN<TOutData> result)
        {
            RetValue = result.RetValue;
            StateForm = result.StateForm;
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
