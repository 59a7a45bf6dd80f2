using System.Data;
using System.Data.SqlClient;

namespace DataHelpers.SQL;

/// <summary>
/// Helper for parameter creation
/// </summary>
public static class HSqlParam
{
  /// <summary>
  /// Make SQL TXT string - e.g. TXT("Don't worry!") = 'Don''t worry!'
  /// </summary>
  public static string TXT( string? value )
  {
    // A null input yields the bare SQL keyword null without quotes, so the result can stand in
    // statement text where a quoted literal would otherwise go. TXT(null) gives null while
    // TXT("null") gives 'null'.
    if( value is null )
    {
      return "null";
    }

    // Trailing whitespace is removed before quoting; leading whitespace is kept. Example: "  ab  "
    // becomes '  ab'. A string of only spaces becomes the empty literal ''.
    value = value.TrimEnd();
    // The capacity is only a starting size. The two enclosing quotes and every doubled quote add
    // characters beyond value.Length, and the builder grows as needed.
    var res = new System.Text.StringBuilder( value.Length );
    res.Append( "'" );
    // Only the single quote is changed. Every other character, backslashes and control characters
    // included, is copied unchanged.
    foreach( var ch in value )
    {
      // Standard SQL writes a single quote inside a string literal as two, so the closing quote
      // appended at the end still ends the literal. Example: O'Brien becomes 'O''Brien', and a
      // lone ' becomes ''''.
      if( ch == '\'' )
      {
        res.Append( "''" );
      }
      else
      {
        res.Append( ch );
      }
    }
    // The closing quote is always appended, so every non-null result starts and ends with a single
    // quote. An empty input gives ''.
    res.Append( "'" );
    // The result is literal text meant for building statement strings, for instance as an argument
    // to the Fmt methods of HSqlOperator. It is not a SqlParameter.
    return res.ToString();
  }
  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter In( string paramName, object? value ) => new()
  {
    ParameterName = paramName,
    Direction = ParameterDirection.Input,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the InputOutput Parameter
  /// </summary>
  public static SqlParameter InOut( string paramName, object? value ) => new()
  {
    ParameterName = paramName,
    Direction = ParameterDirection.InputOutput,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the parameter for return value of function
  /// </summary>
  public static SqlParameter RetValue() => new()
  {
    IsNullable = false,
    Direction = ParameterDirection.ReturnValue
  };

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter In( string paramName, DbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    DbType = dbType,
    Direction = ParameterDirection.Input,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter Out( string paramName, DbType dbType ) => new()
  {
    ParameterName = paramName,
    DbType = dbType,
    Direction = ParameterDirection.Output,
    IsNullable = false
  };
  /// <summary>
  /// Make the InputOutput Parameter
  /// </summary>
  public static SqlParameter InOut( string paramName, DbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    DbType = dbType,
    Direction = ParameterDirection.InputOutput,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the parameter for return value of function
  /// </summary>
  public static SqlParameter RetValue( DbType dbType ) => new()
  {
    DbType = dbType,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = false
  };

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter AddIn( SqlCommand command, string paramName, object? value )
      => command.Parameters.Add( In( paramName, value ) );
  /// <summary>
  /// Make the InputOutput Parameter
  /// </summary>
  public static SqlParameter AddInOut( SqlCommand command, string paramName, object? value )
      => command.Parameters.Add( InOut( paramName, value ) );
  /// <summary>
  /// Make the ReturnValue Parameter
  /// </summary>
  public static SqlParameter AddRetValue( SqlCommand command )
      => command.Parameters.Add( RetValue() );

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter AddIn( SqlCommand command, string paramName, DbType dbType, object? value )
      => command.Parameters.Add( In( paramName, dbType, value ) );
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter AddOut( SqlCommand command, string paramName, DbType dbType )
      => command.Parameters.Add( Out( paramName, dbType ) );
  /// <summary>
  /// Make the InOut Parameter
  /// </summary>
  public static SqlParameter AddInOut( SqlCommand command, string paramName, DbType dbType, object? value )
      => command.Parameters.Add( InOut( paramName, dbType, value ) );
  /// <summary>
  /// Make the RetValue Parameter
  /// </summary>
  public static SqlParameter AddRetValue( SqlCommand command, DbType dbType )
      => command.Parameters.Add( RetValue( dbType ) );

  /// <summary>
  /// Make the nullable Input Parameter
  /// </summary>
  public static SqlParameter NullableIn( string paramName, object? value ) => new()
  {
    ParameterName = paramName,
    Direction = ParameterDirection.Input,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable InputOutput Parameter
  /// </summary>
  public static SqlParameter NullableInOut( string paramName, object? value ) => new()
  {
    ParameterName = paramName,
    Direction = ParameterDirection.InputOutput,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable parameter for return value of function
  /// </summary>
  public static SqlParameter NullableRetValue() => new()
  {
    Direction = ParameterDirection.ReturnValue,
    IsNullable = true
  };

  /// <summary>
  /// Make the nullable Input Parameter
  /// </summary>
  public static SqlParameter NullableIn( string paramName, DbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    DbType = dbType,
    Direction = ParameterDirection.Input,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter NullableOut( string paramName, DbType dbType ) => new()
  {
    ParameterName = paramName,
    DbType = dbType,
    Direction = ParameterDirection.Output,
    IsNullable = true
  };
  /// <summary>
  /// Make the nullable InputOutput Parameter
  /// </summary>
  public static SqlParameter NullableInOut( string paramName, DbType dbType, object? value ) => new( paramName, value )
  {
    DbType = dbType,
    Direction = ParameterDirection.InputOutput,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable parameter for return value of function
  /// </summary>
  public static SqlParameter NullableRetValue( DbType dbType ) => new()
  {
    DbType = dbType,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = true
  };

  /// <summary>
  /// Make the nullable input Parameter
  /// </summary>
  public static SqlParameter AddNullableIn( SqlCommand command, string paramName, object? value )
      => command.Parameters.Add( NullableIn( paramName, value ) );
  /// <summary>
  /// Make the nullable InputOutput Parameter
  /// </summary>
  public static SqlParameter AddNullableInOut( SqlCommand command, string paramName, object? value )
      => command.Parameters.Add( NullableInOut( paramName, value ) );
  /// <summary>
  /// Make the nullable ReturnValue Parameter
  /// </summary>
  public static SqlParameter AddNullableRetValue( SqlCommand command )
      => command.Parameters.Add( NullableRetValue() );

  /// <summary>
  /// Make the nullable input Parameter
  /// </summary>
  public static SqlParameter AddNullableIn( SqlCommand command, string paramName, DbType dbType, object? value )
      => command.Parameters.Add( NullableIn( paramName, dbType, value ) );
  /// <summary>
  /// Make the nullable output Parameter
  /// </summary>
  public static SqlParameter AddNullableOut( SqlCommand command, string paramName, DbType dbType )
      => command.Parameters.Add( NullableOut( paramName, dbType ) );
  /// <summary>
  /// Make the nullable InOut Parameter
  /// </summary>
  public static SqlParameter AddNullableInOut( SqlCommand command, string paramName, DbType dbType, object? value )
      => command.Parameters.Add( NullableInOut( paramName, dbType, value ) );
  /// <summary>
  /// Make the nullable RetValue Parameter
  /// </summary>
  public static SqlParameter AddNullableRetValue( SqlCommand command, DbType dbType )
      => command.Parameters.Add( NullableRetValue( dbType ) );

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter In( string paramName, SqlDbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Direction = ParameterDirection.Input,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter Out( string paramName, SqlDbType dbType ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Direction = ParameterDirection.Output,
    IsNullable = false
  };
  /// <summary>
  /// Make the InputOutput Parameter
  /// </summary>
  public static SqlParameter InOut( string paramName, SqlDbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Direction = ParameterDirection.InputOutput,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the parameter for return value of function
  /// </summary>
  public static SqlParameter RetValue( SqlDbType dbType ) => new()
  {
    SqlDbType = dbType,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = false
  };

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter In( string paramName, SqlDbType dbType, int size, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.Input,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter Out( string paramName, SqlDbType dbType, int size ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.Output,
    IsNullable = false
  };
  /// <summary>
  /// Make the InputOutput Parameter
  /// </summary>
  public static SqlParameter InOut( string paramName, SqlDbType dbType, int size, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.InputOutput,
    IsNullable = false,
    Value = value
  };
  /// <summary>
  /// Make the parameter for return value of function
  /// </summary>
  public static SqlParameter RetValue( SqlDbType dbType, int size ) => new()
  {
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = false
  };

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter AddIn( SqlCommand command, string paramName, SqlDbType dbType, object? value )
      => command.Parameters.Add( In( paramName, dbType, value ) );
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter AddOut( SqlCommand command, string paramName, SqlDbType dbType )
      => command.Parameters.Add( Out( paramName, dbType ) );
  /// <summary>
  /// Make the InOut Parameter
  /// </summary>
  public static SqlParameter AddInOut( SqlCommand command, string paramName, SqlDbType dbType, object? value )
      => command.Parameters.Add( InOut( paramName, dbType, value ) );
  /// <summary>
  /// Make the RetValue Parameter
  /// </summary>
  public static SqlParameter AddRetValue( SqlCommand command, SqlDbType dbType )
      => command.Parameters.Add( RetValue( dbType ) );

  /// <summary>
  /// Make the Input Parameter
  /// </summary>
  public static SqlParameter AddIn( SqlCommand command, string paramName, SqlDbType dbType, int size, object? value )
      => command.Parameters.Add(
          In( paramName, dbType, size, value )
          );
  /// <summary>
  /// Make the Output Parameter
  /// </summary>
  public static SqlParameter AddOut( SqlCommand command, string paramName, SqlDbType dbType, int size )
      => command.Parameters.Add(
          Out( paramName, dbType, size )
          );
  /// <summary>
  /// Make the InOut Parameter
  /// </summary>
  public static SqlParameter AddInOut( SqlCommand command, string paramName, SqlDbType dbType, int size, object? value )
      => command.Parameters.Add(
          InOut( paramName, dbType, size, value )
          );
  /// <summary>
  /// Make the RetValue Parameter
  /// </summary>
  public static SqlParameter AddRetValue( SqlCommand command, SqlDbType dbType, int size )
      => command.Parameters.Add( RetValue( dbType, size ) );

  /// <summary>
  /// Make the nullable Input Parameter
  /// </summary>
  public static SqlParameter NullableIn( string paramName, SqlDbType dbType, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Direction = ParameterDirection.Input,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable Output Parameter
  /// </summary>
  public static SqlParameter NullableOut( string paramName, SqlDbType dbType ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Direction = ParameterDirection.Output,
    IsNullable = true
  };
  /// <summary>
  /// Make the nullable InputOutput Parameter
  /// </summary>
  public static SqlParameter NullableInOut( string paramName, SqlDbType dbType, object? value ) => new( paramName, value )
  {
    SqlDbType = dbType,
    Direction = ParameterDirection.InputOutput,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable parameter for return value of function
  /// </summary>
  public static SqlParameter NullableRetValue( SqlDbType dbType ) => new()
  {
    SqlDbType = dbType,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = true
  };

  /// <summary>
  /// Make the nullable Input Parameter
  /// </summary>
  public static SqlParameter NullableIn( string paramName, SqlDbType dbType, int size, object? value ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.Input,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable Output Parameter
  /// </summary>
  public static SqlParameter NullableOut( string paramName, SqlDbType dbType, int size ) => new()
  {
    ParameterName = paramName,
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.Output,
    IsNullable = true
  };
  /// <summary>
  /// Make the nullable InputOutput Parameter
  /// </summary>
  public static SqlParameter NullableInOut( string paramName, SqlDbType dbType, int size, object? value ) => new( paramName, value )
  {
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.InputOutput,
    IsNullable = true,
    Value = value ?? System.DBNull.Value
  };
  /// <summary>
  /// Make the nullable parameter for return value of function
  /// </summary>
  public static SqlParameter NullableRetValue( SqlDbType dbType, int size ) => new()
  {
    SqlDbType = dbType,
    Size = size,
    Direction = ParameterDirection.ReturnValue,
    IsNullable = true
  };

  /// <summary>
  /// Make the nullable input Parameter
  /// </summary>
  public static SqlParameter AddNullableIn( SqlCommand command, string paramName, SqlDbType dbType, object? value )
      => command.Parameters.Add( NullableIn( paramName, dbType, value ) );
  /// <summary>
  /// Make the nullable output Parameter
  /// </summary>
  public static SqlParameter AddNullableOut( SqlCommand command, string paramName, SqlDbType dbType )
      => command.Parameters.Add( NullableOut( paramName, dbType ) );
  /// <summary>
  /// Make the nullable InOut Parameter
  /// </summary>
  public static SqlParameter AddNullableInOut( SqlCommand command, string paramName, SqlDbType dbType, object? value )
      => command.Parameters.Add( NullableInOut( paramName, dbType, value ) );
  /// <summary>
  /// Make the nullable RetValue Parameter
  /// </summary>
  public static SqlParameter AddNullableRetValue( SqlCommand command, SqlDbType dbType )
      => command.Parameters.Add( NullableRetValue( dbType ) );

  /// <summary>
  /// Make the nullable input Parameter
  /// </summary>
  public static SqlParameter AddNullableIn( SqlCommand command, string paramName, SqlDbType dbType, int size, object? value )
      => command.Parameters.Add( NullableIn( paramName, dbType, size, value ) );
  /// <summary>
  /// Make the nullable Output Parameter
  /// </summary>
  public static SqlParameter AddNullableOut( SqlCommand command, string paramName, SqlDbType dbType, int size )
      => command.Parameters.Add( NullableOut( paramName, dbType, size ) );
  /// <summary>
  /// Make the nullable InOut Parameter
  /// </summary>
  public static SqlParameter AddNullableInOut( SqlCommand command, string paramName, SqlDbType dbType, int size, object? value )
      => command.Parameters.Add( NullableInOut( paramName, dbType, size, value ) );
  /// <summary>
  /// Make the nullable RetValue Parameter
  /// </summary>
  public static SqlParameter AddNullableRetValue( SqlCommand command, SqlDbType dbType, int size )
      => command.Parameters.Add( NullableRetValue( dbType, size ) );
}
