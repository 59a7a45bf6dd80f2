/*
 * Executes an SqlCommand and disposes it in the same call, so the caller hands over ownership of
 * the command. The synchronous overloads take the command by ref, check it for null, and obtain it
 * through bratalio.ops.NullExchange inside a using block. The async _A overloads take it by value
 * and dispose it once the awaited call completes. The overloads without a behaviour argument
 * delegate with CommandBehavior.Default.
 */
using System.Threading.Tasks;
using System.Data.SqlClient; 

using SysData = System.Data;
using bratalio;

namespace DataHelpers.SQL {

public static class HSqlCommandDispose
{
#region        ExecuteReader
	
	public static  SqlDataReader
	    ExecuteReader(  [req]  ref  SqlCommand       command )
	{   bratalio.arg_check.NN( command, nameof(command) );
		return ExecuteReader(ref command, SysData::CommandBehavior.Default);
	}
	
	public static  SqlDataReader
	    ExecuteReader( [req,  reset_dispose]  ref  SqlCommand  command, 
	                  [opt]  SysData::CommandBehavior  behaviour )
	{	bratalio.arg_check.NN( command, nameof(command) );
		// The command is disposed as the using block exits, after ExecuteReader has produced the
		// reader; closing the returned reader is left to the caller.
		using( SqlCommand cmd = bratalio.ops.NullExchange( ref command ).NN() )
		return cmd
	    .       ExecuteReader( behaviour );
	}
#endregion     ExecuteReader

#region        ExecuteNonQuery
	public static  int
	    ExecuteNonQuery(
	      [req, reset_dispose] ref  SqlCommand  command  )
	{	bratalio.arg_check.NN( command, nameof(command) );
		using( SqlCommand cmd = bratalio.ops.NullExchange( ref command ).NN() )
		return cmd
		   .           ExecuteNonQuery();
	}
#endregion     ExecuteNonQuery



#region        v аsync
  public static async Task<SqlDataReader>
	        ExecuteReader_A(  SqlCommand   command  )
  {	return  await ExecuteReader_A(command, SysData::CommandBehavior.Default)
                                                .ConfigureAwait(false);  }
	
  public static async Task<SqlDataReader>
	        ExecuteReader_A(  [for_dispose]  SqlCommand   command,
	                          [opt]  SysData::CommandBehavior  behaviour   )
  {
	// Awaiting inside the using block keeps the command undisposed until the reader task finishes,
	// and ConfigureAwait(false) avoids resuming on the captured context.
	using( command )
	   return await command.ExecuteReaderAsync(behaviour).ConfigureAwait(false);
  }
#endregion     ExecuteReader_A

#region        APPENDIX »  v иsync
  public static async Task<int>
	        ExecuteNonQuery_A(  [for_dispose]  SqlCommand   command  )
  {
	using( command )
	   return await command.ExecuteNonQueryAsync().ConfigureAwait(false);
  }
#endregion 

}
}
