using System.Data;
using System.Data.SqlClient;

namespace DataHelpers.SQL
{
  /// <summary>
  /// The form HSP makes (HSP.AddResultParameters, HSP.PrepareCommand): the three result parameters
  /// are added to the procedure's command (the return value, then the status and message outputs
  /// named by HSP.StatusParameterName and HSP.MessageParameterName).
  /// </summary>
  public partial class HSPResultParameters
  {
    public HSPResultParameters(SqlCommand command)
      : this(HSqlParam.AddRetValue(command, SqlDbType.Int),
             HSqlParam.AddNullableOut(command, HSP.StatusParameterName, SqlDbType.UniqueIdentifier),
             HSqlParam.AddNullableOut(command, HSP.MessageParameterName, SqlDbType.NVarChar, -1))
    {
      CommandParameters = command.Parameters;
    }

    /// <summary>The parameters of the command these result parameters belong to (null when made from single parameters).</summary>
    public SqlParameterCollection CommandParameters { get; }

    public SqlParameter ReturnValue => RetValue;

    /// <summary>The status output as it came back (a GUID, or DBNull when the procedure set none).</summary>
    public SqlParameter RawStatus => Status;
  }
}
