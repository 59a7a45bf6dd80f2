using System.Data.SqlClient;
using bratalio;

namespace DataHelpers.SQL
{
	/// <summary>
	/// Groups the three output parameters a procedure call reads back: return value, status and
	/// message.
	/// </summary>
	[h_db_orm_type]
	public partial class HSPResultParameters
	{
		//Used to read various parameters from the stored procedure result.
		public readonly SqlParameter RetValue;
		public readonly SqlParameter Status;
		public readonly SqlParameter OutMessage;

		/// <summary>
		/// The parameters are stored as given, so their Value reflects whatever the command wrote
		/// into them after execution.
		/// </summary>
		public HSPResultParameters(SqlParameter retValueParam, SqlParameter statusParam, SqlParameter outMessageParam)
		{
			RetValue = retValueParam;
			Status = statusParam;
			OutMessage = outMessageParam;
		}
	}
}
