/*
 * Runs a SqlCommand asynchronously and disposes the command once execution ends, whether it
 * returns or throws. When result parameters are given, HSP.VerifyResultParameters checks them
 * after execution. Overloads without them pass null, which skips the check.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using bratalio;

namespace DataHelpers.SQL
{
	/// <summary>
	/// Annotate class with "[h_db_orm_type]".
	/// _api;
	/// </summary>
	[h_db_orm_type]
	public static class HSPCommandDispose
	{
		public static Task<SqlDataReader> ExecuteReader_A( SqlCommand command )
			=> ExecuteReaderVerify_A( null , command );

		public static Task<SqlDataReader> ExecuteReader_A( SqlCommand command , [opt] CommandBehavior behaviour )
			=> ExecuteReaderVerify_A( null , command , behaviour );

		public static Task<int> ExecuteNonQuery_A( SqlCommand command )
			=> ExecuteNonQueryVerify_A( null , command );

		public static Task<SqlDataReader> ExecuteReaderVerify_A( HSPResultParameters resultParameters , SqlCommand command )
			=> ExecuteReaderVerify_A( resultParameters , command , CommandBehavior.Default );

		public static async Task<SqlDataReader> ExecuteReaderVerify_A( HSPResultParameters resultParameters , [for_dispose] SqlCommand command , [opt] CommandBehavior behaviour )
		{
			// The using block disposes the command on every exit path. A returned reader then
			// belongs to the caller.
			using ( command )
			{
				SqlDataReader rdr = await command.ExecuteReaderAsync( behaviour ).ConfigureAwait( false );
				if ( resultParameters != null )
				{
					try
					{
						HSP.VerifyResultParameters( resultParameters );
					}
					catch
					{
						// Disposing here means a failed verification never leaves an open reader
						// behind, because the caller never receives it.
						rdr.Dispose();
						throw;
					}
				}
				return rdr;
			}
		}

		public static async Task<int> ExecuteNonQueryVerify_A( HSPResultParameters resultParameters , [for_dispose] SqlCommand command )
		{
			using ( command )
			{
				int rdr = await command.ExecuteNonQueryAsync().ConfigureAwait( false );
				// The check runs only after execution finishes. If it throws, the row count is
				// discarded.
				if ( resultParameters != null ) HSP.VerifyResultParameters( resultParameters );
				return rdr;
			}
		}
	}
}
