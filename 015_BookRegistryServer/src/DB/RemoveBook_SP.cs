using System;
using System.Linq;
using System.Threading.Tasks;
using CommonHelpers;
using CommonHelpers.Sql;
using System.Data.SqlClient;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Defines books removal stored procedure "RemoveBook".
    /// </summary>
    public static class RemoveBook_SP
    {
        #region Fields - Constants

        /// <summary>
        /// Status code (GUID) for SP status message "Not found".
        /// </summary>
        public static readonly Guid Status_NotFound = new Guid("C0432A67-7ED8-4003-9EB5-28227791BC95");

        /// <summary>
        /// Stored procedure name.
        /// </summary>
        public const string Name = "BKRG::RemoveBook";

        #endregion

        /// <summary>
        /// Creates error result for invalid input in method <see cref="EXEC_A"/>.
        /// </summary>
        public static HSPCommandResult InvalidResult
        {
            // Each read builds a new result with success set to false.
            get { return new HSPCommandResult(SPCommonStatuses.ArtificialError, "Artificial error simulation!", false); }
        }

        #region Public methods

        /// <summary>
        /// Removes book with specified ID.
        /// </summary>
        /// <param name="id">Book unique identifier.</param>
        public static async Task<HSPCommandResult> EXEC_A(Guid id)
        {
            var sqlCMD = new SqlCommand()
            {
                CommandText = Name,
                CommandType = System.Data.CommandType.StoredProcedure,
            };
            // The ID is sent as a GUID parameter, so the procedure receives a typed value rather
            // than text.
            sqlCMD.Parameters.Add(new SqlParameter("@ID", id));

            var SP_Result = await SP.EXEC(Name, sqlCMD);

            // An unknown integer status is checked first, so it is reported even if a GUID status
            // was also set.
            if (SP_Result.Status_UnknownIntegerStatus.HasValue)
                return new HSPCommandResult(Guid.Empty, "Unknown stored procedure integer status code returned!", false);

            if (SP_Result.Status_GUID.HasValue == false)
                return new HSPCommandResult(Guid.Empty, "Stored procedure did not return status code!", false);

            // Incorrect input is not expected from a plain GUID, so it gets a fixed message
            // instead of the procedure's.
            if (SP_Result.Status_GUID.Value == SPCommonStatuses.IncorrectInput)
                return new HSPCommandResult(SPCommonStatuses.IncorrectInput, "Unexpected input error!", false);

            // The procedure's own not-found GUID is mapped to the shared SPCommonStatuses.NotFound
            // code. Last() throws if Messages is empty.
            if (SP_Result.Status_GUID.Value == Status_NotFound)
                return new HSPCommandResult(SPCommonStatuses.NotFound, SP_Result.Messages.Last().Message, false);

            // Any other GUID counts as success, and the last message returned by the procedure is
            // used as the text.
            return new HSPCommandResult(SP_Result.Status_GUID.Value, SP_Result.Messages.Last().Message, true);
        }

        #endregion
    }
}
