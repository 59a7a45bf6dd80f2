using System.Data;
using System.Data.SqlClient;

namespace BookRegistry.Server.DB
{
    /// <summary>
    /// Definitions of the stored-procedure parameters that the procedure classes share (015
    /// DB/AddBook_SP.cs, DB/SPOutputBase.cs). Each read gives a new parameter, so concurrent calls
    /// never share one; the names match the procedures in db/*.sql.
    /// </summary>
    public static class C
    {
        public static class DB
        {
            /// <summary>@ID: the entry's identifier (Guid.Empty: the procedure makes one).</summary>
            public static SqlParameter EntryIdInput_StandardName => new SqlParameter("@ID", SqlDbType.UniqueIdentifier);

            /// <summary>@ISBN of the book to add.</summary>
            public static SqlParameter ISBN_InputAt_AddStandard => new SqlParameter("@ISBN", SqlDbType.NVarChar, DBConstants.StringNoCapacity);

            /// <summary>@ReleaseYear (DBNull: unknown).</summary>
            public static SqlParameter ReleaseYear_Input => new SqlParameter("@ReleaseYear", SqlDbType.Int);

            /// <summary>@NewId: the identifier of the added entry.</summary>
            public static SqlParameter Output_EntryId => new SqlParameter("@NewId", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };

            /// <summary>@N: a count given back by a procedure.</summary>
            public static SqlParameter Output_N => new SqlParameter("@N", SqlDbType.Int) { Direction = ParameterDirection.Output };
        }
    }
}
