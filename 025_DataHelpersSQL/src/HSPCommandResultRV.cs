/*
 * Base for the RetValue-based result types: holds an integer return value, state form, Guid status
 * and message strings, plus the availability check that their accessors call first.
 */
using System;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPCommandResultRV
    {
        public HSPResultStateForm StateForm { get; internal set; }
        public bool IsAvailable { get; }
        public int RetValue { get; internal set; }

        [opt_value]
        public Guid Status { get; internal set; }
        public string OutMessage { get; internal set; }
        public string OutMessageAsError { get; }
        [strict_result]
        public string StrictOutMessage { get; }
        
        /// <summary>
        /// Throws _ERROR_.D_FileDiscordant unless IsAvailable is true.
        /// </summary>
        public void VerifyAvailable()
        {
            if (IsAvailable)
                return;

            throw _ERROR_.D_FileDiscordant;
        }
    }
}
