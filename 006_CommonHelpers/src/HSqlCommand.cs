/*
 * Adds each given SqlParameter to a command's Parameters collection in array order, after
 * null-checking the command and the array.
 */
using System.Data.Common;
using System.Data.SqlClient;

using System.Runtime.CompilerServices;

using CommonHelpers;

namespace CommonHelpers
{
    public static class HSqlCommand
    {
        public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters)
        {
            HArgChecking.VerifyNotNulls(command, sqlParameters);

            HArgChecking.VerifyNotNulls(sqlParameters);

            foreach (SqlParameter sqlParameter in sqlParameters)
                command.Parameters.Add(sqlParameter);
        }
    }
}
