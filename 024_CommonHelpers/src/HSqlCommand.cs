/*
 * Appends every given parameter to the command in array order, without the null filtering that the
 * HDB builders do.
 */
using System.Data.SqlClient;

namespace CommonHelpers
{
    public static class HSqlCommand
    {
        public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters)
        {
            foreach (SqlParameter param in sqlParameters)
                command.Parameters.Add(param);

            return;
        }


    }
}
