using System.Data.SqlClient;

namespace DataHelpers.SQL
{
  /// <summary>
  /// The rest of HSP: the command its constructor makes for the procedure, and the readings of the
  /// result parameters that HSP.VerifyResultParameters and the HSPCommandResult* classes use.
  /// </summary>
  public partial class HSP
  {
    /// <summary>The stored procedure command made for this HSP's procedure.</summary>
    public SqlCommand Command { get; }

    /// <summary>A return value of 0 is success; any other is failure.</summary>
    public static bool Success(HSPResultParameters resultParameters) => RetValue(resultParameters) == 0;

    /// <summary>The procedure returned a status (the status output is not NULL).</summary>
    public static bool HasStatus(HSPResultParameters resultParameters) => resultParameters.RawStatus.Value is not (null or System.DBNull);

    /// <summary>The message output, or null when the procedure returned none.</summary>
    [opt_result]
    public static string OutMessage(HSPResultParameters resultParameters) => resultParameters.OutMessage.Value as string;
  }
}
