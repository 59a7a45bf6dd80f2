/*
 * Carries the outcome fields shared by the Success-based result types (success flag, state form,
 * Guid status, message strings) and the availability check that their accessors run first.
 */
using System;
using bratalio;

namespace DataHelpers.SQL
{
    [h_db_orm_type]
    public class HSPCommandResult
    {
        public HSPResultStateForm StateForm { get; internal set; }
        public bool IsAvailable { get; }
        public bool Success { get; internal set; }

        [opt_value]
        public Guid Status { get; internal set; }
        public string OutMessage { get; internal set; }
        public string ErrorMessage { get; }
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
