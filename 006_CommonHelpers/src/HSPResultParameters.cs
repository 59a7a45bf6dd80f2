/*
 * Holds the three SqlParameter objects for a stored procedure's return value, status and output
 * message; the constructor passes all three to HArgChecking.VerifyNotNulls before storing them in
 * read-only fields.
 */
using System.Data.SqlClient;

namespace CommonHelpers;

[HDbOrmType]
public class HSPResultParameters
{
    [HNotNull]
    public readonly SqlParameter RetValue;

    [HNotNull]
    public readonly SqlParameter Status;

    [HNotNull]
    public readonly SqlParameter OutMessage;

    public HSPResultParameters(SqlParameter retValueParam, SqlParameter statusParam, SqlParameter outMessageParam)
    {
        HArgChecking.VerifyNotNulls(retValueParam, statusParam, outMessageParam);

        RetValue   = retValueParam;
        Status     = statusParam;
        OutMessage = outMessageParam;
    }
}
