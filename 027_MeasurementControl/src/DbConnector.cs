using System;
using System.Data.SqlClient;
using System.Reflection;

namespace MeasurementControl
{
  /// <summary>
  /// The connection of the program to its SQL Server database: the server, database and login
  /// (Windows authentication or a SQL login), the LINQ to SQL context while connected, and what
  /// the database tells of the user.
  /// </summary>
  public class DbConnector
  {
    private MeasurementControlDataContext _Database_;

    public string ServerName { get; set; }
    public string DatabaseName { get; set; }
    /// <summary>
    /// Windows authentication; otherwise UserLogName and UserPassword are the SQL login.
    /// </summary>
    public bool IntegratedSecutity { get; set; }
    public string ApplicationName { get; set; }
    /// <summary>
    /// The SQL login; after connecting, the user's name as the database knows it.
    /// </summary>
    public string UserLogName { get; set; }
    public string UserPassword { get; set; }

    public bool IsConnected { get { return _Database_ != null; } }

    public bool IsUserInSysadminRole { get; private set; }

    public MeasurementControlDataContext Database
    {
      get
      {
        if( !IsConnected ) throw new InvalidOperationException( "Подключение к базе данных не установлено." );
        return _Database_;
      }
    }

    /// <summary>
    /// A connector with the same server, database and login, not connected.
    /// </summary>
    public DbConnector Duplicate()
    {
      DbConnector connector = (DbConnector)MemberwiseClone();
      connector._Database_ = null;
      connector.IsUserInSysadminRole = false;
      return connector;
    }

    /// <summary>
    /// Opens the connection, has the database check the program's version and accept the user.
    /// Throws on failure and stays disconnected.
    /// </summary>
    public void Connect()
    {
      if( IsConnected ) throw new InvalidOperationException( "Подключение к базе данных уже установлено." );

      SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
      builder.DataSource = ServerName ?? "";
      builder.InitialCatalog = DatabaseName ?? "";
      builder.IntegratedSecurity = IntegratedSecutity;
      if( !IntegratedSecutity )
      {
        builder.UserID = UserLogName ?? "";
        builder.Password = UserPassword ?? "";
      }
      if( ApplicationName != null ) builder.ApplicationName = ApplicationName;

      MeasurementControlDataContext database = new MeasurementControlDataContext( builder.ConnectionString );
      try
      {
        database.Connection.Open();

        Version version = Assembly.GetExecutingAssembly().GetName().Version;
        if( database.MeasurementControl_VerifyAppVersion( version.Major, version.Minor, version.Build, version.Revision ) != 0 )
          throw new OperationFailedException( "Версия программы не поддерживается базой данных." );

        string userName = UserLogName;
        bool? isUserInSysadminRole = null;
        if( database.MeasurementControl_AcceptConnection( ref userName, ref isUserInSysadminRole ) != 0 )
          throw new OperationFailedException( "База данных отклонила подключение пользователя." );

        UserLogName = userName;
        IsUserInSysadminRole = isUserInSysadminRole == true;
      }
      catch
      {
        database.Dispose();
        throw;
      }
      _Database_ = database;
    }

    /// <summary>
    /// Closes the connection; false with the error if closing failed (the connector is
    /// disconnected either way). Disconnecting while not connected succeeds.
    /// </summary>
    public bool Disconnect( out Exception error )
    {
      error = null;
      MeasurementControlDataContext database = _Database_;
      _Database_ = null;
      IsUserInSysadminRole = false;
      if( database == null ) return true;
      try
      {
        database.Connection.Close();
        database.Dispose();
      }
      catch( Exception e )
      {
        error = e;
        return false;
      }
      return true;
    }
  }
}
