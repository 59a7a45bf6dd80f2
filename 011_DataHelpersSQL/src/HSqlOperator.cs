using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using bratalio;

namespace DataHelpers.SQL;

/// <summary>
/// Helper for execution of sql commands
/// </summary>
/// <remarks>
/// Completely thread-safe type
/// To archive this we need to made CommandTimeout_PV - threads safe i.e. 
/// volatile variable with primitive type[int] to sure that all threads 
/// will see the latest CommandTimeout
/// and also fix the 'connection' - read-only
/// generic methods Command(.) will create new object SqlCommand & it's also thread safe
/// </remarks>
[volatile_access]
public class HSqlOperator
{
#pragma warning disable CS0420 // Indeterminate referencing of volatile field
  /// <summary>
  /// Command timeout in sec
  /// </summary>
  private volatile int _commandTimeout;
#pragma warning restore CS0420 // Indeterminate referencing of volatile field

  /// <summary>
  /// The connection that the SqlOperation instance is managing. 
  /// This property is read-only since it should not be changed.
  /// </summary>
  public SqlConnection Connection { get; }
  /// <summary>
  /// Command timeout in sec
  /// </summary>
  [def( 0 )]              // 0 - infinity
  public int CommandTimeout
  {
      get => _commandTimeout;
      set => _commandTimeout = arg_check.NotNegative_PV( value );
  }

  /// <summary>
  /// Init the SqlOperation object for the given SQL connection.
  /// </summary>
  public HSqlOperator( SqlConnection connection ) => Connection = connection;

  /// <summary>
  /// Execute Non-Query command on current connection
  /// </summary>
  public int ExecuteNonQuery(
                  string commandText
                  )
                  => ExecuteNonQuery( null!, commandText );
  /// <summary>
  /// Execute Non-Query command with parameters on current connection
  /// </summary>
  public int ExecuteNonQuery(
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
                  => ExecuteNonQuery( null!, commandText, sqlParams );
  /// <summary>
  /// Execute Non-Query command on formatted text on current connection
  /// </summary>
  public int ExecuteNonQueryFmt(
                  string commandTextFmt,
                  params object?[] args
                  )
                  => ExecuteNonQueryFmt( null!, commandTextFmt, args );



  /// <summary>
  /// Execute Non-Query command on the current connection
  /// </summary>
  public int ExecuteNonQuery(
                  SqlTransaction transaction,
                  string commandText
                  )
  {
#pragma warning disable 0168
    using var _ = PrepareCommand( transaction, commandText );
    return _.ExecuteNonQuery();
#pragma warning restore 0168
  }
  /// <summary>
  /// Execute Non-Query command with parameters on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public int ExecuteNonQuery(
                  SqlTransaction transaction,
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
  {
#pragma warning disable 0168
    using var _ = PrepareCommand( transaction, commandText, sqlParams );
    return _.ExecuteNonQuery();
#pragma warning restore 0168
  }
  /// <summary>
  /// Execute Non-Query command on formatted string with parameters on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  /// <see cref="FmtText" />
  public int ExecuteNonQueryFmt(
                  SqlTransaction transaction,
                  string commandText,
                  params object?[] args
                  )
      => ExecuteNonQuery( transaction, FmtText( commandText, args, out var sqlParams ), sqlParams );

  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  public SqlDataReader ExecuteReader(
                  string commandText
                  )
                  => ExecuteReader( null!, CommandBehavior.Default, commandText );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  public SqlDataReader ExecuteReader(
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
                  => ExecuteReader( CommandBehavior.Default, commandText, sqlParams );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// </summary>
  public SqlDataReader ExecuteReaderFmt(
                  string commandTextFmt,
                  params object?[] args
                  )
                  => ExecuteReaderFmt( null!, CommandBehavior.Default, commandTextFmt, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  SqlTransaction transaction,
                  string commandText
                  )
                  => ExecuteReader( transaction, CommandBehavior.Default, commandText );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  SqlTransaction transaction,
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
      => ExecuteReader( transaction, CommandBehavior.Default, commandText, sqlParams );
  /// <summary>
  /// Execute a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReaderFmt(
                  SqlTransaction transaction,
                  string commandText,
                  params object?[] args
                  )
                  => ExecuteReaderFmt( transaction, CommandBehavior.Default, commandText, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandText
                  )
                  => ExecuteReader( null!, behaviour, commandText );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
                  => ExecuteReader( null!, behaviour, commandText, sqlParams );
  /// <summary>
  /// Execute a Sql command on the current connection with formatted parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReaderFmt(
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandTextFmt,
                  params object?[] args
                  )
                  => ExecuteReaderFmt( null!, behaviour, commandTextFmt, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  SqlTransaction transaction,
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandText
                  )
  {
#pragma warning disable 0168
    using var _ = PrepareCommand( transaction, commandText );
    return _.ExecuteReader( behaviour );
#pragma warning restore 0168
  }
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReader(
                  SqlTransaction transaction,
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
  {
#pragma warning disable 0168
    using var _ = PrepareCommand( transaction, commandText, sqlParams );
    return _.ExecuteReader( behaviour );
#pragma warning restore 0168
  }
  /// <summary>
  /// Execute a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlDataReader ExecuteReaderFmt(
                  SqlTransaction transaction,
                  [opt] CommandBehavior behaviour,        // PV!
                  string commandTextFmt,
                  params object?[] args
              )
      => ExecuteReader( transaction, behaviour, FmtText( commandTextFmt, args, out var sqlParams ), sqlParams );

