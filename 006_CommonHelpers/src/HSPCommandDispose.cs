/*
 * Runs a SqlCommand asynchronously as a reader or as a non-query and, when result parameters are
 * supplied, checks them with HSP.VerifyResultParameters. The short overloads forward null
 * parameters and the default behavior to the two Verify methods, which dispose the command-derived
 * value from VerifyNotNull on exit.
 */
using System;
using System.Threading.Tasks;

using System.Data.SqlClient;



namespace CommonHelpers {
/// <summary>
/// Helpful command.ExecuteReader or NonQuery for Stored Procs - ADO wrapper on Command Execute
/// </summary> 
[HDbOrmType]
public static class HSPCommandDispose {
    public static Task<SqlDataReader> ExecuteReader_A(SqlCommand command) =>
        ExecuteReaderVerify_A(null, command);


    public static Task<SqlDataReader> ExecuteReader_A(SqlCommand command, [HOptional] System.Data.CommandBehavior behaviour) =>
            ExecuteReaderVerify_A(null, command, behaviour);


    public static Task<int> ExecuteNonQuery_A(SqlCommand command) =>
            ExecuteNonQueryVerify_A(null, command);


    public static Task<SqlDataReader> ExecuteReaderVerify_A([HOptional] HSPResultParameters? resultParameters, SqlCommand command) =>
            ExecuteReaderVerify_A(resultParameters, command, System.Data.CommandBehavior.Default);


    /// <summary>
    /// The reader outlives this method: the caller receives it and must dispose it, while the using
    /// block disposes the command side.
    /// </summary>
    public static async Task<SqlDataReader> ExecuteReaderVerify_A([HOptional] HSPResultParameters? resultParameters, SqlCommand command, [HOptional] System.Data.CommandBehavior behaviour) {
        using
            (HArgChecking.VerifyNotNull(command)) {
            var rdr = await command.ExecuteReaderAsync(behaviour).ConfigureAwait(false);
            if (resultParameters is not null) {
                // If verification throws, the reader is disposed before the rethrow, because the
                // caller never receives it and could not close it.
                try {
                    HSP.VerifyResultParameters(resultParameters);
                } catch {
                    rdr.Dispose();
                    throw;
                }
            }
            return rdr;
        }
    }

    /// <summary>
    /// Returns ExecuteNonQueryAsync's count; no reader exists here, so a failed verification needs
    /// no cleanup beyond the using block.
    /// </summary>
    public static async Task<int> ExecuteNonQueryVerify_A([HOptional] HSPResultParameters? resultParameters, SqlCommand command) {
        using
            (HArgChecking.VerifyNotNull(command)) {
                int rdr = await command.ExecuteNonQueryAsync().ConfigureAwait(false);
                if (resultParameters is not null)
                    HSP.VerifyResultParameters(resultParameters);
                return rdr;
            }
    }
}

}
