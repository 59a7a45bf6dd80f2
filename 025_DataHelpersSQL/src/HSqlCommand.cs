#nullable enable
namespace DataHelpers.SQL
{
  using System.Collections.Generic;
  using System.Data.SqlClient;
  using System.Diagnostics.CodeAnalysis;
  using static ____Utilities;

  /// <summary>Set of SQL command helpers.
  ///          UP [05-Apr-2016]: [HDB].[CreateSPCommand] suggests to create and prepare a command while
  ///          [SqlCommand] already knows what to do. Therefore <see cref="HSqlCommand.AddParameters"/>
  ///          is intentioned to follow root motto: "Do what you need only".</summary>
  [SuppressMessage("ReSharper", "ArrangeStaticMemberQualifier")]
  public static class HSqlCommand
  {
    /// <summary>Adds parameters <paramref name="sqlParameters"/> to command <paramref name="command"/>.</summary>
    /// <param name="command">Destination command.</param>
    /// <param name="sqlParameters">Parameters to add.</param>
    public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters)
    {
      // AddRange adds the parameters in array order. An empty array leaves the command unchanged.
      command.Parameters.AddRange(sqlParameters);
    }//AddParameters
  }// HSqlCommand
}
