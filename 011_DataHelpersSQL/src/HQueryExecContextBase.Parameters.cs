/*
 * Static shortcuts let code holding a SqlCommand add parameters without referencing the helper
 * types directly. Every method forwards its arguments unchanged to HSqlCommand.AddParameters or to
 * the matching HSqlParam method, and returns that method's SqlParameter. The overloads come in
 * pairs: one lets HSqlParam work from the value alone, the other takes an explicit DbType.
 */
using System.Data;
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;


namespace DataHelpers.SQL
{
  public abstract partial class HQueryExecContextBase // HQueryExecContextBase
  {
  
    public static void AddParameters(SqlCommand command, params SqlParameter[] sqlParameters) => HSqlCommand.AddParameters(command, sqlParameters);

    public static SqlParameter AddInputParam(SqlCommand command, string paramName, object value) => HSqlParam.AddIn(command, paramName, value);
   
    public static SqlParameter AddInOutParam(SqlCommand command, string paramName, object value) => HSqlParam.AddInOut(command, paramName, value);   
   
    public static SqlParameter AddRetValueParam(SqlCommand command) => HSqlParam.AddRetValue(command);

    public static SqlParameter AddInputParam(SqlCommand command, string paramName, DbType dbType, object value) => HSqlParam.AddIn(command, paramName, dbType, value);

    /// <summary>
    /// Output parameters exist only in the DbType form. No overload takes just a name.
    /// </summary>
    public static SqlParameter AddOutputParam(SqlCommand command, string paramName, DbType dbType) => HSqlParam.AddOut(command, paramName, dbType);

    public static SqlParameter AddInOutParam(SqlCommand command, string paramName, DbType dbType, object value) => HSqlParam.AddInOut(command, paramName, dbType, value);

    public static SqlParameter AddRetValueParam(SqlCommand command, DbType dbType) => HSqlParam.AddRetValue(command, dbType);

    
    /// <summary>
    /// The Nullable group repeats the same shapes as the group above but forwards to HSqlParam's
    /// AddNullable* methods. Whatever differs between the two groups lives there.
    /// </summary>
    public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, object value) => HSqlParam.AddNullableIn(command, paramName, value);
   
    public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, object value) => HSqlParam.AddNullableInOut(command, paramName, value);   
   
    public static SqlParameter AddNullableRetValueParam(SqlCommand command) => HSqlParam.AddNullableRetValue(command);

    public static SqlParameter AddNullableInputParam(SqlCommand command, string paramName, DbType dbType, object value) => HSqlParam.AddNullableIn(command, paramName, dbType, value);

    public static SqlParameter AddNullableOutputParam(SqlCommand command, string paramName, DbType dbType) => HSqlParam.AddNullableOut(command, paramName, dbType);

    public static SqlParameter AddNullableInOutParam(SqlCommand command, string paramName, DbType dbType, object value) => HSqlParam.AddNullableInOut(command, paramName, dbType, value);

    public static SqlParameter AddNullableRetValueParam(SqlCommand command, DbType dbType) => HSqlParam.AddNullableRetValue(command, dbType);
  
  }
}
