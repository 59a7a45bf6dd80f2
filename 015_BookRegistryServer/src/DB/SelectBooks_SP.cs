using System;
using System.Threading.Tasks;
using CommonHelpers;
using System.Data.SqlClient;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Defines filtering output data access stored procedure "SelectBooks".
    /// </summary>
    public static class SelectBooks_SP
    {
        #region Fields - Constants

        /// <summary>
        /// Status code (GUID) for SP status message "Nothing was specified to be searched". 
        /// </summary>
        public static readonly Guid Status_NothingSpecified = new Guid("D78562A7-2930-46BC-BFA8-ECD8C4AF4EC7");

        /// <summary>
        /// Status code (GUID) for SP status message "Incorrect sorting key specified". 
        /// </summary>
        public static readonly Guid Status_IncorrectSortingKey = new Guid("098AF11F-AD17-432B-B0B0-7578BD7A3A67");

        /// <summary>
        /// Stored procedure name.
        /// </summary>
        public const string Name = "BKRG::SelectBooks";

        #endregion

        /// <summary>
        /// Creates error result for invalid input in method <see cref="EXEC_A"/>.
        /// </summary>
        public static HSPResult<SelectBooks_Item> InvalidResult
        {
            // This is never used by EXEC_A below, which has no error-simulation switch.
            get { return new HSPResult<SelectBooks_Item>(SPCommonStatuses.ArtificialError, "Artificial error simulation!", null); }
        }

        #region Public methods

        /// <summary>
        /// Gets list of books according to specified filter.
        /// </summary>
        /// <param name="input">UI filter data.</param>
        public static async Task<HSPResult<SelectBooks_Item>> EXEC_A(SelectBooks_Input input)
        {
            var sqlCMD = new SqlCommand()
            {
                CommandText = Name,
                CommandType = System.Data.CommandType.StoredProcedure,
            };
            // Null filter values are passed as they are; the property comments say that null means
            // no filter.
            sqlCMD.Parameters.Add(new SqlParameter("@NamePart", input.NamePart));
            sqlCMD.Parameters.Add(new SqlParameter("@ISBNPart", input.ISBNPart));
            sqlCMD.Parameters.Add(new SqlParameter("@AuthorId", input.AuthorId));
            sqlCMD.Parameters.Add(new SqlParameter("@CategoryId", input.CategoryId));
            sqlCMD.Parameters.Add(new SqlParameter("@GenreId", input.GenreId));
            sqlCMD.Parameters.Add(new SqlParameter("@PublisherId", input.PublisherId));
            sqlCMD.Parameters.Add(new SqlParameter("@SeriesId", input.SeriesId));
            sqlCMD.Parameters.Add(new SqlParameter("@ReleaseYear_From", input.ReleaseYear_From));
            sqlCMD.Parameters.Add(new SqlParameter("@ReleaseYear_To", input.ReleaseYear_To));
            // A sorting key the procedure does not accept comes back as
            // Status_IncorrectSortingKey; this method does not map it.
            sqlCMD.Parameters.Add(new SqlParameter("@SortingKey", input.SortingKey));

            // The result is passed through without any status mapping, unlike the update and
            // remove procedures.
            return await SP.EXEC_SELECT_A(sqlCMD, () => new SelectBooks_Item());
        }

        #endregion
    }
}
