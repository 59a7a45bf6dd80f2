using System;
using System.Linq;
using System.Threading.Tasks;
using CommonHelpers;
using CommonHelpers.Sql;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Defines book update stored procedure "UpdateBook".
    /// </summary>
    public static class UpdateBook_SP
    {
        #region Fields - Constants

        /// <summary>
        /// Status code (GUID) for SP status message "Not found".
        /// </summary>
        public static readonly Guid Status_NotFound = new Guid("C0432A67-7ED8-4003-9EB5-28227791BC95");
        /// <summary>
        /// Status code (GUID) for SP status message "Book with name and ISBN already exists". 
        /// </summary>
        public static readonly Guid Status_AllreadyExists_ISBN = new Guid("20517756-e901-48de-91ab-38a9732c1591");
        /// <summary>
        /// Stored procedure name.
        /// </summary>
        public const string Name = "BKRG::UpdateBook";

        #endregion

        /// <summary>
        /// Creates error result for invalid input in method <see cref="EXEC_A"/>.
        /// </summary>
        public static HSPCommandResult InvalidResult
        {
            get { return new HSPCommandResult(SPCommonStatuses.ArtificialError, "Artificial error simulation!", false); }
        }

        #region Public methods

        /// <summary>
        /// Updates book data.
        /// </summary>
        /// <param name="input">Data mappable to procedure <see cref="Name"/> parameters.</param>
        public static async Task<HSPCommandResult> EXEC_A(UpdateBook_Input input)
        {
            var sqlCMD = new SqlCommand()
            {
                CommandText = Name,
                CommandType = System.Data.CommandType.StoredProcedure,
            };

            // Parameter names must match the procedure's declaration; the order of adding does not
            // matter for a stored procedure call.
            sqlCMD.Parameters.Add(new SqlParameter("@ID", input.ID));
            sqlCMD.Parameters.Add(new SqlParameter("@Name", input.Name));
            sqlCMD.Parameters.Add(new SqlParameter("@ISBN", input.ISBN));
            sqlCMD.Parameters.Add(new SqlParameter("@ReleaseYear", input.ReleaseYear));
            sqlCMD.Parameters.Add(new SqlParameter("@Description", input.Description));
            sqlCMD.Parameters.Add(new SqlParameter("@AuthorId", input.AuthorId));
            sqlCMD.Parameters.Add(new SqlParameter("@SeriesId", input.SeriesId));
            sqlCMD.Parameters.Add(new SqlParameter("@PublisherId", input.PublisherId));
            sqlCMD.Parameters.Add(new SqlParameter("@CategoryId", input.CategoryId));
            sqlCMD.Parameters.Add(new SqlParameter("@GenreId", input.GenreId));

            // Unlike RemoveBook_SP, this call uses Name, so the procedure name is kept in one
            // place.
            var SP_Result = await SP.EXEC(Name, sqlCMD);

            // The checks run in a fixed order. Unknown integer status and missing status are
            // handled before any GUID comparison, so Status_GUID.Value is only read when it has a
            // value.
            if (SP_Result.Status_UnknownIntegerStatus.HasValue)
                return new HSPCommandResult(Guid.Empty, "Unknown stored procedure integer status code returned!", false);

            if (SP_Result.Status_GUID.HasValue == false)
                return new HSPCommandResult(Guid.Empty, "Stored procedure did not return status code!", false);

            if (SP_Result.Status_GUID.Value == SPCommonStatuses.IncorrectInput)
                return new HSPCommandResult(SPCommonStatuses.IncorrectInput, "Unexpected input error!", false);

            // Not found is reported under the shared NotFound code, not the procedure's own GUID.
            if (SP_Result.Status_GUID.Value == Status_NotFound)
                return new HSPCommandResult(SPCommonStatuses.NotFound, SP_Result.Messages.Last().Message, false);

            // A duplicate name and ISBN keeps its own GUID, so callers can tell it apart from
            // other failures.
            if (SP_Result.Status_GUID.Value == Status_AllreadyExists_ISBN)
                return new HSPCommandResult(Status_AllreadyExists_ISBN, SP_Result.Messages.Last().Message, false);

            // Any GUID not matched above is treated as success. Last() throws if the procedure
            // returned no messages.
            return new HSPCommandResult(SP_Result.Status_GUID.Value, SP_Result.Messages.Last().Message, true);
        }

        #endregion
    }

    /// <summary>
    /// Represents book update stored procedure "UpdateBook" parameters wrapper.
    /// </summary>
    public class UpdateBook_Input : BookSaving_Input
    {
        /// <summary>
        /// Identifier.
        /// </summary>
        [JsonProperty(Order = 1)]
        public Guid ID { get; set; }
    }
}
