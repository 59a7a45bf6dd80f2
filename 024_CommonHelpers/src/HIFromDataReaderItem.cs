using System.Data.SqlClient;

namespace CommonHelpers
{
	/// <summary>
	/// Allows to read non-null property values from the <see cref="SqlDataReader"/> (as part of the reader's Read iteration), and
	///		to Assign them to the appropriate properties of the current object (containing null or default values).
	/// </summary>
	public interface HIFromDataReaderItem
	{
		/// <summary>
		/// Reads non-null values of properties from the <see cref="SqlDataReader"/> and assigns their values to respective properties of the current object.
		/// </summary>
		/// <param name="dataReader">The <see cref=" SqlDataReader"/> that returned a row from a stored procedure.</param>
		void AssignProperties(SqlDataReader dataReader);
	} // interface HIFromDataReaderItem
}
