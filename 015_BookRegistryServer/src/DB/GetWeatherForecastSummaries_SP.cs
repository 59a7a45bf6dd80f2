using System;
using System.Threading.Tasks;
using CommonHelpers;
using System.Data.SqlClient;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Defines forecast data access stored procedure "GetWeatherForecastSummaries".
    /// </summary>
    public static class GetWeatherForecastSummaries_SP
    {
        #region Fields - Constants

        /// <summary>
        /// Stored procedure name.
        /// </summary>
        public const string Name = "BKRG::GetWeatherForecastSummaries";

        #endregion

        /// <summary>
        /// Creates error result for invalid input in method <see cref="EXEC_A"/>.
        /// </summary>
        public static HSPResult<ForecastSummary_Item> InvalidResult
        {
            // A new result is built on every read, so callers never share one instance.
            get { return new HSPResult<ForecastSummary_Item>(SPCommonStatuses.ArtificialError, "Artificial error simulation!", null); }
        }

        #region Public methods

        /// <summary>
        /// Gets forecast.
        /// </summary>
        /// <param name="dateFrom">Prediction start.</param>
        /// <param name="simulateError">If TRUE, returns artificial error while attempting to connect.</param>
        /// <returns>Task containing stored procedure result data (library <see cref="CommonHelpers"/>) and custom method error message (nullable).</returns>
        public static async Task<(HSPResult<ForecastSummary_Item> spResult, string error)> EXEC_A(DateTime dateFrom, bool simulateError = false)
        {
            // The command carries no connection here; SP.EXEC_SELECT_A is given only the command
            // and a row factory.
            var sqlCMD = new SqlCommand()
            {
                CommandText = Name,
                CommandType = System.Data.CommandType.StoredProcedure,
            };
            // The parameter name must match the procedure's declared parameter exactly.
            sqlCMD.Parameters.Add(new SqlParameter("@Date_From", dateFrom));

            // The factory creates one empty ForecastSummary_Item per row, and simulateError is
            // passed straight through.
            // The tuple from SP.EXEC_SELECT_A is returned unchanged, including its nullable error
            // text.
            return await SP.EXEC_SELECT_A(sqlCMD, () => new ForecastSummary_Item(), simulateError);
        }

        #endregion
    }
}