  /// <summary>
  /// Make a Sql command on the current connection. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommand(
                  string commandText
                  )
              => PrepareCommand( null!, commandText );
  /// <summary>
  /// Make a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommand(
                  string commandText,
                  params SqlParameter[] sqlParams
              )
              => PrepareCommand( null!, commandText, sqlParams );
  /// <summary>
  /// Make a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommandFmt(
                  string commandTextFmt,
                  params object?[] args
              )
              => PrepareCommandFmt( null!, commandTextFmt, args );

  /// <summary>
  /// Make a command
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommand(
                  SqlTransaction? transaction,
                  string commandText
                  )
  {
    var res = transaction is not null
      ? new SqlCommand( commandText, Connection, transaction )
      : new SqlCommand( commandText, Connection )
      ;

    res.CommandTimeout = CommandTimeout;

    return res;
  }
  /// <summary>
  /// Make a command with parameters
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommand(
                  SqlTransaction? transaction,
                  string commandText,
                  params SqlParameter[] sqlParams
                  )
  {
    var        res = PrepareCommand( transaction, commandText );

    foreach( var p in sqlParams )
    {
      res.Parameters.Add( p );
    }

    return res;
  }
  /// <summary>
  /// Make a command with formatted parameters
  /// </summary>
  /// <see cref="SqlCommand" />
  public SqlCommand PrepareCommandFmt(
                  SqlTransaction? transaction,
                  string commandTextFmt,
                  params object?[] args
                  )
      => PrepareCommand( transaction, FmtText( commandTextFmt, args, out var sqlParams ), sqlParams );
  /// <summary>
  /// Command text of the Fmt methods: each placeholder {i} becomes the parameter @p{i}, which
  /// carries args[i] (null as DBNull), so the values are sent as parameters, never as SQL text.
  /// </summary>
  internal static string FmtText( string commandTextFmt, object?[] args, out SqlParameter[] sqlParams )
  {
    var names = new object[ args.Length ];
    sqlParams = new SqlParameter[ args.Length ];
    for( int i = 0; i < args.Length; i++ )
      sqlParams[ i ] = HSqlParam.NullableIn( (string)( names[ i ] = "@p" + i ), args[ i ] );
    return Extensions.FMT( commandTextFmt, names );
  }

  /// <summary>
  /// Execute Non-Query command on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public Task<int> ExecuteNonQuery_A(
              string commandText
              )
          => ExecuteNonQuery_A( null!, commandText );
  /// <summary>
  /// Execute Non-Query command with parameters on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public Task<int> ExecuteNonQuery_A(
              string commandText,
              params SqlParameter[] sqlParams
              )
          => ExecuteNonQuery_A( null!, commandText, sqlParams );
  /// <summary>
  /// Execute Non-Query command on formatted text on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public Task<int> ExecuteNonQueryFmt_A(
              string commandTextFmt,
              params object?[] args
              )
          => ExecuteNonQueryFmt_A( null!, commandTextFmt, args );

  /// <summary>
  /// Execute Non-Query command on the current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public async Task<int> ExecuteNonQuery_A(
              SqlTransaction transaction,
              string commandText
              )
  {
    using var cmd = PrepareCommand( transaction, commandText );
    return await cmd.ExecuteNonQueryAsync().ConfigureAwait( false );
  }
  /// <summary>
  /// Execute Non-Query command with parameters on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  public async Task<int> ExecuteNonQuery_A(
              SqlTransaction transaction,
              string commandText,
              params SqlParameter[] sqlParams
              )
  {
    using var cmd = PrepareCommand( transaction, commandText, sqlParams );
    return await cmd.ExecuteNonQueryAsync().ConfigureAwait( false );
  }
  /// <summary>
  /// Execute Non-Query command on formatted string with parameters on current connection
  /// </summary>
  /// <see cref="SqlCommand"/>
  /// <see cref="FmtText" />
  public Task<int> ExecuteNonQueryFmt_A(
              SqlTransaction transaction,
              string commandTextFmt,
              params object?[] args
              )
      => ExecuteNonQuery_A( transaction, FmtText( commandTextFmt, args, out var sqlParams ), sqlParams );

  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  public Task<SqlDataReader> ExecuteReader_A(
              string commandText
              )
              => ExecuteReader_A( null!, CommandBehavior.Default, commandText );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  public Task<SqlDataReader> ExecuteReader_A(
              string commandText,
              params SqlParameter[] sqlParams
              )
              => ExecuteReader_A( CommandBehavior.Default, commandText, sqlParams );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// </summary>
  public Task<SqlDataReader> ExecuteReaderFmt_A(
              string commandTextFmt,
              params object?[] args
              )
              => ExecuteReaderFmt_A( null!, CommandBehavior.Default, commandTextFmt, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReader_A(
              SqlTransaction transaction,
              string commandText
              )
              => ExecuteReader_A( transaction, CommandBehavior.Default, commandText );
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReader_A(
              SqlTransaction transaction,
              string commandText,
              params SqlParameter[] sqlParams
              )
  => ExecuteReader_A( transaction, CommandBehavior.Default, commandText, sqlParams );
  /// <summary>
  /// Execute a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReaderFmt_A(
              SqlTransaction transaction,
              string commandTextFmt,
              params object?[] args
              )
              => ExecuteReaderFmt_A( transaction, CommandBehavior.Default, commandTextFmt, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReader_A(
              [opt] CommandBehavior behaviour,        // PV!
              string commandText
              )
              => ExecuteReader_A( null!, behaviour, commandText );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReader_A(
              [opt] CommandBehavior behaviour,        // PV!
              string commandText,
              params SqlParameter[] sqlParams
              )
              => ExecuteReader_A( null!, behaviour, commandText, sqlParams );
  /// <summary>
  /// Execute a Sql command on the current connection with formatted parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReaderFmt_A(
              [opt] CommandBehavior behaviour,        // PV!
              string commandTextFmt,
              params object?[] args
              )
              => ExecuteReaderFmt_A( null!, behaviour, commandTextFmt, args );
  /// <summary>
  /// Execute a command on the current connection. The command 
  /// usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public async Task<SqlDataReader> ExecuteReader_A(
              SqlTransaction transaction,
              [opt] CommandBehavior behaviour,        // PV!
              string commandText
              )
    {
      using var cmd = PrepareCommand( transaction, commandText );
      return await cmd.ExecuteReaderAsync( behaviour ).ConfigureAwait( false );
    }
  /// <summary>
  /// Execute a command on the current connection with parameters. 
  /// The command usually returns a single result.
  /// </summary>
  /// <see cref="SqlCommand" />
  public async Task<SqlDataReader> ExecuteReader_A(
              SqlTransaction transaction,
              [opt] CommandBehavior behaviour,        // PV!
              string commandText,
              params SqlParameter[] sqlParams
              )
    {
        using var cmd = PrepareCommand( transaction, commandText, sqlParams );
        return await cmd.ExecuteReaderAsync( behaviour ).ConfigureAwait( false );
    }

  /// <summary>
  /// Execute a Sql command on the current connection with parameters. 
  /// </summary>
  /// <see cref="SqlCommand" />
  public Task<SqlDataReader> ExecuteReaderFmt_A(
              SqlTransaction transaction,
              [opt] CommandBehavior behaviour,        // PV!
              string commandTextFmt,
              params object?[] args
              )
              => ExecuteReader_A( transaction, behaviour, FmtText( commandTextFmt, args, out var sqlParams ), sqlParams );
}
