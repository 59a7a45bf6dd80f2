using System.Data.SqlClient;

namespace DataHelpers.SQL
{
  /// <summary>
  /// A result-set row type that HDB.RSetToList* fill: for each row read, a new item is made and
  /// takes the values of the reader's current row into its own properties.
  /// </summary>
  public interface HIFromDataReaderItem
  {
    /// <summary>
    /// Assigns the values of the reader's current row to this item's properties.
    /// </summary>
    void AssignProperties(SqlDataReader dataReader);
  }
}
