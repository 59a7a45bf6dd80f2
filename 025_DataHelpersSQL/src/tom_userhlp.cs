using System.Data.SqlClient;
using DataHelpers.SQL;

namespace tom_userhlp
{
  /// <summary>
  /// Small helpers that HSP takes from this namespace.
  /// </summary>
  public static class UserHelpers
  {
    /// <summary>
    /// Reads the reader's current result set into a list, one new item per row (the items take
    /// their values from the current row as HQueryExecContextBase.RSetToList_A publishes it).
    /// </summary>
    public static Task<List<T>> MapAsync<T>(this SqlDataReader dataReader) where T : new()
      => HQueryExecContextBase.RSetToList_A<T>(dataReader);

    /// <summary>The GUID is all zeros (the empty status).</summary>
    public static bool CompareAllZeros(this Guid value) => value == Guid.Empty;

    public static bool CheckNull(this object value) => value is null;
  }
}
